/*
 * Loads one ini file into memory as named sections and lets callers read and change typed values
 * there, writing nothing to disk until Flush. Read creates a nameless anchor section for lines
 * before the first header, opens a new IniFileSection at each "[...]" line, and passes every other
 * line to IniFileSection.AddLine, which stores comments and key=value pairs. A duplicate section
 * or key stops the read and records a message through SetLastError, which the constructor then
 * throws. The typed getters all go through GetString, so section and key lookup rules are the same
 * everywhere. The setters create missing sections and keys, and Write rebuilds the whole file from
 * the in-memory sections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace CylaNor.SDK.IO
{
    /// <summary>
    /// This class represents a single ini-file.
    /// </summary>
    public sealed class IniFile
    {
        #region Members

        /// <summary>
        /// Set only after a successful Read and used by Write as the target file.
        /// </summary>
        private string      m_filePath = "";
        /// <summary>
        /// Keyed by section name with the dictionary's default case-sensitive comparer; the ""
        /// entry holds lines found before any section header.
        /// </summary>
        private Dictionary<string, IniFileSection>  m_sections = new Dictionary<string, IniFileSection>();
        /// <summary>
        /// Filled by Read or by IniFileSection.AddLine through SetLastError, and thrown by the
        /// constructor when reading fails.
        /// </summary>
        private string      m_lastError = string.Empty;

        #endregion Members



        #region Construction and Destruction

        /// <summary>
        /// Cannot instantiate this class without a filepath argument.
        /// </summary>
        private IniFile()
        {
        }
        /// <summary>
        /// Initializes a instance of this class and reads content from 
        /// the background store.
        /// </summary>
        /// <param name="filePath">
        /// The file path of the ini-file to read.
        /// </param>
        public IniFile(string filePath)
        {
            // Read returns false only for duplicate sections or keys; exceptions from opening the
            // file, such as a missing path, are not caught and reach the caller directly.
            if (!Read(filePath))
                throw new Exception(m_lastError);
            m_filePath = filePath;
        }

        #endregion Construction and Destruction



        #region Methods

        /// <summary>
        /// Flushes all temporary data to the background store as a file.
        /// </summary>
        /// <returns>
        /// True if writing was successful, False otherwise.
        /// </returns>
        public bool Flush()
        {
            return Write();
        }
        /// <summary>
        /// Returns false only when the section or key is missing; any stored text outside the
        /// accepted word list, including an empty value, yields false for value while the method
        /// still returns true.
        /// </summary>
        public bool GetBool(string sectionName, string keyName, ref bool value)
        {
            var valueString = "0";
            if (!GetString(sectionName, keyName, ref valueString))
                return false;

            valueString = valueString.ToUpper().Trim();

            // Matching is case-insensitive because of ToUpper and Trim, so " yes " becomes "YES"
            // and gives true, while "no" gives false.
            if (valueString.Equals("TRUE") ||
                valueString.Equals("ON") ||
                valueString.Equals("1") ||
                valueString.Equals("YES") ||
                valueString.Equals("WAHR") ||
                valueString.Equals("JA") ||
                valueString.Equals("EIN") ||
                valueString.Equals("AN"))
            {
                value = true;
            }
            else
            {
                value = false;
            }

            return true;
        }
        public bool GetBool(string sectionName, string keyName, bool defaultValue, ref bool value)
        {
            var valueString = "0";
            // A missing key yields defaultValue.ToString(), which is "True" or "False"; after
            // ToUpper this becomes "TRUE" (true) or "FALSE" (false), so the default comes back
            // unchanged. This overload always returns true.
            if (!GetString(sectionName, keyName, defaultValue.ToString(), ref valueString))
                return false;

            valueString = valueString.ToUpper().Trim();

            if (valueString.Equals("TRUE") ||
                valueString.Equals("ON") ||
                valueString.Equals("1") ||
                valueString.Equals("YES") ||
                valueString.Equals("WAHR") ||
                valueString.Equals("JA") ||
                valueString.Equals("EIN") ||
                valueString.Equals("AN"))
            {
                value = true;
            }
            else
            {
                value = false;
            }

            return true;
        }
        public bool GetDouble(string sectionName, string keyName, ref double value)
        {
            var valueString = "0.0";
            if (!GetString(sectionName, keyName, ref valueString))
                return false;
            // Commas become dots before parsing with the en-US culture, so "3,5" reads as 3.5;
            // text such as "1,234.5" becomes "1.234.5", fails to parse and returns false with
            // value set to 0.
            valueString = valueString.Replace(",", ".");
            return double.TryParse(valueString, NumberStyles.Float, new CultureInfo("en-US"), out value);
        }
        public bool GetDouble(string sectionName, string keyName, double defaultValue, ref double value)
        {
            var valueString = "0.0";
            // defaultValue.ToString() follows the current culture; 2.5 may come out as "2,5" and
            // the Replace below turns it back into "2.5".
            if (!GetString(sectionName, keyName, defaultValue.ToString(), ref valueString))
                return false;
            valueString = valueString.Replace(",", ".");
            return double.TryParse(valueString, NumberStyles.Float, new CultureInfo("en-US"), out value);
        }
        public bool GetInt32(string sectionName, string keyName, ref int value)
        {
            var valueString = "0";
            if (!GetString(sectionName, keyName, ref valueString))
                return false;
            // Parsed with the current culture; non-integer text returns false and sets value to 0.
            return int.TryParse(valueString, out value);
        }
        public bool GetInt32(string sectionName, string keyName, int defaultValue, ref int value)
        {
            var valueString = "0";
            if (!GetString(sectionName, keyName, defaultValue.ToString(), ref valueString))
                return false;
            return int.TryParse(valueString, out value);
        }
        /// <summary>
        /// Comment lines are stored as entries named "SectionComment1", "SectionComment2" and so
        /// on, so they appear among the returned key names.
        /// </summary>
        public bool GetSectionKeys(string sectionName, ref string[] keyNames)
        {
            if (!m_sections.ContainsKey(sectionName))
                return false;

            var section = m_sections[sectionName];

            keyNames = new string[section.Keys.Count];
            section.Keys.CopyTo(keyNames, 0);

            return true;
        }

        public bool GetSectionNames(ref string[] sectionNames)
        {
            // Always includes "" for the anchor section that Read adds first.
            sectionNames = new string[m_sections.Keys.Count];
            m_sections.Keys.CopyTo(sectionNames, 0);
            return true;
        }

        public bool GetSectionStringValues(string sectionName, string[] keyNames, ref string[] values)
        {
            if (!m_sections.ContainsKey(sectionName))
                return false;

            var section = m_sections[sectionName];

            // Parallel to keyNames, so values[i] belongs to keyNames[i]; keys missing from the
            // section give string.Empty.
            var returnValues = new string[keyNames.Length];
            var i = 0;
            foreach (var keyName in keyNames)
            {
                // If reached, it means that the key to get is not existing in
                // the calling context, we will insert a string.Empty
                if (!section.ContainsKey(keyName))
                {
                    returnValues[i] = string.Empty;
                    i++;
                    continue;
                }

                var line = section[keyName];
                returnValues[i] = line.Value;
                i++;
            }
            values = returnValues;
            return true;
        }

        /// <summary>
        /// On a missing section or key, value is left unchanged.
        /// </summary>
        public bool GetString(string sectionName, string keyName, ref string value)
        {
            if (!m_sections.ContainsKey(sectionName))
                return false;

            var section = m_sections[sectionName];
            if (!section.ContainsKey(keyName))
                return false;

            var line = section[keyName];
            value = line.Value;
            return true;
        }

        /// <summary>
        /// Never returns false; a missing section or key gives defaultValue.
        /// </summary>
        public bool GetString(string sectionName, string keyName, string defaultValue, ref string value)
        {
            if (!m_sections.ContainsKey(sectionName))
            {
                value = defaultValue;
                return true;
            }

            var section = m_sections[sectionName];
            if (!section.ContainsKey(keyName))
            {
                value = defaultValue;
                return true;
            }

            var line = section[keyName];
            value = line.Value;
            return true;
        }

        public bool GetStringArray(string sectionName, string keyRootName, ref string[] values)
        {
            var keyNames = new string[0];
            // First read the key names of all the keys in the section
            if (!GetSectionKeys(sectionName, ref keyNames))
                return false;

            var valueList = new List<string>();
            var sectionKeys = new ArrayList(keyNames);

            // Using the number index we will go through key names
            // that contain the brackets "(" ")"
            for (var i = 0; sectionKeys.Contains(string.Format("{0}({1})", keyRootName, i)); i++)
            {
                var itemValue = "";

                // Read value at bracket index i, if correct add to list
                if (!GetString(sectionName, string.Format("{0}({1})", keyRootName, i), ref itemValue))
                    return false;
                valueList.Add(itemValue);
            }

            // Convert list to array
            values = new string[valueList.Count];
            valueList.CopyTo(values);
            return true;
        }

        public bool SetBool(string sectionName, string keyName, bool value)
        {
            // Lowercase "true" or "false" is written, and GetBool accepts both spellings when
            // reading them back.
            var valueString = "false";
            if (value)
                valueString = "true";

            return SetString(sectionName, keyName, valueString);
        }

        public bool SetDouble(string sectionName, string keyName, double value)
        {
            var valueString = value.ToString();
            // Turns a current-culture decimal comma into a dot so that GetDouble, which parses
            // with en-US, can read the value back.
            valueString = valueString.Replace(",", ".");
            return SetString(sectionName, keyName, valueString);
        }

        public bool SetInt32(string sectionName, string keyName, int value)
        {
            return SetString(sectionName, keyName, value.ToString());
        }

        public bool SetString(string sectionName, string keyName, string value)
        {
            IniFileSection section;
            // A missing section is created on demand; new sections and keys exist only in memory
            // until Flush.
            if (!m_sections.ContainsKey(sectionName))
            {
                section = new IniFileSection(sectionName);
                m_sections.Add(section.Name, section);
            }

            // The lookup runs after the possible insert, so section is always the stored instance.
            section = m_sections[sectionName];
            if (!section.ContainsKey(keyName))
            {
                section.Add(keyName, new IniFileSectionItem(keyName, value));
                return true;
            }
            section[keyName].Value = value;
            return true;
        }

        private bool Read(string filePath)
        {
            // Encoding.Default is also what Write uses, so a read followed by a write keeps the
            // same encoding.
            using (var sr = new StreamReader(filePath, Encoding.Default))
            {
                // First section is an anchor section to store all lines
                // that were written for the file but not within a section
                var section = new IniFileSection("");
                // Added before parsing, so a "[]" header line yields the name "" and is rejected
                // as a duplicate section.
                m_sections.Add(section.Name, section);

                while (!sr.EndOfStream)
                {
                    var line = sr.ReadLine();
                    // Trimming lets indented headers, comments and keys be recognised.
                    line = line.Trim();

                    // Go on reading new section
                    if (line.StartsWith("["))
                    {
                        var closingBracketIndex = line.LastIndexOf("]");

                        // A line such as "[abc" has no "]" (index -1) and is skipped, as is a line
                        // whose only "]" is at index 0.
                        if (closingBracketIndex <= 0)
                        {
                            continue;
                        }

                        // Takes the text between the first character and the last "]", so "[Main]
                        // ; note" gives "Main" and anything after the bracket is dropped.
                        var sectionName = line.Substring(1, closingBracketIndex - 1);

                        if (m_sections.ContainsKey(sectionName))
                        {
                            // A repeated section name stops the whole read; the constructor throws
                            // this message.
                            SetLastError(Resources.UILocalization.GetString("CylaNor_SDK_ErrorMsg_IniFileDuplicateSectionValue", filePath, sectionName));
                            return false;
                        }

                        // All following non-header lines go into this section until the next
                        // header.
                        section = new IniFileSection(sectionName);
                        m_sections.Add(section.Name, section);
                        continue;
                    }

                    // Or Read key-value line
                    // If function call fails return false,
                    // Note: last error value is set in this call
                    // and can be accessed later by another method
                    if (!section.AddLine(this, line, filePath))
                        return false;
                }

                sr.Close();
            }

            return true;
        }

        private bool Write()
        {
            // Only stored comments and key=value items are written back; blank lines and lines
            // without "=" were never stored during Read, so they are not reproduced.
            var strBuild = new StringBuilder();
            foreach (var section in m_sections.Values)
            {
                // The anchor section is written without a header line.
                if (!string.IsNullOrEmpty(section.Name))
                    strBuild.AppendLine("[" + section.Name + "]");

                foreach (var line in section.Values)
                {
                    switch (line.Type)
                    {
                        case IniFileSectionItemType_e.Comment:
                            // Comment text was stored with its leading ";" or "#", so it is
                            // written out verbatim.
                            strBuild.AppendLine(line.Value);
                            break;
                        case IniFileSectionItemType_e.Item:
                            // Items are always written as "key = value", whatever spacing the
                            // original line used.
                            strBuild.AppendLine(line.Key + " = " + line.Value);
                            break;
                    }
                }
            }

            try
            {
                // The file is overwritten, not appended, in the same default encoding that Read
                // uses.
                // The using block closes the file also when the write fails.
                using (var fileWrite = new StreamWriter(m_filePath, false, Encoding.Default))
                {
                    fileWrite.Write(strBuild.ToString());
                    fileWrite.Close();
                }
            }
            catch // Catch all exceptions
            {
                // Any write failure is reported only as false; no error message is recorded.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Internal so that IniFileSection.AddLine can record parse errors on the file that owns
        /// it.
        /// </summary>
        internal void SetLastError(string message)
        {
            m_lastError = message;
        }

        #endregion Methods
    }
}
