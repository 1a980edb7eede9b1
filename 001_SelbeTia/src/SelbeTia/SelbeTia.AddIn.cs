using EdmLib;
using CylaNor.SDK.EPDM;

namespace SelbeTia
{
    /// <summary>
    /// The start of the add-in: its dictionary, its settings, and the menus and hooks that lead to
    /// the handlers in SelbeTia.cs.
    /// </summary>
    public partial class SelbeTia
    {
        private const string _menuBomExport = "BomExport";
        private const string _menuOptions = "Options";
        private const string _menuLicense = "License";
        private const string _menuPWBomLicense = "PWBomLicense";
        private const string _menuSettings = "Settings";
        private const string _menuPermissions = "Permissions";
        private const string _menuVariableMapping = "VariableMapping";

        /// <summary>
        /// A card button whose command starts with this prefix runs the export.
        /// </summary>
        private readonly string cardButtonMenuNamePrefix = "SelbeTia";

        /// <summary>
        /// The add-in's settings, stored in the vault dictionary named by Info.DictionaryName.
        /// </summary>
        private AddInConfiguration<SelbeTia_Configuration> configuration = new AddInConfiguration<SelbeTia_Configuration>();

        /// <summary>
        /// A free CylaNor add-in (product code -1); name and description come from the assembly
        /// attributes.
        /// </summary>
        public SelbeTia()
            : base("", "", "SelbeTia", -1)
        {
            AddMenuCommand(_menuBomExport, "BOM export", (int)EdmMenuFlags.EdmMenu_Nothing, "Exports the bills of material of the selected files");
            AddMenuCommand(_menuOptions, "Options", (int)EdmMenuFlags.EdmMenu_Administrative);
            AddMenuCommand(_menuLicense, "License", (int)EdmMenuFlags.EdmMenu_Administrative);
            AddMenuCommand(_menuPWBomLicense, "PWBom license", (int)EdmMenuFlags.EdmMenu_Administrative);
            AddMenuCommand(_menuSettings, "Settings", (int)EdmMenuFlags.EdmMenu_Administrative);
            AddMenuCommand(_menuPermissions, "Permissions", (int)EdmMenuFlags.EdmMenu_Administrative);
            AddMenuCommand(_menuVariableMapping, "Variable mapping", (int)EdmMenuFlags.EdmMenu_Administrative);

            AddCommandHook(EdmCmdType.EdmCmd_PostState);
            AddCommandHook(EdmCmdType.EdmCmd_CardButton);
            AddCommandHook(EdmCmdType.EdmCmd_TaskSetup);
            AddCommandHook(EdmCmdType.EdmCmd_TaskSetupButton);
            AddCommandHook(EdmCmdType.EdmCmd_TaskRun);
        }
    }
}
