using System.Linq;


namespace CylaNor.SDK.EPDM.AddIn
{
    /// <summary>
    /// Represents a custom command.
    /// </summary>
    /// <seealso cref="CylaNor.SDK.EPDM.AddIn.EpdmAddIn.EpdmMenuCommands"/>
    internal struct EpdmMenuCommand
    {
        //----------
        /// <summary>
        /// Creates a new <see cref="EpdmMenuCommand"/>.
        /// </summary>
        /// <param name="commandId">Command identifier.</param>
        /// <param name="menuDisplayText">Name of the command when it is displayed in the menu.</param>
        /// <param name="menuFlags">Flag bits defining how the item's menu title is displayed. See the help documentation for the enumeration `EdmMenuFlags`.</param>
        /// <param name="statusBarHelpText">First part of the status bar text displayed when the user selects the command.</param>
        /// <param name="toolbarToolTip">Text displayed when the mouse hovers over the toolbar button, or blank if the command is not implemented as a toolbar button.</param>
        /// <param name="toolbarButtonIndex">Zero-based position of the command's button.</param>
        /// <param name="toolbarImageId">Id number of the command's button image returned from `IEdmVault21.AddToolbarImage`.</param>
        /// <seealso cref="CylaNor.SDK.EPDM.AddIn.EpdmAddIn.AddToolbarImage"/>
        public EpdmMenuCommand(
            int commandId,
            string menuDisplayText,
            int menuFlags = (int)EdmLib.EdmMenuFlags.EdmMenu_Nothing,
            string statusBarHelpText = "",
            string toolbarToolTip = "",
            int toolbarButtonIndex = -1,
            int toolbarImageId = 0)
        {
            // Every argument is stored as given with no check, so a null text or a negative index
            // reaches the vault unchanged.
            m_commandId = commandId;
            m_menuDisplayText = menuDisplayText;
            m_menuFlags = menuFlags;
            m_statusBarHelpText = statusBarHelpText;
            m_toolbarToolTip = toolbarToolTip;
            // The default of -1 means no toolbar position was given; a command with a tool tip
            // should also get a zero-based index of zero or more.
            m_toolbarButtonIndex = toolbarButtonIndex;
            // Zero is the default and means no image; a nonzero value must be an id returned when
            // the toolbar image was added, or the button has no picture.
            m_toolbarImageId = toolbarImageId;
        }

        /// <summary>
        /// Command identifier of the command.
        /// </summary>
        public int CommandId { get { return m_commandId; } }
        /// <summary>
        /// Name of the command when it is displayed in the menu.
        /// </summary>
        public string MenuDisplayText { get { return m_menuDisplayText; } }
        /// <summary>
        /// Flag bits defining how the item's menu title is displayed. For more information, please see the enumeration `EdmMenuFlags`.
        /// </summary>
        public int MenuFlags { get { return m_menuFlags; } }
        /// <summary>
        /// First part of the status bar text displayed when the user selects the command.
        /// </summary>
        public string StatusBarHelpText { get { return m_statusBarHelpText; } }
        /// <summary>
        /// Text displayed when the mouse hovers over the toolbar button, or blank if the command is not implemented as a toolbar button.
        /// </summary>
        public string ToolbarToolTip { get { return m_toolbarToolTip; } }
        /// <summary>
        /// Zero-based position of the command's button.
        /// </summary>
        public int ToolbarButtonIndex { get { return m_toolbarButtonIndex; } }
        /// <summary>
        /// ID number of the command's button image returned from `IEdmVault21.AddToolbarImage`.
        /// </summary>
        /// <seealso cref="CylaNor.SDK.EPDM.AddIn.EpdmAddIn.AddToolbarImage"/>
        public int ToolbarImageId { get { return m_toolbarImageId; } }
        //----------
        private int m_commandId;
        /// <summary>
        /// The fields are only assigned in the constructor, so after construction a command's
        /// values never change.
        /// </summary>
        private string m_menuDisplayText;
        private int m_menuFlags;
        private string m_statusBarHelpText;
        private string m_toolbarToolTip;
        private int m_toolbarButtonIndex;
        private int m_toolbarImageId;
    }

}
