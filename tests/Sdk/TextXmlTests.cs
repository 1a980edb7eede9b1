/*
 * Tests the string helpers and the XML layer: padding, path cleaning and character replacement in
 * StringFormatting, then schema validation, node lookup and typed reads through XmlHelper, its
 * extension methods and a BaseXmlLoader subclass. XmlTests writes a small schema into its own temp
 * folder in the constructor, each test writes its XML beside it, and Dispose removes the folder.
 * One test pauses a stream mid-parse to run a second validation on another thread and checks that
 * the first one still reports its error.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Schema;
using CylaNor.SDK.Text;
using CylaNor.SDK.Xml;
using Xunit;

namespace CylaNor.SDK.Tests
{
    public class StringFormattingTests
    {
        [Fact]
        public void PadsAndBuildsPathStrings()
        {
            // Padding fills up to the given width; longer text, such as '1234' with width 3, stays
            // unchanged.
            Assert.Equal(("  7", "7  ", "007", "1234"), (StringFormatting.AddSpacesLeft("7", 3), StringFormatting.AddSpacesRight("7", 3),
                                                       StringFormatting.AddZerosLeft("7", 3), StringFormatting.AddZerosLeft("1234", 3)));
            // With the third flag set, ':' and '*' become spaces that collapse into one.
            Assert.Equal("a b", StringFormatting.GetValidPathString("a:*b", false, false, true, false));
            // With only the last flag set, each space becomes '_' without collapsing, so two
            // spaces give two underscores.
            Assert.Equal("a__b", StringFormatting.GetValidPathString("a  b", false, false, false, true));
        }

        [Fact]
        public void ReplacesWhitespaceUmlautsAndSymbols()
        {
            // Tabs count as whitespace; runs become one space and the ends are trimmed.
            Assert.Equal("a b", StringFormatting.ReplaceConsecutiveWhitespaces(" a\t\t  b "));
            // With both flags 'ü' becomes 'ue' and '-' becomes a space.
            Assert.Equal("Mueller Luedenscheid", StringFormatting.ReplaceNonAlphaNumericCharacters("Müller-Lüdenscheid", true, true));
            // Without the umlaut flag 'ü' counts as non-alphanumeric and becomes a space.
            Assert.Equal("M ller", StringFormatting.ReplaceNonAlphaNumericCharacters("Müller", false));
            Assert.Equal("Strasse", StringFormatting.ReplaceUmlauts("Straße"));
        }
    }

    public class XmlTests : IDisposable
    {
        /// <summary>
        /// config holds one or more item elements, each with text content and optional attributes:
        /// count as int, on and day as strings.
        /// </summary>
        private const string Xsd = "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'><xs:element name='config'><xs:complexType><xs:sequence>" +
                                   "<xs:element name='item' maxOccurs='unbounded'><xs:complexType><xs:simpleContent><xs:extension base='xs:string'>" +
                                   "<xs:attribute name='count' type='xs:int'/><xs:attribute name='on' type='xs:string'/><xs:attribute name='day' type='xs:string'/>" +
                                   "</xs:extension></xs:simpleContent></xs:complexType></xs:element></xs:sequence></xs:complexType></xs:element></xs:schema>";
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "cylanor-xml-" + Guid.NewGuid().ToString("N"));
        private readonly string m_xsd;

        public XmlTests() { Directory.CreateDirectory(m_folder); m_xsd = Write("c.xsd", Xsd); }

        public void Dispose() { Directory.Delete(m_folder, true); }

        private string Write(string name, string text)
        {
            string path = Path.Combine(m_folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        private class ConfigLoader : BaseXmlLoader
        {
            public ConfigLoader(string xml, string xsd) : base(xml, xsd) { }
            /// <summary>
            /// Picks the item whose 'on' attribute equals the given value and reads its count as an
            /// int.
            /// </summary>
            public int Count(string on) { return GetInt32FromAttribute(GetXmlNodeUsingAttributeFilter("on", on, "config", "item"), "count"); }
            /// <summary>
            /// GetXmlPath joins the names into 'config/item', which finds the first item.
            /// </summary>
            public DayOfWeek Day() { return GetEnumValueFromAttribute<DayOfWeek>(GetXmlNode(GetXmlPath("config", "item")), "day"); }
            public string Text(string path) { return GetStringFromInnerText(GetXmlNode(path)); }
        }

        [Fact]
        public void LoadsAValidatedDocumentAndReadsTypedValues()
        {
            // The second item's 'on' holds an apostrophe, which tests filtering on a value that
            // needs quoting.
            string xml = Write("c.xml", "<config><item count='3' on='true' day='monday'>first</item><item count='5' on=\"it's\">42</item></config>");
            XmlDocument doc = XmlHelper.GetValidXmlDocument(xml, m_xsd);
            XmlNode first = doc.GetXmlNode("config", "item");
            // 'true' reads as true, and lower-case 'monday' parses to DayOfWeek.Monday.
            Assert.Equal((3, true, DayOfWeek.Monday, "first"), (first.GetInt32FromAttribute("count"), first.GetBooleanFromAttribute("on"),
                                                               first.GetEnumValueFromAttribute<DayOfWeek>("day"), first.GetStringFromInnerText()));
            // Index 1 is the second item, whose text '42' is parsed as an int.
            Assert.Equal(42, doc.GetXmlNodeList("config/item")[1].GetInt32FromInnerText());
            Assert.Equal(5, doc.DocumentElement.GetSubNodesUsingAttributeFilter("on", "it's", "item")[0].GetInt32FromAttribute("count"));

            // The loader validates in its base constructor and reads through the same helpers, so
            // it gives the same values.
            var loader = new ConfigLoader(xml, m_xsd);
            Assert.Equal((3, DayOfWeek.Monday, "first"), (loader.Count("true"), loader.Day(), loader.Text("config/item")));
        }

        /// <summary>Runs the given step once, at its first read after the start.</summary>
        private class PausingStream : MemoryStream
        {
            /// <summary>
            /// Read clears this field before calling it, so the step runs at most once.
            /// </summary>
            public Action Pause;
            public PausingStream(string text) : base(Encoding.UTF8.GetBytes(text)) { }
            public override int Read(byte[] buffer, int offset, int count)
            {
                // The first read starts at position 0 and passes straight through; only a later
                // read triggers the pause.
                Action pause = Position > 0 ? Pause : null;
                if (pause != null) { Pause = null; pause(); }
                return base.Read(buffer, offset, count);
            }
        }

        [Fact]
        public void ValidationOnAnotherThreadMeanwhileKeepsTheErrors()
        {
            // Both validations share this one schema object.
            XmlSchema schema = XmlSchema.Read(new StringReader(Xsd), null);
            // The bad value comes before the reader's first buffer ends; the rest is read after the pause.
            var bad = new PausingStream("<config><item count='x'/><!--" + new string(' ', 20000) + "--></config>");
            bad.Pause = () =>
            {
                // A valid document is validated start to finish while the first validation waits;
                // Join holds the first until the other thread is done.
                var other = new Thread(() => XmlHelper.ValidateXmlDocument(new MemoryStream(Encoding.UTF8.GetBytes("<config><item count='1'/></config>")), schema));
                other.Start();
                other.Join();
            };
            // After the other validation has finished, the first must still throw for count='x'.
            Assert.Throws<XmlSchemaValidationException>(() => XmlHelper.ValidateXmlDocument(bad, schema));
        }

        [Fact]
        public void ReportsInvalidFilesMissingNodesAndBadValues()
        {
            string bad = Write("bad.xml", "<config><item count='x'/></config>");
            // Only the prefix is checked: the message starts with both paths, and the rest depends
            // on the validator.
            Assert.StartsWith("Error validating the XML file '" + bad + "' with the XSD file '" + m_xsd + "'",
                              Assert.Throws<Exception>(() => XmlHelper.GetValidXmlDocument(bad, m_xsd)).Message);
            string missing = Path.Combine(m_folder, "none.xml");
            Assert.Equal("The file '" + missing + "' does not exist.", Assert.ThrowsAny<Exception>(() => XmlHelper.GetXmlDocument(missing)).Message);

            // Loading without a schema accepts the invalid count.
            XmlDocument doc = XmlHelper.GetXmlDocument(bad);
            Assert.Equal("The XML path 'config/nope' does not exist.", Assert.Throws<Exception>(() => doc.GetXmlNode("config/nope")).Message);
            XmlNode item = doc.GetXmlNode("config/item");
            // The TryTo getters give the default both for an unparseable value and for a missing
            // attribute.
            Assert.Equal(7, item.TryToGetInt32FromAttribute("count", 7));
            Assert.Equal("d", item.TryToGetStringFromAttribute("missing", "d"));
            // The strict getter throws InvalidCastException for 'x'.
            Assert.Throws<InvalidCastException>(() => item.GetInt32FromAttribute("count"));
            Assert.Throws<Exception>(() => item.GetAttribute("missing"));
            // The extension method rejects a null node with ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => ((XmlNode)null).GetSubNodes("x"));

            string xml = Write("ok.xml", "<config><item/></config>");
            // A missing path read through the loader names the XML file in the message.
            Assert.Contains(xml, Assert.ThrowsAny<Exception>(() => new ConfigLoader(xml, m_xsd).Text("config/none")).Message);
        }
    }
}
