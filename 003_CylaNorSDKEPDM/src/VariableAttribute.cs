/*
 * Holds a snapshot of one card attribute: its name, its block name and a normalized list of the
 * file extensions it applies to, without repeats. Extension checks then run against that list and
 * never go back to the vault.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EdmLib;

namespace CylaNor.SDK.EPDM
{
    /// <summary>
    /// Manages an EPDM card variable attribute.
    /// </summary>
    public struct VariableAttribute
    {
        #region Fields
        private string m_name;
        private string m_blockName;
        private List<string> m_extensions;
        #endregion Fields

        #region Constructor
        public VariableAttribute(IEdmAttribute5 attribute)
        {
            m_name = attribute.Name;
            m_blockName = attribute.BlockName;
            m_extensions = new List<string>();

            // A null extension text leaves the list empty, so IsExtensionAssigned returns false
            // for every input.
            if (attribute.Extensions == null) return;

            string stringtrim;

            // Each entry is lowercased, trimmed, given a leading dot and dropped if already
            // present. Example: " TXT,.txt,,doc" yields ".txt" and ".doc". An entry of only spaces
            // survives the split and becomes ".".
            string[] splitExtensions = attribute.Extensions.ToLower().Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string currentExtension in splitExtensions)
            {
                stringtrim = currentExtension.Trim().ToLower();

                stringtrim = stringtrim.StartsWith(".") ? stringtrim : "." + stringtrim;

                if (!m_extensions.Contains(stringtrim))
                {
                    m_extensions.Add(stringtrim);
                }
            }
        }
        #endregion Constructor

        #region Public Method
        /// <summary>
        /// Checks if the specify extension is defined for this attribute.
        /// </summary>
        public bool IsExtensionAssigned(string extension)
        {
            // The argument is only lowercased, so it must carry the dot: ".TXT" matches a stored
            // ".txt", but "txt" does not.
            extension = extension.ToLower();

            return m_extensions.Contains(extension);
        }
        #endregion Public Method

        #region Public Properties
        public string BlockName
        {
            get { return m_blockName; }
        }
        /// <summary>
        /// Returns the internal list itself, so every copy of this struct and every caller share
        /// and can change the same list.
        /// </summary>
        public List<string> Extensions
        {
            get { return m_extensions; }
        }
        public string Name
        {
            get { return m_name; }
        }
        #endregion Public Properties
    }
}
