/*
 * Exports bills of materials from PDM vault files through the PWBom library, started by vault menu
 * items, file card buttons, state-change post events and scheduled task runs. Every export trigger
 * ends in PWBom_CallRun. That method loads the stored add-in configuration, checks that the
 * logged-in user or one of the user's groups is permitted, checks the licence and then hands over
 * to PWBom_Export. PWBom_Export collects each selected file's variables, configurations or sheets,
 * derived BOMs and computed BOMs into tables, has PWBom write the export files, and then adds,
 * maps, references and checks those files in. The configuration field and the isLicensed flag are
 * shared by all handlers, and isLicensed is set only by InitPWBomLib, so it reads false until that
 * has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using EdmLib;
using PowerWorksLibrary.Interface;
using CylaNor.SDK.EPDM.AddIn;
using System.Runtime.InteropServices;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using PowerWorks.PWBom.Interface;
using PowerWorks.PWBom.Kernel;
using CylaNor.SDK.EPDM;
using CylaNor.SDK.EPDM.Extensions;

namespace SelbeTia
{
    /// <summary>
    /// Exports the bills of material of vault files with PWBom
    /// </summary>
    [ComVisible(true)]
    [Guid("D7AA8CCF-FA3C-41AF-A874-AFD82F197375")]
    [ProgId("SelbeTia")]
    [ClassInterface(ClassInterfaceType.None)]
    public partial class SelbeTia : EpdmAddInBase, IEdmAddIn5
    {
        #region Members

        /// <summary>
        /// Specifies the visibility mode of the add-in.
        /// </summary>
        public VisibilityMode Mode { get; set; }
        /// <summary>
        /// Written only by InitPWBomLib from the silent licence check and false at start, so a
        /// licence branch that reads IsLicensed before any InitPWBomLib call takes the unlicensed
        /// path.
        /// </summary>
        private bool isLicensed = false;
        public bool IsLicensed => isLicensed;

        #endregion

        /// <summary>
        /// Setup page built in OnTaskSetupEventHandler; OnTaskSetupButtonEventHandler stores its
        /// data when OK is pressed and then clears the field, so each setup dialog works on a page
        /// built for it.
        /// </summary>
        private SelectConfigExportItem selectConfigExportItemPage;
        public SelectConfigExportItem SelectConfigExportItemPage { get => selectConfigExportItemPage; set => selectConfigExportItemPage = value; }

        #region IEdmAddIn5 Interface ----------------------------------------------------- Begin

        /// <summary>
        /// Hands the add-in information request to the base class; any exception from it is
        /// swallowed, so the vault receives whatever poInfo holds when the exception occurs.
        /// </summary>
        public void GetAddInInfo(ref EdmAddInInfo poInfo, IEdmVault5 poVault, IEdmCmdMgr5 poCmdMgr)
        {
            try
            {
                base.GetAddInInfo(ref poInfo, poVault, poCmdMgr);
            }
            catch (System.Exception)
            {
            }
        }

        void IEdmAddIn5.OnCmd(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            // Passes every vault command unchanged to the base class OnCmd.
            base.OnCmd(ref poCmd, ref ppoData);
        }

        #region Tasks

        /// <summary>
        /// Setup the add-in.
        /// </summary>
        protected override bool OnTaskSetupEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            // The wrapped parent window handle of the command is what the message boxes in the
            // catch blocks below receive as their owner.
            var wnd = new CylaNor.SDK.Windows.Forms.WindowHandleWrapper(poCmd.mlParentWnd);
            try
            {
                // For a setup command mpoExtra carries the task properties; when the cast yields
                // null nothing is registered and only the base handler runs.
                IEdmTaskProperties prop = (IEdmTaskProperties)poCmd.mpoExtra;

                if (prop != null)
                {
                    // Clears every task flag before the setup page and the menu command are
                    // registered.
                    prop.TaskFlags = 0;

                    // Starts as an empty array so LoadData below always receives a non-null list.
                    string[] configExportItemNames = new string[0];

                    //Get the names of the ConfigExportItems from PWBom Lib
                    icPWBom o = new icPWBom(null, false);
                    if (o!=null)
                    {
                        // Names of every export configuration item PWBom knows, offered on the
                        // setup page for selection.
                        configExportItemNames = o.PWBom.config.Select(x => x.Name).ToArray();
                        string errormsg = string.Empty;
                        // When licensed, a successful UseFlexNet call is followed at once by
                        // ReturnFloatingLicense; the same pair follows the options and licence
                        // dialogs and ends every export in PWBom_Export's finally block.
                        if (IsLicensed == true)
                        {
                            bool rt = o.PWBom.PowerWorksLib.UseFlexNet(ref errormsg);
                            if (rt == true)
                            {
                                o.PWBom.PowerWorksLib.ReturnFloatingLicense();
                            }
                        }
                    }

                    // The page gets the vault, the task properties and this add-in. CreateControl
                    // makes the control's window exist, so its Handle can be passed to the vault
                    // below.
                    SelectConfigExportItemPage = new SelectConfigExportItem((IEdmVault7)poCmd.mpoVault, prop, this);
                    SelectConfigExportItemPage.CreateControl();
                    SelectConfigExportItemPage.LoadData(configExportItemNames);
                    // EdmTaskSetupPage is a struct, so its fields are set through the array index,
                    // which changes the element in place; filling a local copy would leave the
                    // array element unchanged.
                    var setupPages = new EdmTaskSetupPage[1];
                    setupPages[0].mbsPageName = "PWBom";
                    setupPages[0].mlPageHwnd = SelectConfigExportItemPage.Handle.ToInt32();
                    setupPages[0].mpoPageImpl = SelectConfigExportItemPage;
                    prop.SetSetupPages(setupPages);

                    var menuCmds = new EdmTaskMenuCmd[1];

                    // A single extra task menu command with ID 1, labelled Options, with no
                    // special menu flags.
                    menuCmds[0].mbsMenuString = "Options";
                    menuCmds[0].mbsStatusBarHelp = "Opens the PWBom options dialog";
                    menuCmds[0].mlCmdID = 1;
                    menuCmds[0].mlEdmMenuFlags = (int)EdmMenuFlags.EdmMenu_Nothing;

                    prop.SetMenuCmds(menuCmds);
                }
            }
            catch (COMException ex)
            {
                // Both catch blocks only report the error, and the base handler below still runs.
                // COM errors show the HRESULT as eight hex digits, for example 255 prints as
                // 000000FF, directly followed by the message.
                if (!configuration.obj.bHideDialogs) ((IEdmVault11)poCmd.mpoVault).MsgBox(wnd.HandlePointerId, "COM-Exception occurred in PWBom:\r\n" + ex.ErrorCode.ToString("X8") + ex.Message, EdmMBoxType.EdmMbt_OK, Info.Title);
            }
            catch (Exception ex)
            {
                if (!configuration.obj.bHideDialogs) ((IEdmVault11)poCmd.mpoVault).MsgBox(wnd.HandlePointerId, "Exception occurred while setup of PWBom:\r\n" + ex.Message, EdmMBoxType.EdmMbt_OK, Info.Title);
            }
            // Reached after success or after a reported exception, so the base class sees every
            // setup command.
            return base.OnTaskSetupEventHandler(ref poCmd, ref ppoData);
        }

        /// <summary>
        /// Run the add-in.
        /// </summary>
        protected override bool OnTaskRunEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            var wnd = new CylaNor.SDK.Windows.Forms.WindowHandleWrapper(poCmd.mlParentWnd);
            try
            {
                IEdmTaskInstance taskinst = null;

                // Task instance of this run; when it is null the task status is never set and only
                // the base handler runs.
                taskinst = (IEdmTaskInstance)poCmd.mpoExtra;

                if (taskinst != null)
                {
                    // Marks the task as running with a 0 to 100 progress range; the position jumps
                    // straight to 100 once the export returns.
                    taskinst.SetStatus(EdmTaskStatus.EdmTaskStat_Running, 0, null, System.Type.Missing, null);
                    taskinst.SetProgressRange(100, 0, "PWBom is running...");

                    // The selected item names are read as one comma-separated value, so
                    // "Parts,Assembly" becomes two filter names. A missing value makes the cast
                    // yield null and Split throw, which the generic catch reports.
                    string[] exportItemNames = ((string)taskinst.GetValEx("SelectedConfigItems")).Split(',');

                    List<EdmSelItem2> selection = new List<EdmSelItem2>();

                    // The task run always passes a filter list, so only export items named in the
                    // task settings stay switched on, unlike the menu export, which passes none.
                    bool exported = PWBom_CallRun(ref poCmd, ref ppoData, exportItemNames.ToList());
                    // A run that ended well processed the files it was handed.
                    if (exported) selection.AddRange(ppoData.Select(d => new EdmSelItem2 { meType = EdmObjectType.EdmObject_File, mlID = d.mlObjectID1, mlProjectID = d.mlObjectID2 }));
                    // Copies the selection into the array that SetStatus reports as the processed
                    // files.
                    EdmSelItem2[] result = new EdmSelItem2[selection.Count];
                    selection.CopyTo(result);

                    string statusText = null;
                    // With three command entries and a successful run the text reads "Task
                    // processed 3 files ".
                    if (selection.Count > 0)
                    {
                        statusText = "Task processed " + selection.Count.ToString() + " files ";
                    }
                    else
                    {
                        statusText = "No actions made";
                    }

                    taskinst.SetProgressPos(100, statusText);
                    // DoneOK or DoneFailed depends only on the export's return value. An exception
                    // skips this call altogether and is only reported.
                    taskinst.SetStatus(exported ? EdmTaskStatus.EdmTaskStat_DoneOK : EdmTaskStatus.EdmTaskStat_DoneFailed, 0, "", result, statusText);
                }
            }
            catch (COMException ex)
            {
                if (!configuration.obj.bHideDialogs) ((IEdmVault11)poCmd.mpoVault).MsgBox(wnd.HandlePointerId, "COM-Exception occurred in PWBom:\r\n" + ex.ErrorCode.ToString("X8") + ex.Message, EdmMBoxType.EdmMbt_OK, Info.Title);
            }
            catch (Exception ex)
            {
                if (!configuration.obj.bHideDialogs) ((IEdmVault11)poCmd.mpoVault).MsgBox(wnd.HandlePointerId, "Exception occurred while execute PWBom:\r\n" + ex.Message + ex.StackTrace, EdmMBoxType.EdmMbt_OK, Info.Title);
            }
            return base.OnTaskRunEventHandler(ref poCmd, ref ppoData);
        }

        /// <summary>
        /// Task setup button event
        /// </summary>
        protected override bool OnTaskSetupButtonEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            var wnd = new CylaNor.SDK.Windows.Forms.WindowHandleWrapper(poCmd.mlParentWnd);
            try
            {
                // mbsComment carries the pressed page button as its integer value in text, so OK
                // is found by comparing it with the EdmPbut_OK number; any other button leaves the
                // stored task values untouched.
                if (poCmd.mbsComment == ((int)EdmPageButton.EdmPbut_OK).ToString() && selectConfigExportItemPage != null )
                {
                    selectConfigExportItemPage.StoreData();
                }

                // Cleared after every button, OK or not, so the next setup run builds a new page
                // instead of reusing this one.
                selectConfigExportItemPage = null;
            }
            catch (COMException ex)
            {
                if (!configuration.obj.bHideDialogs) ((IEdmVault11)poCmd.mpoVault).MsgBox(wnd.HandlePointerId, "COM-Exception occurred in PWBom:\r\n" + ex.ErrorCode.ToString("X8") + ex.Message, EdmMBoxType.EdmMbt_OK, Info.Title);
            }
            catch (Exception ex)
            {
                if (!configuration.obj.bHideDialogs) ((IEdmVault11)poCmd.mpoVault).MsgBox(wnd.HandlePointerId, "Exception occurred while setup of PWBom:\r\n" + ex.Message, EdmMBoxType.EdmMbt_OK, Info.Title);
            }
            return base.OnTaskSetupButtonEventHandler(ref poCmd, ref ppoData);
        }

        #endregion

        /// <summary>
        /// Overrides the OnMenuEvent method.
        /// </summary>
        protected override bool OnMenuEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            var wnd = new CylaNor.SDK.Windows.Forms.WindowHandleWrapper(poCmd.mlParentWnd);
            try
            {
                // GetMenuName maps the command ID back to a menu key; an ID that matches none of
                // the cases does nothing.
                var menuKey = GetMenuName(poCmd.mlCmdID);
                switch (menuKey)
                {
                    case _menuBomExport:
                        {
                            // A menu export passes no filter list, so every configured export item
                            // stays eligible.
                            PWBom_CallRun(ref poCmd, ref ppoData);
                        }
                        break;
                    case _menuOptions:
                        {
                            // Only the dialog matters here; the item names it returns are
                            // discarded.
                            ShowPWBomOptions(out _);
                        }
                        break;
                    case _menuLicense:
                        {
                            ShowLicenseForm(ref poCmd, ref ppoData);
                        }
                        break;
                    case _menuPWBomLicense:
                        {
                            ShowPWBomLicenseForm(ref poCmd, ref ppoData);
                        }
                        break;
                    case _menuSettings:
                        {
                            ShowSettings(ref poCmd, ref ppoData);
                        }
                        break;
                    case _menuPermissions:
                        {
                            ShowPermissions(ref poCmd, ref ppoData);
                        }
                        break;
                    case _menuVariableMapping:
                        {
                            ShowVariableMapping(ref poCmd, ref ppoData);
                        }
                        break;
                }

                // The menu handler returns true on every path, including after a reported
                // exception.
                return true;
            }
            catch (Exception ex)
            {
                if (!configuration.obj.bHideDialogs) ((IEdmVault11)poCmd.mpoVault).MsgBox(wnd.HandlePointerId, "Exception occurred:\r\n" + ex.Message, EdmMBoxType.EdmMbt_OK, Info.Title);
                return true;
            }
        }

        /// <summary>
        /// FileStateChange Post Event
        /// </summary>
        protected override bool OnFileStateChangePostEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            var wnd = new CylaNor.SDK.Windows.Forms.WindowHandleWrapper(poCmd.mlParentWnd);
            try
            {
                // The export result goes back to the vault; an exception is reported and true is
                // returned instead.
                return PWBom_CallRun(ref poCmd, ref ppoData);
            }
            catch (Exception ex)
            {
                if (!configuration.obj.bHideDialogs) ((IEdmVault11)poCmd.mpoVault).MsgBox(wnd.HandlePointerId, "Exception occurred:\r\n" + ex.Message, EdmMBoxType.EdmMbt_OK, Info.Title);
                return true;
            }
        }

        /// <summary>
        /// File Card Buttons
        /// </summary>
        protected override bool OnCardButtonEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            var wnd = new CylaNor.SDK.Windows.Forms.WindowHandleWrapper(poCmd.mlParentWnd);
            try
            {
                // Only card buttons whose comment begins with the prefix, compared without case,
                // start an export; any other button falls through and returns true.
                if (poCmd.mbsComment.ToLower().StartsWith(cardButtonMenuNamePrefix.ToLower()))
                {
                    List<string> exportItemNames = null;
                    // A comma turns the comment into a filter list: the whole comment is
                    // lowercased, every occurrence of the prefix is removed and the rest is split
                    // on commas, so the prefix followed by "Parts,Assy" gives "parts" and "assy".
                    // Without a comma the list stays null and every export item stays eligible, so
                    // a single name after the prefix filters nothing.
                    if (poCmd.mbsComment.ToLower().Contains(","))
                    {
                        exportItemNames = new List<string>();
                        var itemList = poCmd.mbsComment.ToLower();
                        itemList = itemList.Replace(cardButtonMenuNamePrefix.ToLower(), "");
                        var parts = itemList.Split(',');
                        foreach (var part in parts)
                        {
                            exportItemNames.Add(part);
                        }
                    }
                    PWBom_CallRun(ref poCmd, ref ppoData, exportItemNames);
                }
                return true;
            }
            catch (Exception ex)
            {
                if (!configuration.obj.bHideDialogs) ((IEdmVault11)poCmd.mpoVault).MsgBox(wnd.HandlePointerId, "Exception occurred:\r\n" + ex.Message, EdmMBoxType.EdmMbt_OK, Info.Title);
                return true;
            }
        }

        #endregion ----------------------------------------------------------------------- End

        private static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, System.ResolveEventArgs args)
        {
            // The CLR raises AssemblyResolve only after its normal probing fails; whatever
            // EmbeddedAssembly.Get returns for the requested full name becomes the result of that
            // load.
            return EmbeddedAssembly.Get(args.Name);
        }

        /// <summary>
        /// Resolved the embedded assemblies
        /// </summary>
        private void LoadAssembly()
        {
            // The five interop assemblies are read from this assembly's manifest resources before
            // the resolve handler is attached, so the handler can serve them from the first failed
            // load on.
            EmbeddedAssembly.Load(FindResource("EPDM.Interop.EdmServer"), "EPDM.Interop.EdmServer");
            EmbeddedAssembly.Load(FindResource("EdmInterface"), "EdmInterface");
            EmbeddedAssembly.Load(FindResource("EPDM.Interop.EdmBaseLib"), "EPDM.Interop.EdmBaseLib");
            EmbeddedAssembly.Load(FindResource("EPDM.Interop.EdmCompLib"), "EPDM.Interop.EdmCompLib");
            EmbeddedAssembly.Load(FindResource("EPDM.Interop.EdmExtLib"), "EPDM.Interop.EdmExtLib");
            // Tell the CLR to use the embedded load on fail
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
        }

        /// <summary>
        /// Search the Assembly for the resource
        /// </summary>
        /// <param name="name">resource name</param>
        /// <returns>resource path</returns>
        public String FindResource(String name)
        {
            var resourcePath = name;
            // A name that already starts with the namespace is used as the full resource name. Any
            // other name must match the end of exactly one manifest resource; Single throws if
            // none or several match, as "Lib" would against both "A.EdmLib" and "A.ExtLib".
            if (!name.StartsWith(nameSpace))
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                resourcePath = assembly.GetManifestResourceNames()
                    .Single(str => str.EndsWith(name));
            }

            return resourcePath;
        }

        #region core functions

        /// <summary>
        /// calls PWBom options dialog
        /// </summary>
        public void ShowPWBomOptions(out string[] configItems)
        {
            // Builds a new PWBom instance for each call, created with null and false as everywhere
            // else in this class.
            icPWBom i = new icPWBom(null, false);
            configItems = new string[0];
            if (i == null)
            {
                return;
            }
            // ReadConfig runs after the settings dialog closes, so the returned names come from
            // the configuration as read at that point.
            i.PWBom.ShowSettings();
            string errormsg;
            i.PWBom.ReadConfig(out errormsg, "");
            configItems = i.PWBom.config.Select(x => x.Name).ToArray();

            string msg = string.Empty;
            if (IsLicensed == true)
            {
                bool rt = i.PWBom.PowerWorksLib.UseFlexNet(ref msg);
                if (rt == true)
                {
                    i.PWBom.PowerWorksLib.ReturnFloatingLicense();
                }
            }
        }

        private void ShowPermissions(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            // Reloads the stored add-in configuration first, so the form starts from the saved
            // values rather than from the copy a previous command left in the shared field.
            AddInConfiguration.Load(ref configuration, (IEdmVault11)poCmd.mpoVault, Info.DictionaryName, "");

            // The form receives configuration.obj by reference; OK writes the whole configuration
            // back with Save.
            FormPermissions form = new FormPermissions(ref poCmd, ref ppoData, ref configuration.obj);
            if (form.ShowDialog() == DialogResult.OK)
            {
                AddInConfiguration.Save(ref configuration, (IEdmVault11)poCmd.mpoVault, Info.DictionaryName, "");
            }
            else
            {
                // On any result other than OK nothing is saved: the reference is cleared and
                // loaded again, so changes the form made in memory to the old object do not stay
                // in effect.
                configuration = null;
                AddInConfiguration.Load(ref configuration, (IEdmVault11)poCmd.mpoVault, Info.DictionaryName, "");
            }
        }

        private void ShowVariableMapping(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            // Same load, edit, then save-or-reload sequence as ShowPermissions, here for the
            // variable mappings that PWBom_Export writes onto exported files.
            AddInConfiguration.Load(ref configuration, (IEdmVault11)poCmd.mpoVault, Info.DictionaryName, "");

            FormVariableMapping form = new FormVariableMapping(ref poCmd, ref ppoData, ref configuration.obj);
            if (form.ShowDialog() == DialogResult.OK)
            {
                AddInConfiguration.Save(ref configuration, (IEdmVault11)poCmd.mpoVault, Info.DictionaryName, "");
            }
            else
            {
                configuration = null;
                AddInConfiguration.Load(ref configuration, (IEdmVault11)poCmd.mpoVault, Info.DictionaryName, "");
            }
        }

        private void ShowSettings(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            // Same load, edit, then save-or-reload sequence as ShowPermissions, here for the
            // settings form.
            AddInConfiguration.Load(ref configuration, (IEdmVault11)poCmd.mpoVault, Info.DictionaryName, "");

            FormSettings form = new FormSettings(ref poCmd, ref ppoData, ref configuration.obj);
            if (form.ShowDialog() == DialogResult.OK)
            {
                AddInConfiguration.Save(ref configuration, (IEdmVault11)poCmd.mpoVault, Info.DictionaryName, "");
            }
            else
            {
                configuration = null;
                AddInConfiguration.Load(ref configuration, (IEdmVault11)poCmd.mpoVault, Info.DictionaryName, "");
            }
        }

        private void ShowLicenseForm(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            IPowerWorksLibrary p = null;
            string errormsg = string.Empty;
            // InitPWBomLib also sets isLicensed, so opening this form updates the flag that later
            // exports and dialogs read.
            InitPWBomLib(ref p, out errormsg);
            if (p == null)
            {
                return;
            }

            string msg = string.Empty;
            p.ShowLicenseForm(ref msg);
            // The library's message is shown only when it is non-empty and dialogs are not hidden;
            // this call passes the raw parent window handle instead of the wrapper the event
            // handlers use.
            if (msg != string.Empty && !configuration.obj.bHideDialogs)
            {
                ((IEdmVault11)poCmd.mpoVault).MsgBox(poCmd.mlParentWnd, msg, EdmMBoxType.EdmMbt_OK, Info.Title);
            }
        }

        private void ShowPWBomLicenseForm(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            icPWBom i = new icPWBom(null, false);
            if (i == null)
            {
                return;
            }

            string msg = string.Empty;
            // Opens the licence form of the library owned by a new PWBom instance rather than the
            // one InitPWBomLib builds, and leaves isLicensed unchanged.
            i.PWBom.PowerWorksLib.ShowLicenseForm(ref msg);
            if (msg != string.Empty && !configuration.obj.bHideDialogs)
            {
                ((IEdmVault11)poCmd.mpoVault).MsgBox(poCmd.mlParentWnd, msg, EdmMBoxType.EdmMbt_OK, Info.Title);
            }

            string flexNetMsg = string.Empty;
            if (IsLicensed == true)
            {
                bool rt = i.PWBom.PowerWorksLib.UseFlexNet(ref flexNetMsg);
                if (rt == true)
                {
                    i.PWBom.PowerWorksLib.ReturnFloatingLicense();
                }
            }
        }

        /// <summary>
        /// Prefix by which FindResource recognises names that are already full resource names.
        /// </summary>
        private readonly string nameSpace = "SelbeTia";

        #endregion

        #region reference tree

        /// <summary>
        /// Walks a file's reference tree depth-first and records each path once, with its depth as
        /// a string. With Reference null, FilePath is recorded at Level, its tree root is fetched
        /// and the walk goes on one level deeper; otherwise each child is recorded at Level and its
        /// own children at Level + 1. A drawing D that references part P, which references nothing,
        /// gives D "0" and P "1". A repeated path keeps its first level, and any exception ends the
        /// walk silently, keeping what was gathered.
        /// </summary>
        public void GetReferencedFiles(IEdmVault11 edmVault, IEdmReference10 Reference, string FilePath, int Level,string ProjectName, ref Dictionary<string, string> RefFilesDictionary)
        {
            try
            {
                bool GetRefFileTree = false;
                if (Reference == null)
                {
                    GetRefFileTree = true;
                    if (!RefFilesDictionary.ContainsKey(FilePath)) RefFilesDictionary.Add(FilePath, Level.ToString());
                    IEdmFolder5 edmFolder;

                    IEdmFile5 edmFile = edmVault.GetFileFromPath(FilePath, out edmFolder);

                    Reference = (IEdmReference10)edmFile.GetReferenceTree(edmFolder.ID, 0);
                    GetReferencedFiles(edmVault, Reference, "", Level + 1,ProjectName, ref RefFilesDictionary);
                }
                else
                {
                    string projectName = ProjectName;
                    // GetRefFileTree is a new local in every call, so it is false when this branch
                    // passes it. projectName is passed by ref, so the call works on a copy and
                    // ProjectName is passed unchanged to the recursion.
                    IEdmPos5 pos = Reference.GetFirstChildPosition3(ref projectName, GetRefFileTree, true, 1, "", 0);

                    IEdmReference10 ChildRef = null;
                    // GetNextChild advances the position; the loop ends once the position is null.
                    while (!(pos.IsNull))
                    {
                        ChildRef = (IEdmReference10)Reference.GetNextChild(pos);
                        if (!RefFilesDictionary.ContainsKey(ChildRef.FoundPath)) RefFilesDictionary.Add(ChildRef.FoundPath,Level.ToString());

                        GetReferencedFiles(edmVault, ChildRef, "", Level + 1,ProjectName, ref RefFilesDictionary);
                    }
                }
            }
            catch (COMException)
            {
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region export

        /// <summary>
        /// Common export entry for menu, card button, state change and task commands. It returns
        /// false without exporting when no user is logged in, when the user is not permitted, or
        /// when either licence check fails; otherwise it returns PWBom_Export's result. A null
        /// filterConfigExportNames means no filtering by export item name.
        /// </summary>
        private bool PWBom_CallRun(ref EdmCmd poCmd, ref EdmCmdData[] ppoData, List<string> filterConfigExportNames = null)
        {
            List<string> loggedData = new List<string>();
            var edmVault = (IEdmVault11)poCmd.mpoVault;

            // Loaded on every export, so permission lists, dialog suppression and variable
            // mappings come from the stored state at run time.
            AddInConfiguration.Load(ref configuration, edmVault, Info.DictionaryName, "");

            //Build list of users in group
            Dictionary<string, List<string>> TeamMembers = new Dictionary<string, List<string>>();
            // Builds group name to member names for every user group in the vault; when a group
            // name appears twice, only the first list of members is kept.
            IEdmUserMgr5 UserMgr = (IEdmUserMgr5)edmVault;
            IEdmPos5 pos = UserMgr.GetFirstUserGroupPosition();
            while (!pos.IsNull)
            {
                IEdmUserGroup5 objCurrentUserGrp = (IEdmUserGroup5)UserMgr.GetNextUserGroup(pos);

                if (!TeamMembers.ContainsKey(objCurrentUserGrp.Name))
                {

                    if (!TeamMembers.ContainsKey(objCurrentUserGrp.Name)) TeamMembers.Add(objCurrentUserGrp.Name, new List<string>());
                    var user_pos_list=objCurrentUserGrp.GetFirstUserPosition();
                    while(!user_pos_list.IsNull)
                    {
                        IEdmUser5 objCurrentUser= objCurrentUserGrp.GetNextUser(user_pos_list);
                        TeamMembers[objCurrentUserGrp.Name].Add(objCurrentUser.Name);
                    }
                }
            }

            // Without a logged-in user no permission check is possible, so nothing is exported and
            // false is returned without a message.
            var loggedinUser = edmVault.GetLoggedInUser();
            if (loggedinUser == null)
            {
                return false;
            }
            // Groups that contain the user, matched on user name without case, so "user1" is found
            // in a group that lists "User1".
            var loggedinGroups = TeamMembers.Where(x => x.Value.Any(y => y.ToLower().Equals(loggedinUser.Name.ToLower()))).Select(s=>s.Key).ToList();

            // The user is permitted when listed in allowedUsers, compared without case, or when
            // any of the user's groups is in allowedGroups, where names must match exactly
            // including case. With both lists empty nobody can export.
            if (!configuration.obj.allowedUsers.Where(x => x.ToLower().Equals(loggedinUser.Name.ToLower())).Any()
                && !configuration.obj.allowedGroups.Where(x => loggedinGroups.Contains(x)).Any()
                ) 
            {
                //user is not permitted to execute the add-in
                if (poCmd.meCmdType == EdmCmdType.EdmCmd_Menu && !configuration.obj.bHideDialogs)
                {
                    // The refusal is shown only for menu commands with dialogs enabled; other
                    // triggers fail silently with false.
                    edmVault.MsgBox(0, "You '" + loggedinUser.Name + "' are not permitted to execute this add-in.", EdmMBoxType.EdmMbt_OK, "User not permitted | " + Info.Title + " | Powered by vendor-one.example & vendor-two.example");
                }
                return false;
            }


            #region init pwbomlib
            IPowerWorksLibrary p = null;
            string errormsg = string.Empty;
            // Also sets isLicensed from the silent check that the test below reads; a setup
            // message is kept in loggedData instead of stopping the export.
            InitPWBomLib(ref p, out errormsg);
            if (errormsg != string.Empty) loggedData.Add(errormsg);
            #endregion 

            #region check if pwbomdll is loaded and licensed

            string flexNetMsg = string.Empty;
            // When the add-in is unlicensed, short-circuiting skips UseFlexNet; otherwise a false
            // UseFlexNet result also aborts. The licence form is offered only in the unlicensed
            // case.
            if (IsLicensed == false || p.UseFlexNet(ref flexNetMsg) == false)
            {
                if (!configuration.obj.bHideDialogs)
                {
                    string msg = string.Empty;
                    if (!IsLicensed)
                    {
                        p.ShowLicenseForm(ref msg);
                    }
                    
                    if(!configuration.obj.bHideDialogs)edmVault.MsgBox(0, "PWBom could not be executed. " + (!IsLicensed ? "No License Activiated!": "") + Environment.NewLine + Environment.NewLine + (msg != string.Empty ? msg : ""), EdmMBoxType.EdmMbt_OK, "License Request " + Info.Title + " | Powered by vendor-one.example & vendor-two.example");
                }

                return false;
            }
            #endregion

            #region create pwbom lib instance
            // This icPWBom instance holds the PWBom configuration that PWBom_Export works on and
            // changes during the run.
            var o = new icPWBom(null, false);

            o.PWBom.WriteLog("Examine: \t\tFilters check", false, true);
            // A second licence check, on the PWBom instance itself; failing it shows the licence
            // form and its message unless dialogs are hidden.
            if (!o.PWBom.IsLicensed)
            {

                if (!configuration.obj.bHideDialogs)
                {
                    string msg = string.Empty;
                    o.PWBom.PowerWorksLib.ShowLicenseForm(ref msg);

                    if (!configuration.obj.bHideDialogs)edmVault.MsgBox(0, msg, EdmMBoxType.EdmMbt_OK, "License Request " + Info.Title + " | Powered by vendor-one.example & vendor-two.example");
                }
                return false;
            }
            #endregion

            // The library p and flexNetMsg are passed on so PWBom_Export can return the floating
            // licence in its finally block.
            return PWBom_Export(ref poCmd, ref ppoData, filterConfigExportNames, edmVault, o, p, loggedData, flexNetMsg);
        }

        /// <summary>
        /// The export itself, run by PWBom_CallRun once its licence checks have passed.
        /// </summary>
        private bool PWBom_Export(ref EdmCmd poCmd, ref EdmCmdData[] ppoData, List<string> filterConfigExportNames, IEdmVault11 edmVault, icPWBom o, IPowerWorksLibrary p, List<string> loggedData, string flexNetMsg)
        {
            short step;
            string errormsg;
            // step records how far the export got; an exception logs it together with the message,
            // for example "Failed on index 15:..." for a failure while derived BOMs are read.
            step = 2;
            //load config in pwbom lib instance
            try
            {
                // A null or empty configuration opens the settings dialog once, and the
                // configuration is then read again. Only a still-null result stops the export; an
                // empty list after reading is not treated as an error.
                if (o.PWBom.config == null)
                {
                    if (!configuration.obj.bHideDialogs)
                    {
                        edmVault.MsgBox(0, "There is no configuration yet, please execute settings for configuration first! Now launching settings for you...", EdmMBoxType.EdmMbt_OK, Info.Title);
                    }
                    o.PWBom.ShowSettings();
                }
                else
                {
                    if (o.PWBom.config?.Count() == 0)
                    {
                        if (!configuration.obj.bHideDialogs)
                        {
                            edmVault.MsgBox(0, "There is no export-configuration, please execute settings for defining an export configuration first! Now launching settings for you...", EdmMBoxType.EdmMbt_OK, Info.Title);
                        }
                        o.PWBom.ShowSettings();
                    }
                }

                errormsg = string.Empty;
                o.PWBom.ReadConfig(out errormsg, "");
                if (o.PWBom.config == null)
                {
                    //no config yet, abort!
                    if (!configuration.obj.bHideDialogs) edmVault.MsgBox(0, "PWBom configuration is invalid", EdmMBoxType.EdmMbt_OK, Info.Title);
                    return false;
                }

                int missingExportCount = 0;

                #region data path of the serialized result

                string serializedDataPath = string.Empty;              
                o.PWBom.PowerWorksLib.GetDataPath("serialized", out serializedDataPath);
                #endregion

                #region get selected files

                // First pass: each entry's file and folder are resolved as in the second pass. An
                // entry is kept only when both resolve and the file name does not end in .pwbom;
                // entries that fail to resolve are logged as not found.
                List<EdmCmdData> objectsList = ppoData.ToList();
                EdmCmd cmd = poCmd;

                System.Windows.Forms.Application.EnableVisualStyles();
                List<EdmCmdData> filteredObjectsList = new List<EdmCmdData>();

                step = 3;

                foreach (EdmCmdData objSelectedFile in objectsList)
                {
                    IEdmFile7 EdmFile = null;
                    IEdmFolder5 EdmFolder = null;
                    string FileToAdd = string.Empty;


                    // Where the IDs and the path sit depends on the command type. Menus take the
                    // folder from mlObjectID3 and build the path from folder and file name;
                    // pre-state commands take the path from mbsStrData2; post-state, task-run and
                    // card-button commands take it from mbsStrData1, with the folder in
                    // mlObjectID2. Any other type is logged and leaves file and folder null.
                    switch (cmd.meCmdType)
                    {
                        case EdmCmdType.EdmCmd_Menu:
                            {
                                if (objSelectedFile.mlObjectID1 != 0) EdmFile = edmVault.GetFileObject(objSelectedFile.mlObjectID1);
                                if (objSelectedFile.mlObjectID3 != 0) EdmFolder = IEdmVault11_Ext.GetFolderObject(edmVault, objSelectedFile.mlObjectID3);
                                if (EdmFile != null && EdmFolder!=null)
                                {
                                    FileToAdd = System.IO.Path.Combine(EdmFolder.LocalPath, EdmFile.Name);
                                }
                                else
                                {
                                    // With a folder but no file object, the menu path uses the
                                    // name text in mbsStrData1 instead.
                                    if (EdmFolder != null)
                                    {
                                        FileToAdd = System.IO.Path.Combine(EdmFolder.LocalPath, objSelectedFile.mbsStrData1);
                                    }
                                    else
                                    {
                                        FileToAdd = string.Empty;
                                    }
                                }
                                
                            }
                            break;
                        case EdmCmdType.EdmCmd_PreState:
                            {
                                if (objSelectedFile.mlObjectID1 != 0) EdmFile = IEdmVault11_Ext.GetFileObject(edmVault, objSelectedFile.mlObjectID1);
                                if (objSelectedFile.mlObjectID2 != 0) EdmFolder = IEdmVault11_Ext.GetFolderObject(edmVault, objSelectedFile.mlObjectID2);

                                FileToAdd = objSelectedFile.mbsStrData2;
                            }
                            break;
                        case EdmCmdType.EdmCmd_PostState:
                        case EdmCmdType.EdmCmd_TaskRun:
                            {
                                if (objSelectedFile.mlObjectID1 != 0) EdmFile = IEdmVault11_Ext.GetFileObject(edmVault, objSelectedFile.mlObjectID1);
                                if (objSelectedFile.mlObjectID2 != 0) EdmFolder = IEdmVault11_Ext.GetFolderObject(edmVault, objSelectedFile.mlObjectID2);

                                FileToAdd = objSelectedFile.mbsStrData1;
                            }
                            break;
                        case EdmCmdType.EdmCmd_CardButton:
                            {
                                if (objSelectedFile.mlObjectID1 != 0) EdmFile = IEdmVault11_Ext.GetFileObject(edmVault, objSelectedFile.mlObjectID1);
                                if (objSelectedFile.mlObjectID2 != 0) EdmFolder = IEdmVault11_Ext.GetFolderObject(edmVault, objSelectedFile.mlObjectID2);

                                FileToAdd = objSelectedFile.mbsStrData1;
                            }
                            break;
                        default:
                            loggedData.Add("unknow cmdType:" + cmd.meCmdType.ToString());
                            break;

                    }


                    step = 4;
                    // Entries missing either object are logged here and left out of the second
                    // pass.
                    if (EdmFile == null || EdmFolder == null)
                    {
                        loggedData.Add("File not found: '" + FileToAdd + "' | File_name:" + objSelectedFile.mbsStrData1 + " fileName_object: '" + (EdmFile == null ? "null" : EdmFile.ToString()) + "'  Folder_name: '" + (EdmFolder == null ? "null" : EdmFolder.ToString()));
                    }
                    else
                    {
                        step = 5;

                        if (!EdmFile.Name.ToLower().EndsWith(".pwbom"))
                        {
                            filteredObjectsList.Add(objSelectedFile);
                        }                        
                    }

                }
                #endregion

                #region file export calculation and reference updates

                step = 6;
                // Second pass, one export per kept entry. The switch is repeated because only the
                // command data entries were kept, not the resolved objects.
                foreach (EdmCmdData objSelectedFile in filteredObjectsList)
                {
                    IEdmFile7 EdmFile = null;
                    IEdmFolder5 EdmFolder = null;
                    string FileToExport = string.Empty;

                    
                    switch (cmd.meCmdType)
                    {
                        case EdmCmdType.EdmCmd_Menu:
                            {
                                if (objSelectedFile.mlObjectID1 != 0) EdmFile = edmVault.GetFileObject(objSelectedFile.mlObjectID1);
                                if (objSelectedFile.mlObjectID3 != 0) EdmFolder = IEdmVault11_Ext.GetFolderObject(edmVault, objSelectedFile.mlObjectID3);
                                if (EdmFile != null && EdmFolder != null)
                                {
                                    FileToExport = System.IO.Path.Combine(EdmFolder.LocalPath, EdmFile.Name);
                                }
                                else
                                {
                                    if (EdmFolder != null)
                                    {
                                        FileToExport = System.IO.Path.Combine(EdmFolder.LocalPath, objSelectedFile.mbsStrData1);
                                    }
                                    else
                                    {
                                        FileToExport = string.Empty;
                                    }
                                }

                            }
                            break;
                        case EdmCmdType.EdmCmd_PreState:
                            {
                                if (objSelectedFile.mlObjectID1 != 0) EdmFile = IEdmVault11_Ext.GetFileObject(edmVault, objSelectedFile.mlObjectID1);
                                if (objSelectedFile.mlObjectID2 != 0) EdmFolder = IEdmVault11_Ext.GetFolderObject(edmVault, objSelectedFile.mlObjectID2);

                                FileToExport = objSelectedFile.mbsStrData2;
                            }
                            break;
                        case EdmCmdType.EdmCmd_PostState:
                        case EdmCmdType.EdmCmd_TaskRun:
                            {
                                if (objSelectedFile.mlObjectID1 != 0) EdmFile = IEdmVault11_Ext.GetFileObject(edmVault, objSelectedFile.mlObjectID1);
                                if (objSelectedFile.mlObjectID2 != 0) EdmFolder = IEdmVault11_Ext.GetFolderObject(edmVault, objSelectedFile.mlObjectID2);

                                FileToExport = objSelectedFile.mbsStrData1;
                            }
                            break;
                        case EdmCmdType.EdmCmd_CardButton:
                            {
                                if (objSelectedFile.mlObjectID1 != 0) EdmFile = IEdmVault11_Ext.GetFileObject(edmVault, objSelectedFile.mlObjectID1);
                                if (objSelectedFile.mlObjectID2 != 0) EdmFolder = IEdmVault11_Ext.GetFolderObject(edmVault, objSelectedFile.mlObjectID2);

                                FileToExport = objSelectedFile.mbsStrData1;
                            }
                            break;
                        default:
                            loggedData.Add("unknow cmdType:" + cmd.meCmdType.ToString());
                            break;

                    }
                    step = 7;
                    if (EdmFile == null || EdmFolder == null)
                    {
                        loggedData.Add("File not found: '" + FileToExport + "' | File_name:" + objSelectedFile.mbsStrData1 + " fileName_object: '" + (EdmFile == null ? "null" : EdmFile.ToString()) + "'  Folder_name: '" + (EdmFolder == null ? "null" : EdmFolder.ToString()));
                        continue;
                    }

                    step = 8;
                    if (EdmFile.Name.ToLower().EndsWith(".pwbom"))
                    {
                        continue;
                    }

                    // For state changes, mlObjectID3 is compared with the entries of each export
                    // item's comma-separated PdmTransitions list. Transition 15 matches "12,15"
                    // but not "12,150", because whole entries are compared. When no item matches,
                    // the file is skipped with a log entry.
                    if (cmd.meCmdType == EdmCmdType.EdmCmd_PostState)
                    {
                        bool transitionFound = false;
                        foreach (var configItem in o.PWBom.config)
                        {
                            if (configItem.PdmTransitions.Split(',').Contains(objSelectedFile.mlObjectID3.ToString()))
                            {
                                foreach (var transition in configItem.PdmTransitions.Split(','))
                                {
                                    if (transition == objSelectedFile.mlObjectID3.ToString())
                                    {
                                        transitionFound = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // An export item that does not list this transition is switched
                                // off for this run, so only items bound to it export from a state
                                // change.
                                configItem.Export = false;
                            }
                        }

                        if (!transitionFound)
                        {
                            o.PWBom.WriteLog("Transition " + objSelectedFile.mlObjectID3.ToString() + " is not configured for export, file skipped.", true, true);
                            continue;
                        }
                    }

                    step = 9;
                    // BomTables are emptied for every file because the same PWBom configuration
                    // objects serve every entry. Export flags cleared and items removed further
                    // down are not restored, so they also hold for the following files of this
                    // call.
                    foreach (var configItem in o.PWBom.config)
                    {
                        configItem.BomTables.Clear();
                    }

                    #region execute bom

                    // tData holds the file-level data that every BOM table of this file starts
                    // from; each table later gets its data from CTableData.Copy of it.
                    var tData = new CPWBom.CTableData();
                    step = 10;
                    tData.ModelPath = FileToExport;
                    Dictionary<string, string> referenceFiles = new Dictionary<string, string>();
                    // Reference tree of the file with depth levels, used below to find a drawing's
                    // model.
                    GetReferencedFiles(edmVault, null, tData.ModelPath, 0, "", ref referenceFiles);

                    IEdmEnumeratorVariable8 varEnum = (IEdmEnumeratorVariable8)EdmFile.GetEnumeratorVariable();
                    int localVersion = 0;
                    // Variables are read for the local version number of the file in this folder,
                    // which need not be the newest version in the vault.
                    localVersion = EdmFile.GetLocalVersionNo(EdmFile.GetLocalPath(EdmFolder.ID));

                    object[] vars;
                    string[] configs;
                    EdmGetVarData ed = new EdmGetVarData();
                    varEnum.GetVersionVars(localVersion, EdmFolder.ID, out vars, out configs, ref ed);

                    step = 11;
                    // File-level properties take each variable's value for the "@" configuration;
                    // a null value becomes an empty string and a repeated variable name keeps its
                    // first value.
                    foreach (IEdmVariableValue6 vv in vars)
                    {
                        if (!tData.CustomProperties.Properties.ContainsKey(vv.VariableName))
                        {
                            tData.CustomProperties.Properties.Add(vv.VariableName, vv.GetValue("@")?.ToString() ?? string.Empty);
                        }
                        
                    }

                    // The weight comes from "Model Weight", else from "Weight :", else it is
                    // "0.0kg". Spaces are removed, so "1.25 kg" becomes "1.25kg", and an empty
                    // value counts as missing, so the next source is tried.
                    if (tData.CustomProperties.Properties.ContainsKey("Model Weight") && tData.CustomProperties.Properties["Model Weight"].ToString() != string.Empty)
                    {
                        tData.sModelWeight = tData.CustomProperties.Properties["Model Weight"].ToString().Replace(" ", "");
                    }
                    else
                    {
                        if (tData.CustomProperties.Properties.ContainsKey("Weight :") && tData.CustomProperties.Properties["Weight :"].ToString() != string.Empty)
                        {
                            tData.sModelWeight = tData.CustomProperties.Properties["Weight :"].ToString().Replace(" ", "");
                        }
                        else
                        {
                            tData.sModelWeight = "0.0kg";
                        }
                    }
                    step = 12;
                    EdmStrLst5 EdmStrLstConfigurations = null;
                    IEdmPos5 pConfigPos = null;
                    string ConfigName = string.Empty;
                    // For parts and assemblies each configuration gets its own property set, with
                    // every variable read for that configuration name and null values kept as
                    // null; for drawings (.slddrw) the configuration list is taken as the sheet
                    // names instead.
                    if (!EdmFile.Name.ToLower().EndsWith(".slddrw"))
                    {

                        EdmStrLstConfigurations = (EdmStrLst5)EdmFile.GetConfigurations("");
                        pConfigPos = EdmStrLstConfigurations.GetHeadPosition();

                        while (!pConfigPos.IsNull)
                        {
                            ConfigName = EdmStrLstConfigurations.GetNext(pConfigPos);

                            if (!tData.ConfigProperties.ContainsKey(ConfigName))
                            {
                                tData.ConfigProperties.Add(ConfigName, new CPWBom.CTableData.cProperties());
                            }
                            
                            foreach (IEdmVariableValue6 vv in vars)
                            {
                                if (!tData.ConfigProperties[ConfigName].Properties.ContainsKey(vv.VariableName))
                                {
                                    tData.ConfigProperties[ConfigName].Properties.Add(vv.VariableName, vv.GetValue(ConfigName)?.ToString());
                                }
                            }
                        }
                    }
                    else
                    {
                        EdmStrLstConfigurations = (EdmStrLst5)EdmFile.GetConfigurations("");
                        pConfigPos = EdmStrLstConfigurations.GetHeadPosition();

                        while (!pConfigPos.IsNull)
                        {
                            ConfigName = EdmStrLstConfigurations.GetNext(pConfigPos);
                            tData.Sheets.Add(ConfigName);
                        }
                    }
                    // Only drawings get a sheet format, from "SheetFormat Size", else from
                    // "SheetFormat". When the key exists but holds null, SheetFormat keeps its
                    // previous value.
                    if (EdmFile.Name.ToLower().EndsWith(".slddrw"))
                    {
                        if (tData.CustomProperties.Properties.ContainsKey("SheetFormat Size"))
                        {
                            if (tData.CustomProperties.Properties["SheetFormat Size"] != null)
                            {
                                tData.SheetFormat = tData.CustomProperties.Properties["SheetFormat Size"].ToString();
                            }

                        }
                        else if (tData.CustomProperties.Properties.ContainsKey("SheetFormat"))
                        {
                            if (tData.CustomProperties.Properties["SheetFormat"] != null)
                            {
                                tData.SheetFormat = tData.CustomProperties.Properties["SheetFormat"].ToString();
                            }
                        }
                        else
                        {
                            tData.SheetFormat = "";
                        }

                    }
                    else
                    {
                        tData.SheetFormat = "";
                    }

                    step = 13;
                    if (EdmFile.Name.ToLower().EndsWith(".slddrw"))
                    {
                        IEdmFolder5 RefSubFolder = null;
                        // The recursion records the drawing itself at level "0" and its references at
                        // level "1": the first of those is the drawing's model, and a drawing without
                        // references stands for itself.
                        if (referenceFiles.Where(x => x.Value == "0").Any())
                        {
                            tData.RefModelPath = referenceFiles.First(x => x.Value == "0").Key;
                        }
                        if (referenceFiles.Any(x => x.Value == "1")) tData.RefModelPath = referenceFiles.First(x => x.Value == "1").Key;
                        // Resolves the drawing's model in the vault; when that fails, only a log
                        // entry is written and the drawing is exported without configuration data
                        // of the reference model.
                        IEdmFile5 RefEdmFile = edmVault.GetFileFromPath(tData.RefModelPath, out RefSubFolder);

                        if (RefEdmFile == null || RefSubFolder == null || tData.RefModelPath == string.Empty)
                        {
                            o.PWBom.WriteLog("FilePath for Reference File not found: " + tData.RefModelPath, true, true);
                        }
                        else
                        {
                            // One property set per configuration of the referenced model. The
                            // model's variables are fetched again on every pass through this loop,
                            // and the values stored are those for the configuration being visited.
                            EdmStrLstConfigurations = (EdmStrLst5)RefEdmFile.GetConfigurations("");

                            if (EdmStrLstConfigurations != null)
                            {
                                pConfigPos = EdmStrLstConfigurations.GetHeadPosition();
                                while (!pConfigPos.IsNull)
                                {

                                    ConfigName = EdmStrLstConfigurations.GetNext(pConfigPos);

                                    if (!tData.RefDocConfigProperties.ContainsKey(ConfigName))
                                    {
                                        tData.RefDocConfigProperties.Add(ConfigName, new CPWBom.CTableData.cProperties());
                                    }
                                    localVersion = RefEdmFile.GetLocalVersionNo(RefEdmFile.GetLocalPath(RefSubFolder.ID));
                                    // The referenced file's variables, in its version and folder.
                                    ((IEdmEnumeratorVariable8)RefEdmFile.GetEnumeratorVariable()).GetVersionVars(localVersion, RefSubFolder.ID, out vars, out configs, ref ed);

                                    if (vars != null)
                                    {
                                        foreach (IEdmVariableValue6 vv in vars)
                                        {
                                            if (tData.RefDocConfigProperties != null && tData.RefDocConfigProperties[ConfigName] != null)
                                            {
                                                if (vv != null)
                                                {
                                                    if (!tData.RefDocConfigProperties[ConfigName].Properties.ContainsKey(vv.VariableName))
                                                    {
                                                        tData.RefDocConfigProperties[ConfigName].Properties.Add(vv.VariableName, vv.GetValue(ConfigName)?.ToString());
                                                    }
                                                }
                                                else
                                                {
                                                    o.PWBom.WriteLog("vv null", true, true);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        o.PWBom.WriteLog("Vars null", true, true);
                                    }
                                }
                            }
                            else
                            {
                                o.PWBom.WriteLog("GetConfigurations of RefEdmFile null", true, true);
                            }

                            // The first configuration found becomes the reference model's active
                            // configuration, and its weight is taken as for the file above. Unlike
                            // there, a present but empty "Model Weight" leaves sRefModelWeight
                            // unset instead of trying "Weight :".
                            if (tData.RefDocConfigProperties != null && tData.RefDocConfigProperties.Count > 0)
                            {
                                tData.RefModelActiveConfigName = tData.RefDocConfigProperties.First().Key;
                                if (tData.RefDocConfigProperties.ContainsKey(tData.RefModelActiveConfigName))
                                {
                                    if (tData.RefDocConfigProperties[tData.RefModelActiveConfigName].Properties.ContainsKey("Model Weight"))
                                    {
                                        if (tData.RefDocConfigProperties[tData.RefModelActiveConfigName].Properties["Model Weight"] != null && tData.RefDocConfigProperties[tData.RefModelActiveConfigName].Properties["Model Weight"].ToString() != string.Empty)
                                        {
                                            tData.sRefModelWeight = tData.RefDocConfigProperties[tData.RefModelActiveConfigName].Properties["Model Weight"].ToString().Replace(" ", "");
                                        }
                                    }
                                    else if (tData.RefDocConfigProperties[tData.RefModelActiveConfigName].Properties.ContainsKey("Weight :"))
                                    {
                                        if (tData.RefDocConfigProperties[tData.RefModelActiveConfigName].Properties["Weight :"] != null && tData.RefDocConfigProperties[tData.RefModelActiveConfigName].Properties["Weight :"].ToString() != string.Empty)
                                        {
                                            tData.sRefModelWeight = tData.RefDocConfigProperties[tData.RefModelActiveConfigName].Properties["Weight :"].ToString().Replace(" ", "");
                                        }
                                    }
                                    else
                                    {
                                        tData.sRefModelWeight = "0.0kg";
                                    }
                                }
                            }
                        }
                        step = 14;
                    }
                    else
                    {
                        // A file that is not a drawing is its own reference model, so path,
                        // weight, custom properties and summary infos are copied over, and keys
                        // already present are kept.
                        tData.RefModelPath = tData.ModelPath;
                        tData.sRefModelWeight = tData.sModelWeight;
                        foreach (KeyValuePair<string, string> prop in tData.CustomProperties.Properties)
                        {
                            if (!tData.RefDocCustomProperties.Properties.ContainsKey(prop.Key))
                            {
                                tData.RefDocCustomProperties.Properties.Add(prop.Key, prop.Value);
                            }
                        }

                        foreach (KeyValuePair<int, string> infos in tData.SummaryInfos)
                        {
                            if (!tData.RefDocSummaryInfos.ContainsKey(infos.Key))
                            {
                                tData.RefDocSummaryInfos.Add(infos.Key, infos.Value);
                            }
                        }

                    }
                    step = 15;
                    // Tables collected for this file, keyed by table name: derived BOMs first,
                    // then computed BOMs.
                    Dictionary<string, CPWBom.CTable> bomTables = new Dictionary<string, CPWBom.CTable>();

                    EdmBomInfo[] edmBomInfo = null;
                    EdmFile.GetDerivedBOMs(out edmBomInfo);

                    foreach (EdmBomInfo bomInfo in edmBomInfo)
                    {
                        try
                        {
                            // Only the highest ID among BOMs of the same name is read, so of two
                            // BOMs named "Cut list" with IDs 4 and 9 only 9 is processed. A
                            // failure in one BOM is logged and the others continue.
                            if (edmBomInfo.Where(x => x.mbsBomName == bomInfo.mbsBomName).Max(x => x.mlBomID) == bomInfo.mlBomID)
                            {
                                EdmBom EdmBom = (EdmBom)edmVault.GetObject(EdmObjectType.EdmObject_BOM, bomInfo.mlBomID);
                                EdmBomView EdmBomView = EdmBom.GetView(0);

                                CPWBom.CTable bomTable = new CPWBom.CTable(o.PWBom);

                                // Each table's data starts from CTableData.Copy of tData, and its
                                // component list is then refilled from this BOM.
                                bomTable.TableData = CPWBom.CTableData.Copy(tData);

                                System.Data.DataTable EdmBomListData = new System.Data.DataTable();

                                //Collect ColumnNames
                                EdmBomColumn[] EdmBomColumns = null;
                                EdmBomView.GetColumns(out EdmBomColumns);

                                // Column captions become DataTable columns; a repeated caption is
                                // logged and not added a second time.
                                foreach (EdmBomColumn bomColumn in EdmBomColumns)
                                {
                                    if (!EdmBomListData.Columns.Contains(bomColumn.mbsCaption))
                                    {
                                        EdmBomListData.Columns.Add(bomColumn.mbsCaption);
                                    }
                                    else
                                    {
                                        o.PWBom.WriteLog("BOM " + EdmBom.Name + " BOM column caption contains double name: " + bomColumn.mbsCaption, true, true);
                                    }
                                }

                                //Get Rows
                                Object[] EdmBomCells = null;
                                EdmBomView.GetRows(out EdmBomCells);

                                bomTable.TableData.Components.Clear();

                                //Fill the BomListTable by rows and columns
                                foreach (EdmBomCell bomCell in EdmBomCells)
                                {
                                    // One row per BOM cell: the component path goes to Components,
                                    // and each column's raw oValue is added in column order; the
                                    // computed values that GetVar also returns are not used.
                                    bomTable.TableData.Components.Add(bomCell.GetPathName());

                                    ArrayList arrCellValues = new ArrayList();

                                    for (int k = 0; k <= EdmBomColumns.Length - 1; k++)
                                    {
                                        object oValue = null;
                                        object oComputedValue = null;
                                        string sComputedValue = string.Empty;
                                        bool IsComputed = false;

                                        bomCell.GetVar(EdmBomColumns[k].mlVariableID, EdmBomColumns[k].meType, out oValue, out oComputedValue, out sComputedValue, out IsComputed);
                                        arrCellValues.Add(oValue);
                                    }
                                    EdmBomListData.Rows.Add(arrCellValues.ToArray());
                                }

                                string bomListName = EdmBom.Name;
                                // Tables are keyed by BOM name; the indexer assignment replaces
                                // any table stored earlier under the same TableName.
                                if (!bomTables.ContainsKey(bomListName))
                                {
                                    bomTable.LoadIntoDataTable(EdmBomListData, bomListName, ref loggedData);
                                    bomTables[bomTable.TableName] = bomTable;
                                }
                                else
                                {
                                    bomTable.LoadIntoDataTable(EdmBomListData, bomListName, ref loggedData);
                                    bomTables[bomTable.TableName] = bomTable;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            o.PWBom.WriteLog("BOM " + bomInfo.mbsBomName + " could not be processed: " + ex.Message, true, true);
                        }
                    }

                    step = 16;
                    // Computed BOMs are built for every BOM layout in the vault, per configuration
                    // for models and per sheet for drawings. bomOptions is passed unchanged to
                    // GetComputedBOM, and a failing layout is logged while the others continue.
                    IEdmBomMgr bomMgr = (IEdmBomMgr)edmVault.CreateUtility(EdmUtility.EdmUtil_BomMgr);

                    EdmBomLayout[] edmLayouts;
                    bomMgr.GetBomLayouts(out edmLayouts);

                    int bomOptions = 3;

                    foreach (EdmBomLayout edmLayout in edmLayouts)
                    {
                        try
                        {
                            if (!EdmFile.Name.ToLower().EndsWith(".slddrw"))
                            {
                                foreach (string SldConfigName in tData.ConfigProperties.Keys)
                                {
                                    PWBom_LoadTable(o, EdmFile, EdmFolder, edmLayout, "SWConfig", SldConfigName, bomOptions, ref tData, ref bomTables, ref loggedData);
                                }
                            }
                            else
                            {
                                foreach (string sheetName in tData.Sheets)
                                {
                                    PWBom_LoadTable(o, EdmFile, EdmFolder, edmLayout, "DrwSheet", sheetName, bomOptions, ref tData, ref bomTables, ref loggedData);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            o.PWBom.WriteLog("BOM " + edmLayout.mbsLayoutName + " layout could not be loaded: " + ex.Message, true, true);
                        }
                    }

                    // Receives the list of written files from InitExcel, which the vault steps
                    // below consume.
                    string serializedData = string.Empty;
                    string template = string.Empty;

                    #region filter option mapping

                    step = 17;

                    // A filter list switches off every export item whose key is not in it,
                    // compared without case; null keeps every item.
                    if (filterConfigExportNames != null)
                    {
                        foreach (var item in o.PWBom.config.listConfigExportItems)
                        {
                            if (!filterConfigExportNames.Any(x => x.ToLower() == item.Key.ToLower()))
                            {
                                o.PWBom.config.listConfigExportItems[item.Key].Export = false;
                            }
                            
                        }
                    }

                    step = 18;
                    // Runs from the last index down, so removing an item does not shift the
                    // indices still to visit: with three items and the middle one off, index 2 is
                    // kept, 1 removed and 0 kept. Removal uses the item's Name.
                    for (int e = o.PWBom.config.listConfigExportItems.Count - 1; e >= 0; e--)
                    {
                        var kvp = o.PWBom.config.listConfigExportItems.ElementAt(e);
                        if (!kvp.Value.Export)
                        {
                            o.PWBom.config.listConfigExportItems.Remove(o.PWBom.config.listConfigExportItems.ElementAt(e).Value.Name);
                        }
                                            
                    }

                    var pwBom = o.PWBom;
                    
                    // Every export item still switched on gets its own CTable.Copy of each
                    // collected table, under the same key.
                    foreach (var configExp in pwBom.config)
                    {
                        if (configExp.Export)
                        {
                            foreach (var table in bomTables)
                            {
                                CPWBom.CTable tableCopy = CPWBom.CTable.Copy(table.Value);
                                configExp.BomTables.Add(table.Key, tableCopy);
                            }
                        }
                    }

                    #endregion filter option mapping

                    #region delete old if option is true
                    step = 19;
                    List<String> lockedFilesToDeleteBeforeExport = new List<string>();
                    // Before exporting, each target Excel file of an active table that already
                    // exists under the vault root and belongs to an item with Overwrite set is
                    // locked with LockFile, so it can be replaced. Files that end up locked are
                    // remembered for the cleanup in the finally block below.
                    foreach (var configExportItem in o.PWBom.config)
                    {
                        if (configExportItem.Export == true)
                        {
                            foreach (var item in configExportItem.BomTables)
                            {
                                var BomTable = item.Value;
                                if (BomTable.Active == true)
                                {
                                    string excelFileName = string.Empty;
                                    if (o.PWBom.GenerateExcelFileName(BomTable, configExportItem, out excelFileName))
                                    {
                                        // The path is the generated name plus the item's
                                        // extension, placed next to the reference model or in the
                                        // item's export folder resolved against that directory.
                                        // With RefModelPath C:\Vault\P\a.sldasm, an empty
                                        // ExportFolder and a generated name "a_bom" plus ".xlsx",
                                        // the path is C:\Vault\P\a_bom.xlsx.
                                        excelFileName += configExportItem.Extension;
                                        string tmpRefModelPath = string.Empty;
                                        if (configExportItem.ExportFolder.Length == 0)
                                        {
                                            tmpRefModelPath = System.IO.Path.GetDirectoryName(BomTable.TableData.RefModelPath);
                                        }
                                        else
                                        {
                                            tmpRefModelPath = configExportItem.GetExportFolder(System.IO.Path.GetDirectoryName(BomTable.TableData.RefModelPath));
                                        }

                                        string excelFilePath = System.IO.Path.Combine(tmpRefModelPath, excelFileName);
                                        if (System.IO.File.Exists(excelFilePath) && excelFilePath.StartsWith(edmVault.RootFolderPath))
                                        {
                                            var workFolder = edmVault.GetFolderFromPath(System.IO.Path.GetDirectoryName(excelFilePath));

                                            IEdmFile5 fileToDelete = null;
                                            // A GetFile failure counts as the file not being in
                                            // the vault, so nothing is locked for it.
                                            try
                                            {
                                                fileToDelete = workFolder.GetFile(excelFileName);
                                            }
                                            catch
                                            {
                                                fileToDelete = null;
                                            }

                                            if (fileToDelete != null && configExportItem.Overwrite == true && fileToDelete.IsLocked == false)
                                            {
                                                fileToDelete.LockFile(workFolder.ID, cmd.mlParentWnd, (int)EdmLockFlag.EdmLock_Simple);

                                                if (fileToDelete.IsLocked == true)
                                                {
                                                    lockedFilesToDeleteBeforeExport.Add(excelFilePath);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion delete old if option is true

                    bool lRet = false;
                    pwBom.WriteLog("Export files", true, true);
                    bool isNotInBatchCommandFlag = true;
                    // Each time a file reaches this line the messages gathered so far are dropped,
                    // so the closing summary holds only entries added after the last reset.
                    loggedData = new List<string>();
                    template = string.Empty;

                    foreach (var configExportItem in pwBom.config)
                    {
                        if (configExportItem.Export)
                        {
                            foreach (var item in configExportItem.BomTables)
                            {
                                var BomTable = item.Value;
                                if (BomTable.Active)
                                {
                                    // A null or empty filter pattern becomes ".*". IsMatch is not
                                    // anchored, so the pattern "Parts" keeps a table named "Parts
                                    // [SWConfig: Default]"; a table whose name does not match is
                                    // switched off.
                                    string filterPattern = configExportItem.PdmBomFilterPattern;
                                    if (filterPattern == null)
                                    {
                                        filterPattern = ".*";
                                    }
                                    if (filterPattern == string.Empty)
                                    {
                                        filterPattern = ".*";
                                    }
                                    if (!System.Text.RegularExpressions.Regex.IsMatch(BomTable.TableName, filterPattern))
                                    {
                                        BomTable.Active = false;
                                    }
                                }
                            }
                        }
                    }

                    step = 20;
                    // Card buttons never show the selection dialog; the flag is set on the shared
                    // configuration, so it also stays false for later files of this call.
                    if (cmd.meCmdType == EdmCmdType.EdmCmd_CardButton)
                    {
                        pwBom.config.ShowDialog = false;
                    }

                    // Files are written only when PWBom's selection step succeeds; otherwise lRet
                    // stays false, no vault steps run and the method still returns true. An
                    // exception from InitExcel is logged, not thrown.
                    if (o.SelectTablesAndConfigs(ref bomTables, pwBom.config.ShowDialog, ref isNotInBatchCommandFlag, FileToExport))
                    {
                        try
                        {
                            bool isInBatch;
                            lRet = o.InitExcel(out serializedData, out isInBatch, ref loggedData, out template);
                        }
                        catch (Exception initEx)
                        {
                            loggedData.Add(string.Format("InitExcel: lRet is {0}, Ex: {1}", lRet, initEx.Message));
                        }
                    }

                    step = 21;
                    if (bomTables.Count == 0)
                    {
                        loggedData.Add("no computed or derived boms available for export. Export aborted!");
                    }

                    // The output paths arrive as one string separated by "\r\r\n". counter takes
                    // them in the order in which active tables of enabled items are visited below,
                    // one entry per active table. A shorter list makes the index throw, which ends
                    // the export through the outer catch after the finally block has released the
                    // locks.
                    string[] serializedDataArray = serializedData.Split(new string[] { "\r\r\n" }, StringSplitOptions.None);
                    try
                    {
                        if (lRet == true)
                        {
                            int counter = 0;

                            foreach (var configExportItem in o.PWBom.config)
                            {
                                if (configExportItem.Export == true)
                                {
                                    foreach (var item in configExportItem.BomTables)
                                    {
                                        var BomTable = item.Value;
                                        if (BomTable.Active == true)
                                        {
                                            string exportFilePath = serializedDataArray[counter];
                                            // A path whose file does not exist counts as a missing
                                            // export but still uses up its slot in the list.
                                            if (System.IO.File.Exists(exportFilePath))
                                            {
                                                if (exportFilePath.StartsWith(edmVault.RootFolderPath))
                                                {
                                                    // AddFile is called only for files under the vault
                                                    // root; files outside it are only logged.
                                                    CylaNor.SDK.EPDM.Extensions.IEdmVault11_Ext.AddFile(edmVault, exportFilePath, 0, 0);

                                                    IEdmFolder5 ExportSubFolder = null;
                                                    IEdmFile5 ExportSubEdmFile = edmVault.GetFileFromPath(exportFilePath, out ExportSubFolder);
                                                    if (ExportSubFolder == null)
                                                    {
                                                        // AddFile may return before the vault can resolve
                                                        // the new path, so the path is polled every 500 ms
                                                        // on a worker thread until the wait below gives up.
                                                        bool gaveUp = false;
                                                        var pollTask = System.Threading.Tasks.Task.Run(() =>
                                                        {
                                                            while (ExportSubFolder == null && !gaveUp)
                                                            {
                                                                System.Threading.Thread.Sleep(500);

                                                                try
                                                                {
                                                                    ExportSubEdmFile = edmVault.GetFileFromPath(exportFilePath, out ExportSubFolder);
                                                                }
                                                                catch
                                                                {
                                                                    //waiting up to 5sec for the vault to register the file
                                                                }
                                                            }
                                                        });

                                                        // After 5000 ms the wait gives up: the polling task is
                                                        // stopped and the file is treated as not in the vault.
                                                        if (!pollTask.Wait(TimeSpan.FromMilliseconds(5000)))
                                                        {
                                                            gaveUp = true;
                                                            // After giving up, waits for the polling loop to see
                                                            // the flag and finish its current pass, then treats
                                                            // the file as unresolved even if that last pass
                                                            // found it.
                                                            pollTask.Wait();
                                                            ExportSubFolder = null;
                                                        }
                                                    }

                                                    // Once the file resolves, variable mapping,
                                                    // reference and check-in are applied; each step logs
                                                    // its own failure and the later steps still run.
                                                    if (ExportSubFolder != null)
                                                    {
                                                        IEdmFile5 exportedFile = IEdmVault11_Ext.GetFileObject(edmVault, exportFilePath);
                                                        if (exportedFile == null)
                                                        {
                                                            loggedData.Add("File: '" + exportFilePath + "' not found in vault folder '" + ExportSubFolder.LocalPath + "', please add it to the vault.");
                                                        }
                                                        else
                                                        {
                                                            try
                                                            {
                                                                // For each mapping, a LiteralStr source that names a
                                                                // custom property of the table's data writes that
                                                                // property's value. Any other LiteralStr source is
                                                                // read as a variable of the source file for "@", and
                                                                // its value is written. Any other source type writes
                                                                // the source text itself. Every write goes to the
                                                                // "@" configuration of the exported file, and one
                                                                // failure stops the remaining mappings.
                                                                if (configuration.obj.variableMapping.Count > 0)
                                                                {
                                                                    foreach (var kvp in configuration.obj.variableMapping)
                                                                    {
                                                                        var mapping = kvp.Value;
                                                                        if (mapping.SourceType == FormVariableMapping.MappingVariable.eSourceType.LiteralStr)
                                                                        {
                                                                            if (BomTable.TableData.CustomProperties.Properties.ContainsKey(mapping.Source))
                                                                            {
                                                                                var exportVarEnum = exportedFile.GetEnumeratorVariable();
                                                                                exportVarEnum.SetVar(mapping.Target, "@", BomTable.TableData.CustomProperties.Properties[mapping.Source]);
                                                                                exportVarEnum.Flush();
                                                                            }
                                                                            else
                                                                            {
                                                                                var sourceVarEnum = EdmFile.GetEnumeratorVariable();
                                                                                object value = null;
                                                                                sourceVarEnum.GetVar(mapping.Source, "@", out value);
                                                                                var exportVarEnum = exportedFile.GetEnumeratorVariable();
                                                                                exportVarEnum.SetVar(mapping.Target, "@", value);
                                                                                exportVarEnum.Flush();
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            var exportVarEnum = exportedFile.GetEnumeratorVariable();
                                                                            exportVarEnum.SetVar(mapping.Target, "@", mapping.Source);
                                                                            exportVarEnum.Flush();
                                                                        }

                                                                    }
                                                                }
                                                            }
                                                            catch (Exception Ex)
                                                            {
                                                                loggedData.Add("mapping variable failed:" + Ex.Message);
                                                            }

                                                            // Adds a custom reference from the exported file to
                                                            // the source file when the export item asks for it.
                                                            if (configExportItem.PDM_SetReference)
                                                            {
                                                                //Set Reference
                                                                try
                                                                {
                                                                    ((IEdmEnumeratorCustomReference6)exportedFile).AddReference2(EdmFile.ID, EdmFolder.ID, 0);
                                                                }
                                                                catch (Exception exReferenceFail)
                                                                {
                                                                    loggedData.Add("Adding custom reference failed: " + exReferenceFail.Message);
                                                                }
                                                            }

                                                            if (configExportItem.PDM_FileCheckIn)
                                                            {
                                                                try
                                                                {
                                                                    // Checks the exported file in when the export item
                                                                    // asks for it.
                                                                    exportedFile.UnlockFile(cmd.mlParentWnd, "PWBom PDM Connector Auto Unlock.", (int)EdmUnlockFlag.EdmUnlock_Simple, null);
                                                                }
                                                                catch (Exception exCheckInFail)
                                                                {
                                                                    loggedData.Add("UnlockFile failed: " + exCheckInFail.Message);
                                                                }
                                                            }

                                                            // A handled file is taken off the cleanup list, so
                                                            // the finally block does not undo its lock.
                                                            lockedFilesToDeleteBeforeExport.Remove(exportFilePath);

                                                            // Checked after the unlock attempt, so a file that
                                                            // is still checked out is reported for manual
                                                            // check-in.
                                                            if (configExportItem.PDM_FileCheckIn == true && exportedFile.IsLocked == true)
                                                            {
                                                                loggedData.Add("File: '" + exportedFile.Name + "' could not be checked in. Please checkin manually.");
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        loggedData.Add("File: '" + exportFilePath + "' was not found in the vault, please add it to the vault.");
                                                    }
                                                }
                                                else
                                                {
                                                    o.PWBom.WriteLog("Exported Excel-File don't match plattform path:" + exportFilePath, true, true);
                                                }
                                            }
                                            else
                                            {
                                                missingExportCount += 1;
                                            }
                                            counter++;
                                        }

                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        //Files were locked, but weren't written to, so undo the file lock
                        if (lockedFilesToDeleteBeforeExport.Count > 0)
                        {
                            // Every file locked earlier that was not handled above has its lock
                            // undone, also when an exception is leaving the block.
                            foreach (var fileToUndoLock in lockedFilesToDeleteBeforeExport)
                            {
                                if (System.IO.File.Exists(fileToUndoLock) && fileToUndoLock.StartsWith(edmVault.RootFolderPath))
                                {
                                    IEdmFolder5 SubFolder = null;
                                    IEdmFile5 SubEdmFile = edmVault.GetFileFromPath(fileToUndoLock, out SubFolder);

                                    if (SubEdmFile != null && SubEdmFile.IsLocked == true)
                                    {
                                        SubEdmFile.UndoLockFile(0, false);
                                    }
                                }
                            }
                        }

                    }
                    #endregion execute bom
                }
                #endregion

                // missingExportCount counts, over all files, the active tables whose output file
                // did not exist.
                if (missingExportCount > 0)
                {
                    loggedData.Add("No relationship created between the data source file and the exported file(s). Table data query skipped, because an active configuration created an existing file or excel was not available.");
                }

                if (loggedData.Count() > 0)
                {
                    // The count is the number of collected messages, so two messages give "Similar
                    // problems occurred 2 times:" followed by both lines. The text always goes to
                    // the log but is never shown for state changes.
                    string message = "Similar problems occurred " + loggedData.Count.ToString() + " times: \r\n" + string.Join("\r\n", loggedData);

                    o.PWBom.WriteLog(message, true, true);
                    if (cmd.meCmdType != EdmCmdType.EdmCmd_PostState && !configuration.obj.bHideDialogs)
                    {
                        edmVault.MsgBox(0, message, EdmMBoxType.EdmMbt_OK, Info.Title);
                    }
                }

                o.PWBom.WriteLog("Ready...", true, true);

                return true;
            }
            catch (Exception ex)
            {
                // Any exception ends the whole export, logged with the step reached, and false is
                // returned.
                o.PWBom.WriteLog(string.Format("Failed on index {1}:{0}", ex.Message, step), true, true);
                o.PWBom.WriteLog("Ready...", true, true);
                return false;
            }
            finally
            {
                //release License if a floating License is used
                if (IsLicensed == true && p.UseFlexNet(ref flexNetMsg))
                {
                    // The finally block runs on every exit from the try block, including the early
                    // return for an invalid configuration, and does so only when isLicensed is
                    // true.
                    o.PWBom.PowerWorksLib.ReturnFloatingLicense();
                }
            }
        }

        /// <summary>
        /// Builds one computed BOM table for a layout and one configuration or sheet, using the
        /// file's local version. The table name is the layout plus the source, so layout "Parts"
        /// with configuration "Default" gives "Parts [SWConfig: Default]". Only "SWConfig" sources
        /// set the active configuration names; sheet tables keep those of tData. The table is added
        /// only when the plain layout name is not already a key, and Add throws on a duplicate
        /// TableName, which the caller logs.
        /// </summary>
        private void PWBom_LoadTable(icPWBom o, IEdmFile7 EdmFile, IEdmFolder5 EdmFolder, EdmBomLayout edmLayout, string sourceType, string sourceName, int bomOptions, ref CPWBom.CTableData tData, ref Dictionary<string, CPWBom.CTable> bomTables, ref List<string> loggedData)
        {
            int iVersion = 0;
            iVersion = EdmFile.GetLocalVersionNo(EdmFile.GetLocalPath(EdmFolder.ID));
            EdmBomView EdmComputedBomView = EdmFile.GetComputedBOM(edmLayout.mbsLayoutName, iVersion, sourceName, bomOptions);

            CPWBom.CTable bomTable = new CPWBom.CTable(o.PWBom);
            bomTable.TableData = CPWBom.CTableData.Copy(tData);
            if (sourceType == "SWConfig")
            {
                bomTable.TableData.ModelActiveConfig = sourceName;
                bomTable.TableData.RefModelActiveConfigName = sourceName;
            }

            System.Data.DataTable EdmBomListData = new System.Data.DataTable();

            //Collect ColumnNames
            EdmBomColumn[] EdmBomColumns = null;
            EdmComputedBomView.GetColumns(out EdmBomColumns);
            // Captions are not checked for repeats here, so DataTable throws on a second column
            // with the same caption, and the caller logs that layout as failed.
            foreach (EdmBomColumn bomColumn in EdmBomColumns)
            {
                EdmBomListData.Columns.Add(bomColumn.mbsCaption);
            }

            //Get Rows
            Object[] EdmBomCells = null;
            EdmComputedBomView.GetRows(out EdmBomCells);

            bomTable.TableData.Components.Clear();
            foreach (EdmBomCell bomCell in EdmBomCells)
            {
                // Null cells are skipped and add no row.
                if (bomCell != null)
                {
                    bomTable.TableData.Components.Add(bomCell.GetPathName());

                    ArrayList arrCellValues = new ArrayList();
                    for (int k = 0; k < EdmBomColumns.Length; k++)
                    {
                        object oValue = null;
                        object oComputedValue = null;
                        string sComputedValue = string.Empty;
                        bool IsComputed;

                        bomCell.GetVar(EdmBomColumns[k].mlVariableID, EdmBomColumns[k].meType, out oValue, out oComputedValue, out sComputedValue, out IsComputed);
                        arrCellValues.Add(oValue);
                    }
                    EdmBomListData.Rows.Add(arrCellValues.ToArray());
                }
            }

            if (!bomTables.ContainsKey(edmLayout.mbsLayoutName))
            {
                bomTable.LoadIntoDataTable(EdmBomListData, edmLayout.mbsLayoutName + " [" + sourceType + ": " + sourceName + "]", ref loggedData);
                bomTables.Add(bomTable.TableName, bomTable);
            }
        }

        /// <summary>
        /// Returns the vault file at FilePath + FileName if it already exists. Otherwise FileName
        /// is added to edmFolder with an empty source path and looked up again; when the file found
        /// has a different ID from the one just added, the added file is deleted and the found one
        /// returned. The path is joined by plain concatenation, so FilePath needs its trailing
        /// separator.
        /// </summary>
        private IEdmFile8 CreateFile(string FilePath, string FileName, ref IEdmVault11 edmVault, ref IEdmFolder5 edmFolder, int parentWnd)
        {
            IEdmFile8 edmFile = IEdmVault11_Ext.GetFileObject(edmVault, FilePath + FileName);
            if (edmFile != null)
            {
                return edmFile;
            }

            int fileId = edmFolder.AddFile(parentWnd, "", FileName, 0);
            edmFile = IEdmVault11_Ext.GetFileObject(edmVault, FilePath + FileName);
            if (edmFile == null)
            {
                return null;
            }

            if (edmFile.ID != fileId)
            {
                edmFolder.DeleteFile(parentWnd, fileId, true);
            }

            return edmFile;
        }

        private void InitPWBomLib(ref IPowerWorksLibrary pwbomlib, out string errormsg)
        {
            errormsg = "";
            var assemblyinfoattributes = (System.Reflection.AssemblyInformationalVersionAttribute[])System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(
                typeof(System.Reflection.AssemblyInformationalVersionAttribute), false);

            var informationalVersion = assemblyinfoattributes.Length > 0 ? assemblyinfoattributes[0].InformationalVersion : "";

            var productName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
            var runtimelicenseKey = productName + "_" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major.ToString();
            var assemblyversion = informationalVersion.Contains("#") ? informationalVersion : System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            var companyproductinstance = productName + "_" + assemblyversion;
            
            // Any UI culture other than exactly "en-US", "en-GB" included, selects German text and
            // the translation file suffix.
            bool useGermanText = System.Threading.Thread.CurrentThread.CurrentUICulture.Name != "en-US";
            string currentAssemblyLocation = string.Empty;
            // If the location cannot be built, the path stays empty and the library is created
            // anyway.
            try
            {
                currentAssemblyLocation = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), productName + (useGermanText == true ? PowerWorksLibrary.CONSTANTS.sTranslationTempSuffix : PowerWorksLibrary.CONSTANTS.sHelpSuffix));
            }
            catch
            {

            }

            pwbomlib = new PowerWorksLibrary.Interface.cPowerWorksLibrary(null, //handle to parent window
                                                        useGermanText, //english or german dialog language
                                                        runtimelicenseKey, //license key as string, if empty no license is requested
                                                        assemblyversion,
                                                        companyproductinstance,
                                                        currentAssemblyLocation,
                                                        "");

            if (pwbomlib == null)
            {
                errormsg = "pwbomlib instance cannont be created";
            }

            bool IsBetaVersion = false;

            // Throws only when the query succeeds and reports a beta build; the exception goes to
            // the caller.
            if (pwbomlib.IsBetaVersion(out IsBetaVersion) == true)
            {
                if (IsBetaVersion == true)
                {
                    throw new Exception(companyproductinstance + "; Version: This PWBom-Version includes no valid License and can onyl be used for testing or evaluation purpose only. If there is still no valid License Key after starting PowerWorks Bill of Material for SolidWorks PDMWOrks Connector by starting automatically, please contact the vendor in order to receive a License Key (https://wiki.vendor-two.example/index.php/License_Request)...");
                }
            }

            string message = "";
            // Overwrites isLicensed on every call, so the flag always holds the result of the
            // latest check.
            isLicensed = pwbomlib.CheckForLicenseSilent(ref message);
            if (string.IsNullOrEmpty(message) == false)
            {
                errormsg = productName + " Version: " + assemblyversion + Environment.NewLine + message;
            }
        }
        #endregion
    }
}
