namespace CylaNor.SDK.IO
{
    /// <summary>
    /// This class represents a value in a single ini-file.
    /// </summary>
    internal sealed class IniFileSectionItem
    {
        #region Members

        /// <summary>
        /// Only Comment and Item are written out by IniFile.Write; comment items keep their whole
        /// line in m_value.
        /// </summary>
        private IniFileSectionItemType_e m_itemType;
        /// <summary>
        /// Comment items and the one-argument constructor leave the key empty.
        /// </summary>
        private string m_key = "";
        private string m_value = "";

        #endregion Members

        #region Construction and Destruction

        /// <summary>
        /// Cannot instantiate this class without arguments.
        /// </summary>
        private IniFileSectionItem()
        {
        }

        /// <summary>
        /// Initializes an ini-file section value.
        /// </summary>
        /// <param name="value">
        /// The value to insert.
        /// </param>
        public IniFileSectionItem(string value)
            : this(IniFileSectionItemType_e.Item, "", value)
        {
        }

        /// <summary>
        /// Initializes an ini-file section value.
        /// </summary>
        /// <param name="key">
        /// The key of the value to initialize.
        /// </param>
        /// <param name="value">
        /// The value to initialize.
        /// </param>
        public IniFileSectionItem(string key, string value)
            : this(IniFileSectionItemType_e.Item, key, value)
        {
        }

        /// <summary>
        /// Initializes an ini-file section value.
        /// </summary>
        /// <param name="type">
        /// The type of the value to initialize.
        /// </param>
        /// <param name="key">
        /// The key of the value to initialize.
        /// </param>
        /// <param name="value">
        /// The value to initialize.
        /// </param>
        public IniFileSectionItem(IniFileSectionItemType_e type, string key, string value)
        {
            // The type and key cannot be changed after construction; only Value has a setter.
            m_itemType = type;
            m_key = key;
            m_value = value;
        }
        #endregion Construction and Destruction

        #region Accessors

        /// <summary>
        /// Gets the key of the section value.
        /// </summary>
        public string Key
        {
            get
            {
                return m_key;
            }
        }

        /// <summary>
        /// Gets the type of the section value.
        /// </summary>
        public IniFileSectionItemType_e Type
        {
            get
            {
                return m_itemType;
            }
        }

        /// <summary>
        /// Gets the value of the section.
        /// </summary>
        public string Value
        {
            get
            {
                return m_value;
            }
            // SetString uses this setter to change a value in place, so the item keeps its place
            // in the section.
            set
            {
                m_value = value;
            }
        }

        #endregion Accessors
    }
}
