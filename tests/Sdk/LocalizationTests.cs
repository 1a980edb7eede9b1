/*
 * Checks how UILocalization picks a text: formatted English defaults, a resource manager
 * registered for the current UI language, English when that language has no entry, and the key
 * itself when no text exists. TableResourceManager serves texts from a dictionary, so a test can
 * register a language without compiled resources. The second test switches the thread to German
 * and puts the old culture back in finally, so later tests on the thread are not affected.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Threading;
using CylaNor.SDK.Resources;
using Xunit;

namespace CylaNor.SDK.Tests
{
    public class LocalizationTests
    {
        private class TableResourceManager : ResourceManager
        {
            private readonly Dictionary<string, string> m_texts;
            /// <summary>
            /// Setting BaseNameField gives the manager a base name; GetString returns null for
            /// unknown names, so lookup goes on to English.
            /// </summary>
            public TableResourceManager(string baseName, Dictionary<string, string> texts) { BaseNameField = baseName; m_texts = texts; }
            public override string GetString(string name, CultureInfo culture) { string t; return m_texts.TryGetValue(name, out t) ? t : null; }
        }

        [Fact]
        public void GetString_GivesTheEnglishTextWithItsArguments()
        {
            Assert.Equal("The file 'a.txt' does not exist.", UILocalization.GetString(UIErrorMessage.FileDoesNotExist, "a.txt"));
        }

        [Fact]
        public void GetString_PrefersTheUiLanguageAndFallsBackToEnglishThenToTheKey()
        {
            CultureInfo previous = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
                // A registered language without resources (as 003 registers Resources_de) must not throw.
                UILocalization.Add(new ResourceManager("CylaNor.SDK.Tests.Missing_de", typeof(LocalizationTests).Assembly), "de");
                // The manager without resources gives no text, so the English default is used.
                Assert.Equal("Cancel", UILocalization.GetString(UIButton.Cancel));
                UILocalization.Add(new TableResourceManager("Tests.de", new Dictionary<string, string> { { UIButton.Cancel, "Abbrechen" }, { "Tests.Key", "Wert {0}" } }), "de");
                // Once the table is registered, its German text wins over English.
                Assert.Equal("Abbrechen", UILocalization.GetString(UIButton.Cancel));
                // The table's {0} is filled with the argument 7.
                Assert.Equal("Wert 7", UILocalization.GetString("Tests.Key", 7));
                Assert.Equal("Save", UILocalization.GetString("CylaNor_SDK_Button_Save"));
                // With no text anywhere, the key is returned unchanged.
                Assert.Equal("No.Such.Key", UILocalization.GetString("No.Such.Key"));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = previous;
            }
        }
    }
}
