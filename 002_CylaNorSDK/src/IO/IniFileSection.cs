using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace CylaNor.SDK.IO
{
    /// <summary>
    /// This class represents a section in a single ini-file.
    /// </summary>
    internal sealed class IniFileSection : Dictionary<string, IniFileSectionItem>
    {
        #region Members

        /// <summary>
        /// Comment numbers start at 1 and count per section, giving keys SectionComment1,
        /// SectionComment2 and so on.
        /// </summary>
        private int m_currentCommentNumber = 1;
        private string m_name = "";

        #endregion Members



        #region Construction and Destruction

        /// <summary>
        /// Cannot instantiate this class without a name argument.
        /// </summary>
        private IniFileSection() { }

        /// <summary>
        /// Initializes an empty ini-file section.
        /// </summary>
        public IniFileSection(string name)
        {
            // The value passed in becomes the section Name, which is also its key in IniFile's
            // section table.
            m_name = name;
        }

        #endregion Construction and Destruction



        #region Methods

        /// <summary>
        /// Parses text and assigns values to section items contained in the ini-file.
        /// </summary>
        /// <param name="iniFile">
        /// The Ini file this section belongs to
        /// </param>
        /// <param name="text">
        /// The text containing the values to assign.
        /// </param>
        /// <param name="filePath">
        /// The file path of the ini-file.
        /// </param>
        public bool AddLine(IniFile iniFile, string text, string filePath)
        {
            // Only read section comment lines
            if (text.StartsWith(";") || text.StartsWith("#"))
            {
                // Comments need a unique dictionary key to be kept in order, so they get a
                // generated name instead of their text.
                Add("SectionComment" + m_currentCommentNumber.ToString(),
                    new IniFileSectionItem(IniFileSectionItemType_e.Comment, "", text));
                m_currentCommentNumber++;
                return true;
            }

            // Regex to get keys and values of section items
            var reg = new Regex("(?<key>[^=]*)=(?<value>.*)");
            var match = reg.Match(text);
            // Lines without '=' are ignored but still count as success, so they never fail a read.
            if (!match.Success)
                return true;

            // With only named groups, the key group is $1 and the value group is $2.
            var strKey = match.Result("$1").Trim();
            var strValue = match.Result("$2").Trim();

            // A repeated key within one section fails the read and stores the error in the
            // IniFile.
            if (this.ContainsKey(strKey))
            {
                iniFile.SetLastError(Resources.UILocalization.GetString("CylaNor_SDK_ErrorMsg_IniFileDuplicateKeyValue", filePath, strKey, m_name));
                return false;
            }

            try
            {
                // create key value ini file section item
                this.Add(strKey, new IniFileSectionItem(strKey, strValue));
            }
            catch
            {
                iniFile.SetLastError(Resources.UILocalization.GetString("CylaNor_SDK_ErrorMsg_IniFileKeyAddFailed", filePath, strKey, m_name));
                return false;
            }
            return true;
        }

        #endregion Methods


        #region Accessors

        /// <summary>
        /// Gets the name of the section.
        /// </summary>
        public string Name
        {
            get { return m_name; }
        }
        #endregion Accessors
    }
}
