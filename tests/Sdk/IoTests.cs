/*
 * Exercises the SDK's file helpers on real files: IniFile parsing, typed getters, writing back and
 * duplicate detection; LogFileWriter line format, counters, appending and fallback; read-only
 * attribute handling; and cleaning of file and folder names plus file search. Every test instance
 * gets its own temp folder from the constructor, and xUnit's call to Dispose deletes it, so tests
 * cannot see each other's files. Write is the shared way to put a file in that folder and get its
 * full path back.
 */
using System;
using System.IO;
using System.Linq;
using CylaNor.SDK.IO;
using CylaNor.SDK.IO.Extensions;
using CylaNor.SDK.Resources;
using Xunit;

namespace CylaNor.SDK.Tests
{
    public class IoTests : IDisposable
    {
        /// <summary>
        /// A GUID in "N" form (32 hex digits, no dashes) makes the name unique, and xUnit builds a
        /// new instance, and so a new folder, for every test.
        /// </summary>
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "cylanor-io-" + Guid.NewGuid().ToString("N"));

        public IoTests() { Directory.CreateDirectory(m_folder); }

        /// <summary>
        /// The true flag also removes sub folders, such as 'sub' made by the path test.
        /// </summary>
        public void Dispose() { Directory.Delete(m_folder, true); }

        /// <summary>
        /// Overwrites any file of that name; the name may hold a sub folder, which must already
        /// exist.
        /// </summary>
        private string Write(string name, string text)
        {
            string path = Path.Combine(m_folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void IniFile_ReadsTypedValuesAndFlushesChangesKeepingComments()
        {
            // Both comment styles, the comma decimal and the indexed keys Item(0) and Item(1) let
            // one file cover every getter; 'ja' is expected to read as true and '1,5' as 1.5.
            string path = Write("a.ini", "; head\n[General]\nName = Foo\nActive = ja\nRatio = 1,5\nCount = 12\nItem(0) = a\nItem(1) = b\n# note\n");
            var ini = new IniFile(path);
            string name = ""; bool active = false; double ratio = 0; int count = 0; string[] items = null;
            // Each getter returns whether it found the key and writes the parsed value through its
            // ref argument; the && chain fails on the first miss.
            Assert.True(ini.GetString("General", "Name", ref name) && ini.GetBool("General", "Active", ref active)
                        && ini.GetDouble("General", "Ratio", ref ratio) && ini.GetInt32("General", "Count", ref count)
                        && ini.GetStringArray("General", "Item", ref items));
            Assert.Equal(("Foo", true, 1.5, 12), (name, active, ratio, count));
            Assert.Equal(new[] { "a", "b" }, items);

            // SetInt32 on an unknown section creates it; nothing reaches the disk before Flush,
            // which reports success.
            Assert.True(ini.SetString("General", "Name", "Bar") && ini.SetInt32("New", "N", 3) && ini.Flush());
            // A new instance proves the values come from the rewritten file and not from memory.
            ini = new IniFile(path);
            int n = 0;
            Assert.True(ini.GetString("General", "Name", ref name) && ini.GetInt32("New", "N", ref n));
            Assert.Equal(("Bar", 3), (name, n));
            // Flush keeps lines it did not change, comments included.
            Assert.Contains("; head", File.ReadAllText(path));
            Assert.Contains("# note", File.ReadAllText(path));
        }

        [Fact]
        public void IniFile_MissingKeysAndDuplicates()
        {
            var ini = new IniFile(Write("b.ini", "[S]\nK = v\n"));
            string value = "unchanged";
            // A missing key returns false and leaves the ref value as it was.
            Assert.False(ini.GetString("S", "Missing", ref value));
            Assert.Equal("unchanged", value);
            // With a default, a missing section still returns true and yields the default.
            Assert.True(ini.GetString("Nope", "K", "dflt", ref value));
            Assert.Equal("dflt", value);
            bool flag = true;
            // 'v' is no truth word, yet the key counts as found and reads as false.
            Assert.True(ini.GetBool("S", "K", ref flag));
            Assert.False(flag);

            string dupSection = Write("c.ini", "[S]\n[S]\n");
            // A repeated section header makes the constructor throw exactly Exception, whose
            // message is the localized text with path and section as arguments.
            Assert.Equal(UILocalization.GetString(UIErrorMessage.IniFileDuplicateSectionValue, dupSection, "S"), Assert.Throws<Exception>(() => new IniFile(dupSection)).Message);
            string dupKey = Write("d.ini", "[S]\nK=1\nK=2\n");
            // For a repeated key the arguments are path, key and section, in that order.
            Assert.Equal(UILocalization.GetString(UIErrorMessage.IniFileDuplicateKeyValue, dupKey, "K", "S"), Assert.Throws<Exception>(() => new IniFile(dupKey)).Message);
        }

        [Fact]
        public void LogFileWriter_WritesTypedLinesAndStatistics()
        {
            string path;
            using (var log = new LogFileWriter(m_folder, "run.log"))
            {
                // The tab and the newline each become one space, so an entry stays on one line and
                // its tab-separated columns stay intact.
                log.WriteInfo("a\tb\nc");
                log.WriteWarning("w");
                log.WriteError("e");
                log.WriteStatics();
                Assert.Equal((1, 1, "e"), (log.NumberOfErrors, log.NumberOfWarnings, log.LastErrorMessage));
                path = log.LogFilePath;
            }
            // Drops each line's first column, up to the first tab, so the expected lines do not
            // depend on it.
            string[] lines = File.ReadAllLines(path).Select(l => l.Substring(l.IndexOf('\t') + 1)).ToArray();
            Assert.Equal(new[] { "INFO\ta b c", "WARNING\tw", "ERROR\te", "INFO\tThe program finished with errors.", "INFO\tErrors: 1", "INFO\tWarnings: 1" }, lines.Skip(1));
            // The opening line is written when the writer is created; its text after the prefix
            // varies, so only the prefix is checked.
            Assert.StartsWith("INFO\tProgram started: ", lines[0]);
        }

        [Fact]
        public void LogFileWriter_AppendsToANamedLogAndFallsBackToTemp()
        {
            // Opening the same name again appends, so both texts survive.
            using (var first = new LogFileWriter(m_folder, "same.log")) { first.WriteInfo("first"); }
            using (var second = new LogFileWriter(m_folder, "same.log")) { second.WriteInfo("second"); }
            string text = File.ReadAllText(Path.Combine(m_folder, "same.log"));
            Assert.True(text.Contains("first") && text.Contains("second"));

            // A folder below a file cannot be created: the log goes to the temp folder, with one error.
            string blocker = Write("blocker", "");
            // A unique name keeps an old fallback log in the shared temp folder from interfering.
            using (var log = new LogFileWriter(Path.Combine(blocker, "sub"), "fallback-" + Guid.NewGuid().ToString("N") + ".log"))
            {
                // GetTempPath ends with a separator; trimming '/' matches GetDirectoryName's form
                // on a Unix host.
                Assert.Equal(Path.GetTempPath().TrimEnd('/'), Path.GetDirectoryName(log.LogFilePath));
                // The failed folder creation counts as one error on the new writer.
                Assert.Equal(1, log.NumberOfErrors);
                // The temp folder lies outside m_folder, so Dispose would leave this file behind.
                File.Delete(log.LogFilePath);
            }
        }

        [Fact]
        public void FileAttributeManager_SetsChecksAndRemovesAttributes()
        {
            string path = Write("f.txt", "x");
            Assert.True(FileAttributeManager.SetReadOnlyAttribute(path));
            Assert.True(FileAttributeManager.HasReadOnlyAttribute(path));
            Assert.True(FileAttributeManager.RemoveReadOnlyAttribute(path));
            Assert.False(FileAttributeManager.HasReadOnlyAttribute(path));
            FileAttributeManager.SetReadOnlyAttribute(path);
            // RemoveAllAttributes clears read-only as well.
            Assert.True(FileAttributeManager.RemoveAllAttributes(path));
            Assert.False(FileAttributeManager.HasReadOnlyAttribute(path));

            string missing = Path.Combine(m_folder, "missing.txt");
            // The || chain passes only if all three return false: setting and removing on a
            // missing file fail, and a folder does not report read-only.
            Assert.False(FileAttributeManager.SetReadOnlyAttribute(missing) || FileAttributeManager.RemoveAllAttributes(missing) || FileAttributeManager.HasReadOnlyAttribute(m_folder));
        }

        [Fact]
        public void PathUtilities_AndDirectoryExt_BuildValidNamesAndFindFiles()
        {
            // A trailing backslash is added, while empty input stays empty instead of becoming a
            // lone backslash.
            Assert.Equal(@"C:\a\", PathUtilities.GetDirectoryPathWithBackslash(@"C:\a"));
            Assert.Equal("", PathUtilities.GetDirectoryPathWithBackslash(""));
            // ':', '*' and '?' become spaces, then the ends are trimmed: " a:b*c? " gives "a b c".
            Assert.Equal("a b c", PathUtilities.GetValidFileName(" a:b*c? "));
            // With these flags 'Ä' becomes 'Ae' and the ':' plus two spaces end as a single '_'.
            Assert.Equal("Ae_b", PathUtilities.GetValidFileName("Ä:  b", true, false, true, true));
            // For folder names, dots and spaces at the ends are dropped and the inner ':' becomes
            // a space.
            Assert.Equal("x y", PathUtilities.GetValidFolderName(". x:y ."));

            Directory.CreateDirectory(Path.Combine(m_folder, "sub"));
            Write("top.txt", ""); Write(Path.Combine("sub", "deep.txt"), ""); Write("other.log", "");
            // Without the recursive flag only the top folder is searched, and the pattern leaves
            // out other.log.
            Assert.Equal(new[] { "top.txt" }, Directory_Ext.GetFiles(m_folder, "*.txt").Select(Path.GetFileName));
            // Sorted, because the order of recursive results is not fixed.
            Assert.Equal(new[] { "deep.txt", "top.txt" }, Directory_Ext.GetFiles(m_folder, "*.txt", true).Select(Path.GetFileName).OrderBy(n => n));
        }

        [Fact]
        public void PathUtilities_GetValidFolderName_AppliesItsFlags()
        {
            // "..Äpfel  und:Birnen.." loses its end dots, 'Ä' becomes 'Ae', and both the double
            // space and ':' become one '_' each.
            Assert.Equal("Aepfel_und_Birnen", PathUtilities.GetValidFolderName("..Äpfel  und:Birnen..", true, false, true, true));
            // With only the second flag set, '+' becomes a space.
            Assert.Equal("a b", PathUtilities.GetValidFolderName("a+b", false, true, false, false));
        }
    }
}
