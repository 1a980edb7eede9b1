using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EdmLib;
using CylaNor.SDK.EPDM.License;
using CylaNor.SDK.Windows.Forms;
using CylaNor.SDK.Diagnostics;
using System.ComponentModel;
using CylaNor.SDK.Reflection;
using System.Resources;
using CylaNor.SDK.Resources;

namespace CylaNor.SDK.EPDM.AddIn
{
    /// <summary>
    /// Base class that holds the common functions for an EPDM add-in.
    /// This class is based on the class <see cref="IEdmAddIn5"/>
    /// </summary>
    public abstract class EpdmAddInBase
    {
        #region privates const fields

        const string mc_MenuNameAddInLicense = "AddInLicense";
        const string mc_MenuNameAddInAbout = "AddInAbout";
        const string mc_MenuNameAddInDebugLog = "AddInDebugLog";
        const int mc_NoneLicenseProductCode = -1;


        #endregion privates const fields

        #region privates fields

        AddInInfo m_info;
        List<EdmCmdType> m_addInCommandHooks;
        Dictionary<int, EpdmMenuCommand> m_addInMenuCommands;
        Dictionary<int, string> m_addInMenuCommandNames;
        int m_addInMenuCommandIdCounter;
        List<EpdmToolbarImage> m_addInToolbarImages;
        bool m_checkLicenseOnOkButton;
        int m_productCode;
        double m_productVersion;
        bool m_runAddInInDebugMode = false;

        #endregion privates fields

        #region Constructor
        
        /// <summary>
        /// Constructor without parameters.
        /// </summary>
        public EpdmAddInBase()
            : this("", "", "", mc_NoneLicenseProductCode, false)
        {
        
        }

        /// <summary>
        /// Constructor with base parameters.
        /// </summary>
        /// <param name="addInName">
        /// A new name of the add-in. If no value is given, then CylaNor.SDK uses the 
        /// AssemblyTitle property from the class that is derived from EpdmAddInBase.
        /// </param>
        /// <param name="addInDescription">
        /// A new description of the add-in. If no value is given, then CylaNor.SDK uses
        /// the AssemblyDescription property from the class that has been derived from
        /// EpdmAddInBase.
        /// </param>
        public EpdmAddInBase(string addInName, string addInDescription)
            : this(addInName, addInDescription, "", mc_NoneLicenseProductCode, false)
        { 
        }

        /// <summary>
        /// Constructor with all possible parameters.
        /// </summary>
        /// <param name="Name">
        /// A new name of the add-in. If no value is given, then CylaNor.SDK uses the 
        /// AssemblyTitle property from the class that is derived from EpdmAddInBase.
        /// </param>
        /// <param name="Description">
        /// A new description of the add-in. If no value is given, then CylaNor.SDK uses
        /// the AssemblyDescription property from the class that has been derived from
        /// EpdmAddInBase.
        /// </param>
        /// <param name="DictionaryName">
        /// The name of the dictionary to be used to get access to a cylanor.info
        /// license file.
        /// </param>
        /// <param name="ProductCode">CylaNor.SDK product code of an add-in.</param>
        /// <param name="CheckLicenseOnOkButton">
        /// If you set EpdmAddInBase to true, then EpdmAddInBase checks
        /// the license by pressing the OK button. Otherwise, the license is checked
        /// only if there is not available license information (no trial and no full
        /// license), or if the template license (see cylanor.info) is set to true.
        /// </param>
        public EpdmAddInBase(string Name = "", string Description = "", string DictionaryName = "", int ProductCode = mc_NoneLicenseProductCode, bool CheckLicenseOnOkButton = false)
        {
            // Exceptions are logged and shown but not rethrown, so construction still succeeds.
            // This includes the missing dictionary name for a licensed add-in. Fields not set
            // before the failure stay null.
            try
            {
                // The resources are registered first, because every message below, including the
                // error in the catch block, is looked up through UILocalization.
                UILocalization.Add(new ResourceManager("CylaNor.SDK.EPDM.Resources.Languages.Resources_en", typeof(EpdmAddInBase).Assembly), "en");
                UILocalization.Add(new ResourceManager("CylaNor.SDK.EPDM.Resources.Languages.Resources_de", typeof(EpdmAddInBase).Assembly), "de");

                // Debug mode is on when either this SDK assembly or the derived add-in's assembly
                // is a debug build. Menu placement and log level depend on it.
                m_runAddInInDebugMode = AssemblyHelper.IsAssemblyInDebugMode(typeof(EpdmAddInBase).Assembly) || 
                                           AssemblyHelper.IsAssemblyInDebugMode(this.GetType().Assembly);
                AddInLog.InitializeAddInLog(this.GetType().Assembly, m_runAddInInDebugMode);

                AddInLog.WriteInfo("Start: Add-in base constructor.");


                // A licensed add-in needs a dictionary name, because the license wrapper in OnCmd
                // reads the license through it.
                if (ProductCode != mc_NoneLicenseProductCode && DictionaryName.Equals("")) 
                {
                    AddInLog.WriteError(UILocalization.GetString("CylaNor_SDK_ErrorMsg_LicensedAddInRequiresDictionaryNameParameter"));
                    throw new Exception(UILocalization.GetString("CylaNor_SDK_ErrorMsg_LicensedAddInRequiresDictionaryNameParameter")); 
                }

                #region Initilize common informations of the add-in

                Name = !Name.Equals("") ? Name : AssemblyHelper.GetAssemblyTitle(this.GetType().Assembly);
                Description = !Description.Equals("") ? Description : AssemblyHelper.GetAssemblyDescription(this.GetType().Assembly);
                Version version = this.GetType().Assembly.GetName().Version;
                m_productVersion = Double.Parse((version.Major.ToString() + "." + version.Minor.ToString()), new CultureInfo("en-US"));
                m_productCode = ProductCode;
                // Checking on the OK button only applies to licensed add-ins; free add-ins never
                // check.
                m_checkLicenseOnOkButton = ProductCode == mc_NoneLicenseProductCode ? false : CheckLicenseOnOkButton;
                // A licensed add-in starts as NoLicense until the first OnCmd updates it from the
                // license wrapper.
                EpdmAddInLicenseType_e licenseType = ProductCode == mc_NoneLicenseProductCode
                    ? EpdmAddInLicenseType_e.FreeLicense : EpdmAddInLicenseType_e.NoLicense;
                m_info = new AddInInfo(Name, Description, DictionaryName, version, licenseType, typeof(EdmVault5).Assembly.GetName().Version);
                m_addInCommandHooks = new List<EdmCmdType>();
                m_addInToolbarImages = new List<EpdmToolbarImage>();
                m_addInMenuCommands = new Dictionary<int, EpdmMenuCommand>();
                m_addInMenuCommandNames = new Dictionary<int, string>();
                m_addInMenuCommandIdCounter = 0;

                #endregion Initilize common informations of the add-in

                #region Initilize default add-in Menus & Hooks

                // The default menus are added before any derived menus, so they get the lowest
                // command IDs: About is 1, Debug Log is 2, and License, if present, is 3.
                AddMenuCommand(mc_MenuNameAddInAbout, UILocalization.GetString("CylaNor_SDK_Menu_About"), (int)EdmMenuFlags.EdmMenu_Administrative);
                AddMenuCommand(mc_MenuNameAddInDebugLog, UILocalization.GetString("CylaNor_SDK_Menu_DebugLog"), (int)EdmMenuFlags.EdmMenu_Administrative);

                // Free add-ins get no License menu, so the License branch in OnCmd never matches
                // for them.
                if (licenseType != EpdmAddInLicenseType_e.FreeLicense)
                {
                    AddMenuCommand(mc_MenuNameAddInLicense, UILocalization.GetString("CylaNor_SDK_Menu_License"), (int)EdmMenuFlags.EdmMenu_Administrative);
                }

                // The Menu hook is needed so that the default About, Debug Log and License
                // commands reach OnCmd.
                AddCommandHook(EdmCmdType.EdmCmd_Menu);
                
                #endregion Initilize default add-in Menus & Hooks

                AddInLog.WriteInfo("End: Add-in base constructor.");

            }
            catch (Exception ex)
            {
                String errorMsg = UILocalization.GetString("CylaNor_SDK_ErrorMsg_UnknownErrorOccurredInMethod", "EpdmAddInBase.EpdmAddInBase", ex.Message);
                AddInLog.WriteException(new Exception(errorMsg, ex));
                MessageBox.Show(errorMsg, "CylaNor.SDK.EPDM", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        #endregion Constructor

        #region public properties

        #region IEdmAddIn5

        /// <SUMMARY>
        /// Version of the assembly of this add-in.
        /// </SUMMARY> 
        public String AddInAssemblyVersion
        {
            get
            {
                return m_info.AssemblyVersion;
            }
        }

        /// <SUMMARY>
        /// Name of the company.
        /// </SUMMARY> 
        public String AddInCompanyName
        {
            get
            {
                return m_info.CompanyName;
            }
        }

        /// <SUMMARY>
        /// Description.
        /// </SUMMARY> 
        public String AddInDescription
        {
            get
            {
                return m_info.Description;
            }
        }

        /// <SUMMARY>
        /// The dictionary name for object ModuleClass.
        /// </SUMMARY> 
        public String AddInDictionaryName
        {
            get
            {
                return m_info.DictionaryName;
            }
        }

        /// <SUMMARY>
        /// Returns information about this add-in.
        /// </SUMMARY> 
        public AddInInfo Info { get { return m_info; } }

        /// <SUMMARY>
        /// Returns license type of this add-in.
        /// </SUMMARY> 
        public EpdmAddInLicenseType_e AddInLicenseType
        {
            get
            {
                return m_info.LicenseType;
            }
        }

        /// <SUMMARY>
        /// Returns name of this add-in.
        /// </SUMMARY> 
        public String AddInName
        {
            get
            {
                return m_info.Name;
            }
        }

        /// <SUMMARY>
        /// Returns title of this add-in.
        /// </SUMMARY> 
        public String AddInTitle
        {
            get
            {
                return m_info.Title;
            }
        }

        /// <SUMMARY>
        /// Returns version of this add-in.
        /// </SUMMARY> 
        public Int32 AddInVersion
        {
            get
            {
                return m_info.Version;
            }
        }

        /// <SUMMARY>
        /// Major version of the EPDM installation that will required to use this add-in.
        /// </SUMMARY> 
        public Int32 RequiredMajorEpdmVersion
        {
            get
            {
                return m_info.RequiredMajorVersion;
            }
        }

        /// <SUMMARY>
        /// Minor version of the EPDM installation that will required to use this add-in.
        /// </SUMMARY> 
        public Int32 RequiredMinorEpdmVersion
        {
            get
            {
                return m_info.RequiredMinorVersion;
            }
        }

        #endregion IEdmAddIn5

        #endregion public properties

        #region protected functions

        #region AddInBuilder functions

        /// <summary>
        /// Adds a command hook to an add-in. To add a command hook, all needed parameters of 
        /// object <see cref="IEdmCmdMgr5.AddHook"/> must be passed to this function. With
        /// the adding of a command hook, Windows messages corresponding to these commands
        /// are sent directly to the add-in's <see cref=" EpdmAddInBase.OnCmd()"/> method. 
        /// </summary>
        /// <param name="commandType">
        /// Value of type EdmCmdType that specifies
        /// the identifier for the command type that is activated based on user behavior in the user interface
        /// (UI). Command types are available to all installed in-process add-ins.
        /// If this method returns without error either an error message was displayed or
        /// the user canceled the request. No action should be taken in either of these
        /// cases, and the add-in should silently exit.
        /// </param>
        protected void AddCommandHook(EdmCmdType commandType)
        {
            // Duplicate hook types are ignored, so each type is registered with the command
            // manager at most once.
            if (!m_addInCommandHooks.Contains(commandType))
            {
                m_addInCommandHooks.Add(commandType);
            }
        }

        /// <summary>
        /// Adds a menu command and toolbar button to the EPDM client. To add a menu and toolbar
        /// button, all needed parameters of object <see cref="IEdmCmdMgr5.AddCmd"/> must
        /// be passed to this function.
        /// </summary>
        /// <param name="menuName">
        /// String which identifies which menu name is used.
        /// </param>
        /// <param name="menuDisplayText">
        /// Text to display on the menu command button for this command.
        /// </param>
        /// <param name="menuFlags">
        /// Flags.
        /// </param>
        /// <param name="statusBarHelpText">
        /// Text to display on the status bar when the user's mouse hovers
        /// over the command.
        /// </param>
        /// <param name="toolbarToolTip">
        /// Tool tip text to display for this command.
        /// </param>
        /// <param name="toolbarButtonIndex">
        /// Index into the toolbar bitmaps of the toolbar button image
        /// for this command. -1 if not to use a toolbar button image.
        /// </param>
        /// <param name="toolbarImageId">
        /// ID of the toolbar bitmap resource to use for this command.
        /// </param>
        protected void AddMenuCommand(String menuName,
            String menuDisplayText,
            Int32 menuFlags = (int)EdmMenuFlags.EdmMenu_Nothing,
            String statusBarHelpText = "",
            String toolbarToolTip = "",
            Int32 toolbarButtonIndex = -1,
            Int32 toolbarImageId = 0)
        {

            //NOTE: A sub menu can only be added to the administration menu of EPDM. 
            //      Because of that, remove any other EdmMenuFlags that maybe defined. 
            if (m_runAddInInDebugMode && (menuFlags & (int)EdmMenuFlags.EdmMenu_Administrative) == (int)EdmMenuFlags.EdmMenu_Administrative)
            {
                menuFlags = (int)EdmMenuFlags.EdmMenu_Nothing;
                menuDisplayText = m_info.Name + "\\" + menuDisplayText;
            }

            // Command IDs start at 1 and rise by one per call, in call order. IDs are never
            // reused, so the same menu name added twice gets two separate commands.
            m_addInMenuCommandIdCounter++;

            EpdmMenuCommand menu = new EpdmMenuCommand(m_addInMenuCommandIdCounter,
                                                       menuDisplayText,
                                                       menuFlags,
                                                       statusBarHelpText,
                                                       toolbarToolTip,
                                                       toolbarButtonIndex,
                                                       toolbarImageId);

            m_addInMenuCommands.Add(m_addInMenuCommandIdCounter, menu);
            // Both dictionaries share the same ID key. GetMenuName and GetMenuDisplayText rely on
            // this to look up the same command.
            m_addInMenuCommandNames.Add(m_addInMenuCommandIdCounter, menuName);
        }

        /// <summary>
        /// Adds a set of toolbar images to an add-in.  Toolbar images are bitmap representation
        /// for the button.  You can register a set of 3 different toolbar images:
        /// Active, Inactive, Disabled. Each bitmap has a specified width and height.
        /// The total size of the bitmap is equal to the width multiplied by the height
        /// multiplied by the button count. To add a toolbar image, all needed
        /// parameters of object <see cref="IEdmCmdMgr5.AddToolbarImage"/> must
        /// be passed to this function.
        /// </summary>
        /// <param name="id">
        /// ID of the resource holding the toolbar bitmap.
        /// </param>
        /// <param name="buttonCount">
        /// Total number of images in the toolbar bitmap.
        /// </param>
        /// <param name="buttonState">
        /// Value which identifies which state is
        /// used for this set of button images.
        /// </param>
        /// <param name="isIcon">
        /// If true, the id parameter refers to an icon.
        /// </param>
        /// <param name="isHandle">
        /// If true, the id parameter is the address of a bitmap handle.
        /// </param>
        /// <param name="backgroundColorRGB">
        /// RGB value of the background color of the bitmap.
        /// </param>
        /// <param name="imageId">
        /// If to obtain the image from the toolbar, pass
        /// the index to the desired image in the image list.
        /// If id points to an icon, -1 indicates the large version of the
        /// icon.  0 indicates the small version.
        /// </param>
        protected void AddToolbarImage(Int32 id,
            Int32 buttonCount,
            EdmButtonState buttonState,
            Boolean isIcon = false,
            Boolean isHandle = false,
            Int32 backgroundColorRGB = 12632256,
            Int32 imageId = 0)
        {
            EpdmToolbarImage toolbar = new EpdmToolbarImage(id,
                                                            buttonCount,
                                                            buttonState,
                                                            isIcon,
                                                            isHandle,
                                                            backgroundColorRGB,
                                                            imageId);
            // Contains uses the equality defined by EpdmToolbarImage, so whether duplicates are
            // dropped depends on that type.
            if (!m_addInToolbarImages.Contains(toolbar))
            {
                m_addInToolbarImages.Add(toolbar);
            }
        }

        
        /// <summary>
        /// Definition of methods and hooks. This function can be overridden, so the add-in can
        /// add a command hook, menu commands, toolbar images, etc.
        /// </summary>
        /// <param name="epdmVault">
        /// EPDM vault in which the add-in is installed.
        /// </param>
        protected virtual void BuildAddInInfo(IEdmVault12 epdmVault)
        {
        }

        /// <summary>
        /// Gets the menu name for the specified menu command id.
        /// </summary>
        /// <param name="commandId">
        /// Command identifier.
        /// </param>
        /// <returns>
        /// Returns the name of the related menu for the specified menu command id.
        /// </returns>
        protected String GetMenuName(Int32 commandId)
        {
            // Returns "" for an unknown ID. OnCmd treats "" as a command from outside this add-in.
            if (!m_addInMenuCommandNames.ContainsKey(commandId))
            {
                return "";
            }
            return m_addInMenuCommandNames[commandId];
        }

        /// <summary>
        /// Gets the display text for the specified menu command id.
        /// </summary>
        /// <param name="commandId">
        /// Command identifier.
        /// </param>
        /// <returns>
        /// Returns the display text for the specified menu command id.
        /// </returns>
        protected String GetMenuDisplayText(Int32 commandId)
        {
            if (!m_addInMenuCommands.ContainsKey(commandId))
            {
                return "";
            }
            return m_addInMenuCommands[commandId].MenuDisplayText;
        }

        /// <summary>
        /// Checks whether the specified menu command id uses the administrative flag or not. 
        /// </summary>
        /// <param name="commandId">
        /// Command identifier.
        /// </param>
        /// <returns>
        /// True, if the menu command id uses the administrative flag, otherwise false.
        /// </returns>
        protected Boolean HasAdministrationMenuFlag(Int32 commandId)
        {

            // Unknown IDs count as not administrative.
            if (!m_addInMenuCommands.ContainsKey(commandId))
            {
                return false;
            }

            if ((m_addInMenuCommands[commandId].MenuFlags & (int)EdmMenuFlags.EdmMenu_Administrative) ==
                (int)EdmMenuFlags.EdmMenu_Administrative)
            { 
                return true; 
            }
 
            return false;
        }


        #endregion AddInBuilder functions

        #region EpdmEventHandler functions

        /// <SUMMARY>
        /// Occurs on additional functions when attached to the EPDM client.
        /// </SUMMARY>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnAddInInstallEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }

        /// <SUMMARY>
        /// Occurs on additional functions when detached from the EPDM client.
        /// </SUMMARY>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnAddInUninstallEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }

        /// <summary>
        /// Occurs after a card button is clicked.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnCardButtonEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }

        /// <summary>
        /// Occurs when a card list item is clicked. 
        /// Returns the list items you want to display.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnCardListSourceEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }

        /// <summary>
        /// Occurs after a card control loses focus or the card exits.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnCardInputEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }

        /// <summary>
        /// Occurs before a file is added to an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFileAddPreEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }

        /// <summary>
        /// Occurs after a file is added to an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFileAddPostEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
        
        /// <summary>
        /// Occurs before a file is copied within an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFileCopyPreEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
        
        /// <summary>
        /// Occurs after a file is copied within an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFileCopyPostEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }

        /// <summary>
        /// Occurs before a file is deleted from an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFileDeletePreEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
        
        /// <summary>
        /// Occurs after a file is deleted from an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFileDeletePostEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }

        /// <summary>
        /// Occurs before files are copied from a vault to the local disk.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFileGetPreEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
       
        /// <summary>
        /// Occurs after files are copied from a vault to the local disk.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFileGetPostEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
       
        /// <summary>
        /// Occurs before files are locked for checkout within an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFileLockPreEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
        
        /// <summary>
        /// Occurs after files are locked for checkout within an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFileLockPostEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
        
        /// <summary>
        /// Occurs before a file is moved within an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFileMovePreEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
        
        /// <summary>
        /// Occurs after a file is moved within an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFileMovePostEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }

        /// <summary>
        /// Occurs before a file is renamed within an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFileRenamePreEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
        
        /// <summary>
        /// Occurs after a file is renamed within an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFileRenamePostEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
        
        /// <summary>
        /// Occurs before a file is shared within an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFileSharePreEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
       
        /// <summary>
        /// Occurs after a file is shared within an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFileSharePostEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
        
        /// <summary>
        /// Occurs before a file is changed from one state to another within an EPDM
        /// vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFileStateChangePreEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
        
        /// <summary>
        /// Occurs after a file is changed from one state to another within an EPDM
        /// vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFileStateChangePostEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
        
        /// <summary>
        /// Occurs before checked-out files are unlocked and the original version is restored
        /// within an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFileUndoLockPreEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
        
        /// <summary>
        /// Occurs after checked-out files are unlocked and the original version is restored
        /// within an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFileUndoLockPostEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
        
        /// <summary>
        /// Occurs before files are unlocked for checkout within an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFileUnlockPreEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
       
        /// <summary>
        /// Occurs after files are unlocked for checkout within an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFileUnlockPostEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }

        /// <summary>
        /// Occurs before a folder is added to an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFolderAddPreEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }

        /// <summary>
        /// Occurs after a folder is added to an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFolderAddPostEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
        
        /// <summary>
        /// Occurs before a folder and its files are copied within an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFolderCopyPreEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
        
        /// <summary>
        /// Occurs after a folder and its files are copied within an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFolderCopyPostEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }

        /// <summary>
        /// Occurs before a folder is deleted from an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFolderDeletePreEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
       
        /// <summary>
        /// Occurs after a folder is deleted from an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFolderDeletePostEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
        
        /// <summary>
        /// Occurs before a folder is moved within an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFolderMovePreEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
       
        /// <summary>
        /// Occurs after a folder is moved within an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFolderMovePostEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
        
        /// <summary>
        /// Occurs before a folder is renamed within an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFolderRenamePreEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }

        /// <summary>
        /// Occurs after a folder is renamed within an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnFolderRenamePostEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
        
        /// <summary>
        /// Occurs before a label is added to an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnLabelAddPreEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
        
        /// <summary>
        /// Occurs after a label is added to an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnLabelAddPostEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
        
        /// <summary>
        /// Occurs before an item is added to a label within an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnLabelAddItemPreEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
       
        /// <summary>
        /// Occurs after an item is added to a label within an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnLabelAddItemPostEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
        
        /// <summary>
        /// Occurs before a label is deleted from an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnLabelDeletePreEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
       
        /// <summary>
        /// Occurs after a label is deleted from an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnLabelDeletePostEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }

        /// <summary>
        /// Occurs before a label is modified within an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnLabelModifyPreEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
        
        /// <summary>
        /// Occurs after a label is modified within an EPDM vault.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnLabelModifyPostEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }

        /// <summary>
        /// Occurs when a menu item is selected.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnMenuEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }

        /// <summary>
        /// Occurs when a serial number is requested.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnSerialNumberEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }

        /// <summary>
        /// Occurs after a task's Launch button is clicked and a valid workflow is selected.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnTaskDetailsEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
        
        /// <summary>
        /// Occurs before a task's Launch tab is displayed.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnTaskLaunchEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }
        
        /// <summary>
        /// Occurs before a task's Launch start date or end date auto-populates with the
        /// current system date.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnTaskLaunchButtonEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }

        /// <summary>
        /// Occurs after workflow activation is confirmed.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnTaskRunEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }

        /// <summary>
        /// Occurs before a task's Setup tab is displayed.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnTaskSetupEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }

        /// <summary>
        /// Occurs after a task button state changes.
        /// </summary>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        protected virtual Boolean OnTaskSetupButtonEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            return true;
        }

        #endregion EpdmEventHandler functions

        #endregion protected functions

        #region public functions

        #region IEdmAddIn5 functions

        /// <SUMMARY>
        /// Performs generic initializations and specifies primary initializations for this
        /// add-in. In Windows applications, the work done in this method often could be
        /// done in the add-in's DLL entry point function. In Windows NT, however, the work done in the DLL entry point function is restricted to a specific
        /// subset of generic Windows functions, so any initialization that could fail
        /// because a function could not be used must be done in this method.
        /// </SUMMARY>
        /// <param name="poInfo">
        /// Value of type EdmAddInInfo that
        /// specifies information about this add-in describing its operation and usage.
        /// This function sets these properties.
        /// </param>
        /// <param name="poVault">
        /// Value of type IEdmVault that is
        /// the calling EPDM vault for which this add-in is operating.
        /// </param>
        /// <param name="poCmdMgr">
        /// Value of type IEdmCmdMgr5 that provides
        /// access to the EPDM command manager for this operation. This add-in adds any
        /// commands, menus, toolbar buttons, and other user interface additions to this
        /// client.
        /// </param>
        public void GetAddInInfo(ref EdmAddInInfo poInfo, IEdmVault5 poVault, IEdmCmdMgr5 poCmdMgr)
        {
            AddInLog.WriteInfo("Start: GetAddInInfo()");

            #region EdmAddInInfo

            // These values come from m_info. If the constructor failed before m_info was set, this
            // throws.
            poInfo.mbsAddInName = m_info.Name;
            poInfo.mbsCompany = m_info.CompanyName;
            poInfo.mbsDescription = m_info.Description;
            poInfo.mlAddInVersion = m_info.Version;
            poInfo.mlRequiredVersionMajor = m_info.RequiredMajorVersion;
            poInfo.mlRequiredVersionMinor = m_info.RequiredMinorVersion;

            #endregion EdmAddInInfo

            // BuildAddInInfo receives null when the vault does not implement IEdmVault12.
            // Overrides must allow for this.
            IEdmVault12 vault12 = poVault as IEdmVault12;
            //Call the generic builder
            AddInLog.WriteInfo("Start: BuildAddInInfo()");
            // Derived add-ins add their hooks, images and menus here, before registration below.
            // Anything added after GetAddInInfo returns is never registered with the command
            // manager.
            BuildAddInInfo(vault12);
            AddInLog.WriteInfo("End: BuildAddInInfo()");

            #region Add CommandHooks

            // The Menu hook added in the constructor is always registered, so OnCmd receives menu
            // events even if the derived add-in adds no hooks.
            foreach (EdmCmdType CommandType in m_addInCommandHooks)
            {
                poCmdMgr.AddHook(CommandType, null);
            }

            #endregion Add CommandHooks

            #region Initialize Toolbar Image

            foreach (EpdmToolbarImage Image in m_addInToolbarImages)
            {
                poCmdMgr.AddToolbarImage(Image.ID,
                                         Image.ButtonCount,
                                         Image.ButtonState,
                                         Image.IsIcon,
                                         Image.IsHandle,
                                         Image.BackgroundColorRGB,
                                         Image.ImageId);
            }

            #endregion Initialize Toolbar Image
            
            #region Initialize Menu Commands

            foreach (EpdmMenuCommand MenuCommand in m_addInMenuCommands.Values)
            {
                String menuDisplayText = MenuCommand.MenuDisplayText;

                Boolean containsAdministrativeMenuFlags = (MenuCommand.MenuFlags & (int)EdmMenuFlags.EdmMenu_Administrative) == (int)EdmMenuFlags.EdmMenu_Administrative;

                // Commands added through AddMenuCommand in debug mode already had their
                // administrative flag removed. So this prefix only applies when a command still
                // carries the flag.
                if (m_runAddInInDebugMode)
                {
                    if (containsAdministrativeMenuFlags) 
                    {
                        menuDisplayText = m_info.Name + "\\" + menuDisplayText;
                    }
                }

                poCmdMgr.AddCmd(MenuCommand.CommandId,
                                menuDisplayText,
                                MenuCommand.MenuFlags,
                                MenuCommand.StatusBarHelpText,
                                MenuCommand.ToolbarToolTip,
                                MenuCommand.ToolbarButtonIndex,
                                MenuCommand.ToolbarImageId);
            }

            #endregion Initialize Menu Commands
            AddInLog.WriteInfo("End: GetAddInInfo()");
        }

        /// <SUMMARY>
        /// Occurs when an add-in command hook event is sent to the add-in's sink DLL.
        /// </SUMMARY>
        /// <param name="poCmd">
        /// Value of type EdmCmd that
        /// specifies information about the context for a given command hook or toolbar
        /// button command.
        /// </param>
        /// <param name="ppoData">
        /// Value of type IEdmCmdData that specifies additional
        /// data about this command. For example, if the command is a menu command on a
        /// folder, pData identifies that folder.
        /// </param>
        public void OnCmd(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            AddInLog.WriteInfo("Start: GetOnCmd()");

            #region License Check

            try
            {
                // The wrapper is built on every event, including menu commands and add-ins without
                // a license. The cast gives null when the vault does not implement IEdmVault12.
                LicenseWrapperEpdm licWrap = new LicenseWrapperEpdm(poCmd.mpoVault as IEdmVault12,
                                                                        m_productCode,
                                                                        m_productVersion,
                                                                        m_info.Name,
                                                                        m_info.DictionaryName
                                                                        );

                //Update license information only for license relevant add-ins 
                if (m_productCode != mc_NoneLicenseProductCode)
                {
                    m_info.UpdateLicenseTypeAndTitle(licWrap.LicenseType, licWrap.LicenseExpire);
                }

                //About dialog by menu command "About"?
                if ((poCmd.meCmdType == EdmCmdType.EdmCmd_Menu) && (GetMenuName(poCmd.mlCmdID).Equals(mc_MenuNameAddInAbout)))
                {
                    AboutDialog aboutDialog = new AboutDialog(m_info.Name, m_info.AssemblyVersion, m_info.CompanyName, m_info.Description);
                    aboutDialog.ShowDialog();
                    AddInLog.WriteInfo("End: GetOnCmd()");
                    return;
                }

                //Debug log settings by menu command "Debug Log"?
                if ((poCmd.meCmdType == EdmCmdType.EdmCmd_Menu) && (GetMenuName(poCmd.mlCmdID).Equals(mc_MenuNameAddInDebugLog)))
                {
                    // The dialog reads and writes the settings for the derived add-in's assembly,
                    // not for this SDK assembly.
                    DebugSettingDialog debugSettingDialog = new DebugSettingDialog(new DebugSettingParameter(this.GetType().Assembly), Info.Title);
                    if (debugSettingDialog.ShowDialog() == DialogResult.OK)
                    {
                        // In a debug build, logging stays active even if the user turns debug
                        // logging off in the dialog.
                        Boolean isDebugLogActive = debugSettingDialog.IsDebugLogActive || m_runAddInInDebugMode;
                        AddInLog.InitializeAddInLog(this.GetType().Assembly, isDebugLogActive);
                    }
                    AddInLog.WriteInfo("End: GetOnCmd()");
                    return;
                }

                //License check by menu command "License"?
                if ((poCmd.meCmdType == EdmCmdType.EdmCmd_Menu) && (GetMenuName(poCmd.mlCmdID).Equals(mc_MenuNameAddInLicense)))
                {
                    licWrap.ShowLicenseDialog();
                    // The License menu always shows the dialog, whatever the current license type.
                    // The dialog result is then copied into the add-in info, which also updates
                    // the title.
                    m_info.UpdateLicenseTypeAndTitle(licWrap.LicenseType, licWrap.LicenseExpire);
                    AddInLog.WriteInfo("End: GetOnCmd()");
                    return;
                }

                //License check when OK button of card dialog is used?
                Boolean cardOkButtonClickedCheck = poCmd.meCmdType == EdmCmdType.EdmCmd_CardButton &&
                                                    poCmd.mbsComment.Equals("OK", StringComparison.InvariantCultureIgnoreCase);

                Boolean isMenuCommand = poCmd.meCmdType == EdmCmdType.EdmCmd_Menu;
                // An empty name means the command ID was not registered by this add-in, so such
                // menu events never trigger the license dialog.
                Boolean hasMenuNameInfo = isMenuCommand && !(GetMenuName(poCmd.mlCmdID).Equals(""));

                Boolean hasAdministrationMenuFlag = hasMenuNameInfo && HasAdministrationMenuFlag(poCmd.mlCmdID);

                // A license dialog opens only when three conditions hold. First, the license is
                // missing, a demo or expired. Second, the event is not the card OK button, unless
                // checking on OK was requested. Third, the event is not a menu command, or it is a
                // known menu command of this add-in without the administrative flag. The About,
                // Debug Log and License menus have already returned above, so they never reach
                // this point.
                if ((((m_info.LicenseType == EpdmAddInLicenseType_e.NoLicense) ||
                      (m_info.LicenseType == EpdmAddInLicenseType_e.DemoLicense) ||
                      (m_info.LicenseType == EpdmAddInLicenseType_e.ExpiredLicense)
                      ) && (m_checkLicenseOnOkButton || !cardOkButtonClickedCheck)
                    ) && (!isMenuCommand || (hasMenuNameInfo && !hasAdministrationMenuFlag))
                    )
                {
                    licWrap.ShowLicenseDialog();
                    m_info.UpdateLicenseTypeAndTitle(licWrap.LicenseType, licWrap.LicenseExpire);
                }

                // The expiry check runs after any license dialog, so a license renewed in that
                // dialog lets the event go on. If it is still expired, the operation is cancelled
                // and no derived handler is called.
                if (m_info.LicenseType == EpdmAddInLicenseType_e.ExpiredLicense)
                {
                    String LicenseDialogTitle = UILocalization.GetString("CylaNor_SDK_Message_ProductLicenseHasExpired", new Object[] { Info.Name });
                    AddInLog.WriteWarning(LicenseDialogTitle);
                    MessageBox.Show(LicenseDialogTitle, Info.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // A nonzero mbCancel tells the client to cancel the operation. This code uses
                    // -1 throughout.
                    poCmd.mbCancel = -1;
                    AddInLog.WriteInfo("End: GetOnCmd()");
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any failure in the license section cancels the operation. It does not fall
                // through to the handlers, so an exception never leaves the event unchecked and
                // allowed.
                String errorMsg = UILocalization.GetString("CylaNor_SDK_ErrorMsg_UnknownErrorOccurredInMethod", "EpdmAddInBase.OnCmd", ex.Message);
                AddInLog.WriteException(new Exception(errorMsg, ex));
                MessageBox.Show(errorMsg, Info.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                poCmd.mbCancel = -1;
                AddInLog.WriteInfo("End: GetOnCmd()");
                return;
            }

            #endregion License Check

            //Flag to force a cancel in case of error or similar.
            Boolean forceCancel = false;

            try
            {

                // Each handler returns true to let the operation go on and false to cancel it.
                // Event types without a case are ignored and never cancelled.
                switch (poCmd.meCmdType)
                {
                    case EdmCmdType.EdmCmd_InstallAddIn:
                        {
                            AddInLog.WriteInfo("Start: OnAddInInstallEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnAddInInstallEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnAddInInstallEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_UninstallAddIn:
                        {
                            AddInLog.WriteInfo("Start: OnAddInUninstallEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnAddInUninstallEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnAddInUninstallEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_CardButton:
                        {
                            AddInLog.WriteInfo("Start: OnCardButtonEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnCardButtonEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnCardButtonEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_CardInput:
                        {
                            AddInLog.WriteInfo("Start: OnCardInputEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnCardInputEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnCardInputEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_CardListSrc:
                        {
                            AddInLog.WriteInfo("Start: OnCardListSourceEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnCardListSourceEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnCardListSourceEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PreAdd:
                        {
                            AddInLog.WriteInfo("Start: OnFileAddPreEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFileAddPreEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFileAddPreEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PostAdd:
                        {
                            AddInLog.WriteInfo("Start: OnFileAddPostEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFileAddPostEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFileAddPostEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PreCopy:
                        {
                            AddInLog.WriteInfo("Start: OnFileCopyPreEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFileCopyPreEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFileCopyPreEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PostCopy:
                        {
                            AddInLog.WriteInfo("Start: OnFileCopyPostEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFileCopyPostEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFileCopyPostEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PreDelete:
                        {
                            AddInLog.WriteInfo("Start: OnFileDeletePreEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFileDeletePreEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFileDeletePreEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PostDelete:
                        {
                            AddInLog.WriteInfo("Start: OnFileDeletePostEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFileDeletePostEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFileDeletePostEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PreGet:
                        {
                            AddInLog.WriteInfo("Start: OnFileGetPreEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFileGetPreEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFileGetPreEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PostGet:
                        {
                            AddInLog.WriteInfo("Start: OnFileGetPostEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFileGetPostEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFileGetPostEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PreLock:
                        {
                            AddInLog.WriteInfo("Start: OnFileLockPreEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFileLockPreEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFileLockPreEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PostLock:
                        {
                            AddInLog.WriteInfo("Start: OnFileLockPostEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFileLockPostEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFileLockPostEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PreMove:
                        {
                            AddInLog.WriteInfo("Start: OnFileMovePreEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFileMovePreEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFileMovePreEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PostMove:
                        {
                            AddInLog.WriteInfo("Start: OnFileMovePostEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFileMovePostEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFileMovePostEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PreRename:
                        {
                            AddInLog.WriteInfo("Start: OnFileRenamePreEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFileRenamePreEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFileRenamePreEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PostRename:
                        {
                            AddInLog.WriteInfo("Start: OnFileRenamePostEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFileRenamePostEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFileRenamePostEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PreShare:
                        {
                            AddInLog.WriteInfo("Start: OnFileSharePreEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFileSharePreEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFileSharePreEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PostShare:
                        {
                            AddInLog.WriteInfo("Start: OnFileSharePostEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFileSharePostEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFileSharePostEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PreState:
                        {
                            AddInLog.WriteInfo("Start: OnFileStateChangePreEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFileStateChangePreEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFileStateChangePreEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PostState:
                        {
                            AddInLog.WriteInfo("Start: OnFileStateChangePostEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFileStateChangePostEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFileStateChangePostEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PreUndoLock:
                        {
                            AddInLog.WriteInfo("Start: OnFileUndoLockPreEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFileUndoLockPreEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFileUndoLockPreEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PostUndoLock:
                        {
                            AddInLog.WriteInfo("Start: OnFileUndoLockPostEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFileUndoLockPostEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFileUndoLockPostEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PreUnlock:
                        {
                            AddInLog.WriteInfo("Start: OnFileUnlockPreEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFileUnlockPreEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFileUnlockPreEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PostUnlock:
                        {
                            AddInLog.WriteInfo("Start: OnFileUnlockPostEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFileUnlockPostEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFileUnlockPostEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PreAddFolder:
                        {
                            AddInLog.WriteInfo("Start: OnFolderAddPreEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFolderAddPreEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFolderAddPreEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PostAddFolder:
                        {
                            AddInLog.WriteInfo("Start: OnFolderAddPostEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFolderAddPostEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFolderAddPostEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PreCopyFolder:
                        {
                            AddInLog.WriteInfo("Start: OnFolderCopyPreEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFolderCopyPreEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFolderCopyPreEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PostCopyFolder:
                        {
                            AddInLog.WriteInfo("Start: OnFolderCopyPostEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFolderCopyPostEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFolderCopyPostEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PreDeleteFolder:
                        {
                            AddInLog.WriteInfo("Start: OnFolderDeletePreEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFolderDeletePreEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFolderDeletePreEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PostDeleteFolder:
                        {
                            AddInLog.WriteInfo("Start: OnFolderDeletePostEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFolderDeletePostEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFolderDeletePostEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PreMoveFolder:
                        {
                            AddInLog.WriteInfo("Start: OnFolderMovePreEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFolderMovePreEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFolderMovePreEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PostMoveFolder:
                        {
                            AddInLog.WriteInfo("Start: OnFolderMovePostEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFolderMovePostEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFolderMovePostEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PreRenameFolder:
                        {
                            AddInLog.WriteInfo("Start: OnFolderRenamePreEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFolderRenamePreEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFolderRenamePreEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PostRenameFolder:
                        {
                            AddInLog.WriteInfo("Start: OnFolderRenamePostEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnFolderRenamePostEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnFolderRenamePostEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PreLabel:
                        {
                            AddInLog.WriteInfo("Start: OnLabelAddPreEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnLabelAddPreEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnLabelAddPreEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PostLabel:
                        {
                            AddInLog.WriteInfo("Start: OnLabelAddPostEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnLabelAddPostEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnLabelAddPostEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PreLabelAddItem:
                        {
                            AddInLog.WriteInfo("Start: OnLabelAddItemPreEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnLabelAddItemPreEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnLabelAddItemPreEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PostLabelAddItem:
                        {
                            AddInLog.WriteInfo("Start: OnLabelAddItemPostEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnLabelAddItemPostEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnLabelAddItemPostEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PreLabelDelete:
                        {
                            AddInLog.WriteInfo("Start: OnLabelDeletePreEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnLabelDeletePreEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnLabelDeletePreEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PostLabelDelete:
                        {
                            AddInLog.WriteInfo("Start: OnLabelDeletePostEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnLabelDeletePostEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnLabelDeletePostEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PreLabelModify:
                        {
                            AddInLog.WriteInfo("Start: OnLabelModifyPreEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnLabelModifyPreEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnLabelModifyPreEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_PostLabelModify:
                        {
                            AddInLog.WriteInfo("Start: OnLabelModifyPostEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnLabelModifyPostEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnLabelModifyPostEventHandler()");
                            break;
                        }
                    // Reached only for menu commands other than the built-in About, Debug Log and
                    // License. This includes IDs that were not registered by this add-in.
                    case EdmCmdType.EdmCmd_Menu:
                        {
                            AddInLog.WriteInfo("Start: OnMenuEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnMenuEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnMenuEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_SerialNo:
                        {
                            AddInLog.WriteInfo("Start: OnSerialNumberEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnSerialNumberEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnSerialNumberEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_TaskDetails:
                        {
                            AddInLog.WriteInfo("Start: OnTaskDetailsEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnTaskDetailsEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnTaskDetailsEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_TaskLaunch:
                        {
                            AddInLog.WriteInfo("Start: OnTaskLaunchEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnTaskLaunchEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnTaskLaunchEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_TaskLaunchButton:
                        {
                            AddInLog.WriteInfo("Start: OnTaskLaunchButtonEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnTaskLaunchButtonEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnTaskLaunchButtonEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_TaskRun:
                        {
                            AddInLog.WriteInfo("Start: OnTaskRunEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnTaskRunEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnTaskRunEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_TaskSetup:
                        {
                            AddInLog.WriteInfo("Start: OnTaskSetupEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnTaskSetupEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnTaskSetupEventHandler()");
                            break;
                        }
                    case EdmCmdType.EdmCmd_TaskSetupButton:
                        {
                            AddInLog.WriteInfo("Start: OnTaskSetupButtonEventHandler()");
                            AddInLog.WriteCallParameter(ref ppoData);
                            forceCancel = !OnTaskSetupButtonEventHandler(ref poCmd, ref ppoData);
                            AddInLog.WriteInfo("End: OnTaskSetupButtonEventHandler()");
                            break;
                        }
                }
            }
            finally
            {
                // This runs in finally, so a handler's false result is applied even when a later
                // log call throws. An exception thrown by a handler itself leaves forceCancel
                // false and propagates to the caller.
                if (forceCancel)
                {
                    AddInLog.WriteInfo("Set poCmd.mbCancel = -1");

                    // mbCancel is only ever set to -1 here, never reset. A handler may set it
                    // directly through the ref parameter, and returning true does not clear that.
                    poCmd.mbCancel = -1;
                }
            }
            AddInLog.WriteInfo("End: GetOnCmd()");
        }
       
        #endregion IEdmAddIn5 functions

        #endregion public functions
    }
}
