/*
 * Tests of the add-in base through TestAddIn, a subclass that registers its hooks, toolbar image
 * and menus in BuildAddInInfo and records in Handled each menu or post-add command it is given.
 * Most tests first call Load, which runs GetAddInInfo against a TestVault and returns the command
 * manager so the registered hooks and commands can be checked. They then send commands built by
 * tv.Cmd through OnCmd and read the cancel flag, Handled and the dialog texts that DialogAnswer
 * collects. Further tests cover licence refusal, the LicenseWrapperEpdm rules, debug logging
 * switched on through the registry, and how CardArguments maps a card command's fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EdmLib;
using Microsoft.Win32;
using CylaNor.SDK.EPDM.AddIn;
using CylaNor.SDK.EPDM.License;
using Xunit;

namespace CylaNor.SDK.EPDM.Tests
{
    /// <summary>An add-in as a caller of the library writes it.</summary>
    public class TestAddIn : EpdmAddInBase
    {
        /// <summary>
        /// Filled in call order, and the tests compare the whole list, so a handler that records
        /// twice or out of order fails them.
        /// </summary>
        public readonly List<string> Handled = new List<string>();

        /// <summary>
        /// With the default product code of -1 the tests expect a free licence; with any other code
        /// they expect a licensed add-in and a License menu.
        /// </summary>
        public TestAddIn(int productCode = -1, string dictionaryName = "TestAddIn")
            : base("Test add-in", "An add-in for the tests", dictionaryName, productCode)
        {
        }

        /// <summary>
        /// PostAdd is hooked twice, yet the first test expects it only once and after the Menu
        /// hook. So a duplicate hook is dropped, and the Menu hook comes first.
        /// </summary>
        protected override void BuildAddInInfo(IEdmVault12 epdmVault)
        {
            AddCommandHook(EdmCmdType.EdmCmd_PostAdd);
            AddCommandHook(EdmCmdType.EdmCmd_PostAdd);
            // Its 101 is the last argument of the Export menu, which ties that command to this
            // toolbar image.
            AddToolbarImage(101, 2, default(EdmButtonState));
            AddMenuCommand("Export", "Export BOM", (int)EdmMenuFlags.EdmMenu_Nothing, "Exports", "Export", 0, 101);
            AddMenuCommand("Refuse", "Refuse");
        }

        /// <summary>
        /// Returning false is expected to set mbCancel to -1, as for Refuse with ID 4 in the first
        /// test.
        /// </summary>
        protected override bool OnMenuEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            // The command ID is mapped back to the name given to AddMenuCommand. For a free
            // add-in, ID 3 gives "Export".
            Handled.Add(GetMenuName(poCmd.mlCmdID));
            return GetMenuName(poCmd.mlCmdID) != "Refuse";
        }

        protected override bool OnFileAddPostEventHandler(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            // For the first test this is "part.sldprt", so "PostAdd part.sldprt" is recorded.
            Handled.Add("PostAdd " + ppoData[0].mbsStrData1);
            return true;
        }
    }

    public class AddInTests
    {
        /// <summary>
        /// Builds the one-element array that OnCmd and CardArguments take by ref.
        /// </summary>
        private static EdmCmdData[] Data(string text = "")
        {
            return new[] { new EdmCmdData { mbsStrData1 = text } };
        }

        private static EdmCmdMgr Load(EpdmAddInBase addIn, TestVault tv, out EdmAddInInfo info)
        {
            info = new EdmAddInInfo();
            var mgr = new EdmCmdMgr();
            addIn.GetAddInInfo(ref info, tv.Vault, mgr);
            return mgr;
        }

        [Fact]
        public void E1_AddInRegistersItsMenusAndHooksAndDispatchesCommands()
        {
            using (var tv = new TestVault())
            {
                var addIn = new TestAddIn();
                EdmAddInInfo info;
                EdmCmdMgr mgr = Load(addIn, tv, out info);
                Assert.Equal("Test add-in", info.mbsAddInName);
                Assert.Equal("An add-in for the tests", info.mbsDescription);
                Assert.Equal("CylaNor", info.mbsCompany);
                Version version = typeof(TestAddIn).Assembly.GetName().Version;
                // For example, assembly version 1.2 is expected as 1 * 100 + 2 = 102.
                Assert.Equal(version.Major * 100 + version.Minor, info.mlAddInVersion);
                Assert.Equal(typeof(EdmVault5).Assembly.GetName().Version.Major, info.mlRequiredVersionMajor);
                Assert.Equal(new List<EdmCmdType> { EdmCmdType.EdmCmd_Menu, EdmCmdType.EdmCmd_PostAdd }, mgr.Hooks);
                // About and Debug log come first; a free add-in has no License menu.
                Assert.Equal(new[] { 1, 2, 3, 4 }, mgr.Commands.Select(c => c.CmdID));
                // Index 2 is command ID 3, the first menu the add-in adds itself.
                Assert.Equal("Export BOM", mgr.Commands[2].MenuString);
                Assert.Equal(101, mgr.Commands[2].ToolbarImageID);
                Assert.Equal(101, mgr.ToolbarImages.Single().ImageID);
                Assert.Equal(EpdmAddInLicenseType_e.FreeLicense, addIn.AddInLicenseType);
                Assert.Equal("Test add-in", addIn.Info.Title);

                EdmCmdData[] data = Data("part.sldprt");
                EdmCmd cmd = tv.Cmd(EdmCmdType.EdmCmd_PostAdd);
                // No answers are given, so an empty Seen shows that the post-add event opens no
                // dialog.
                using (var dialogs = new DialogAnswer())
                {
                    addIn.OnCmd(ref cmd, ref data);
                    Assert.Empty(dialogs.Seen);
                }
                // 0 lets the host go on.
                Assert.Equal(0, cmd.mbCancel);
                cmd = tv.Cmd(EdmCmdType.EdmCmd_Menu, cmdId: 3);
                addIn.OnCmd(ref cmd, ref data);
                Assert.Equal(0, cmd.mbCancel);
                cmd = tv.Cmd(EdmCmdType.EdmCmd_Menu, cmdId: 4);
                addIn.OnCmd(ref cmd, ref data);
                Assert.Equal(-1, cmd.mbCancel);
                // A hooked type without a handler override goes on; an unknown type is ignored.
                cmd = tv.Cmd(EdmCmdType.EdmCmd_PreLock);
                addIn.OnCmd(ref cmd, ref data);
                Assert.Equal(0, cmd.mbCancel);
                // The About and Debug log commands are not recorded, so the base handles them
                // without calling OnMenuEventHandler.
                Assert.Equal(new[] { "PostAdd part.sldprt", "Export", "Refuse" }, addIn.Handled);
            }
        }

        [Fact]
        public void E1_AboutAndDebugLogMenusOpenTheirDialogs()
        {
            using (var tv = new TestVault())
            {
                var addIn = new TestAddIn();
                EdmAddInInfo info;
                Load(addIn, tv, out info);
                EdmCmdData[] data = Data();
                // There is one answer for each of the two dialogs the built-in menus are expected
                // to open, in menu order.
                using (var dialogs = new DialogAnswer("OK", "Cancel"))
                {
                    EdmCmd about = tv.Cmd(EdmCmdType.EdmCmd_Menu, cmdId: 1);
                    addIn.OnCmd(ref about, ref data);
                    EdmCmd debugLog = tv.Cmd(EdmCmdType.EdmCmd_Menu, cmdId: 2);
                    addIn.OnCmd(ref debugLog, ref data);
                    Assert.Equal(2, dialogs.Seen.Count);
                    Assert.DoesNotContain(dialogs.Seen, s => s.StartsWith("unexpected"));
                    Assert.Contains("Test add-in", dialogs.Seen[0]);
                    Assert.Contains("Test add-in", dialogs.Seen[1]);
                }
                Assert.Empty(addIn.Handled);
            }
        }

        [Fact]
        public void E1_LicensedAddInIsAlwaysRefused()
        {
            using (var tv = new TestVault())
            {
                // Any product code other than -1 makes the add-in licensed, and the licence is
                // then refused.
                var addIn = new TestAddIn(4711);
                EdmAddInInfo info;
                EdmCmdMgr mgr = Load(addIn, tv, out info);
                // The License menu takes ID 3, which moves Export and Refuse to 4 and 5.
                Assert.Equal(new[] { 1, 2, 3, 4, 5 }, mgr.Commands.Select(c => c.CmdID));
                Assert.Equal(EpdmAddInLicenseType_e.NoLicense, addIn.AddInLicenseType);
                EdmCmdData[] data = Data();
                using (var dialogs = new DialogAnswer("OK", "OK"))
                {
                    // The licence dialog comes up by itself for an event, and through the License menu.
                    EdmCmd cmd = tv.Cmd(EdmCmdType.EdmCmd_PostAdd);
                    addIn.OnCmd(ref cmd, ref data);
                    EdmCmd license = tv.Cmd(EdmCmdType.EdmCmd_Menu, cmdId: 3);
                    addIn.OnCmd(ref license, ref data);
                    // Both come from the same refusal, with the add-in title used as prefix and
                    // inside the message.
                    Assert.Equal(new[] { "Test add-in: No licence is available for Test add-in.", "Test add-in: No licence is available for Test add-in." }, dialogs.Seen);
                }
                Assert.Equal(EpdmAddInLicenseType_e.NoLicense, addIn.AddInLicenseType);
                // No licence was granted, so no expiry date is set.
                Assert.Equal(DateTime.MinValue, addIn.Info.LicenseExpire);
                Assert.Equal("Test add-in - not licensed", addIn.AddInTitle);
            }
        }

        [Fact]
        public void E1_LicenceRules()
        {
            // A free add-in needs no licence, even without a vault; a licensed one needs a dictionary name.
            var free = new LicenseWrapperEpdm(null, -1, 1.0, "Free", "");
            Assert.Equal(EpdmAddInLicenseType_e.FreeLicense, free.LicenseType);
            // Product code 0 already counts as licensed; only -1 is free in these cases.
            Assert.Equal(EpdmAddInLicenseType_e.NoLicense, new LicenseWrapperEpdm(null, 0, 1.0, "Licensed", "Dict").LicenseType);
            using (var dialogs = new DialogAnswer("OK"))
            {
                free.ShowLicenseDialog();
                new TestAddIn(4711, "");
                // The two calls are expected to show exactly one dialog between them, and it
                // carries the library's prefix rather than an add-in title.
                Assert.Single(dialogs.Seen);
                Assert.StartsWith("CylaNor.SDK.EPDM: ", dialogs.Seen[0]);
            }
        }

        [Fact]
        public void E1_DebugLogSettingMakesTheAddInWriteItsLog()
        {
            // The same key path as the setting reads: Mono keeps keys opened under one path apart.
            string key = @"SOFTWARE\CylaNor\" + Path.GetFileNameWithoutExtension(typeof(TestAddIn).Assembly.Location) + @"\";
            using (var tv = new TestVault())
            {
                string logPath = Path.Combine(tv.Dir, "addin.log");
                using (RegistryKey settings = Registry.CurrentUser.CreateSubKey(key))
                {
                    // Written before the add-in is built, because the test expects the base
                    // constructor's start line in the log.
                    settings.SetValue("Debug", 1);
                    settings.SetValue("DebugFile", logPath);
                }
                try
                {
                    var addIn = new TestAddIn();
                    EdmCmdData[] data = Data("logged.sldprt");
                    EdmCmd cmd = tv.Cmd(EdmCmdType.EdmCmd_PostAdd);
                    addIn.OnCmd(ref cmd, ref data);
                }
                finally
                {
                    // Runs even when the command throws, so the registry key does not outlive the
                    // test and the log is initialized again once the key is gone.
                    Registry.CurrentUser.DeleteSubKeyTree(key);
                    AddInLog.InitializeAddInLog(typeof(TestAddIn).Assembly, false);
                }
                // Read only after the finally block, once logging has been initialized again.
                string log = File.ReadAllText(logPath);
                Assert.Contains("INFO\tStart: Add-in base constructor.", log);
                // The incoming command data is logged field by field.
                Assert.Contains("StrData1=logged.sldprt", log);
                Assert.Contains("End: OnFileAddPostEventHandler()", log);
            }
        }

        [Fact]
        public void E2_CardArgumentsOfACardCommand()
        {
            using (var tv = new TestVault())
            {
                EdmCard card = tv.Vault.AddCard("Part card", EdmCardType.FileCard);
                EdmCmd cmd = tv.Cmd(EdmCmdType.EdmCmd_Card, card, "Export");
                // For a card command: ObjectID1 holds the file, ObjectID2 the parent folder,
                // StrData1 the configuration, StrData2 the path, LongData1 the flag and LongData2
                // the control.
                EdmCmdData[] data = { new EdmCmdData { mlObjectID1 = tv.Part.ID, mlObjectID2 = tv.Projects.ID, mbsStrData1 = "Default", mbsStrData2 = tv.Part.GetLocalPath(0), mlLongData1 = 5, mlLongData2 = 7 } };
                var args = new CardArguments(ref cmd, ref data);
                Assert.Equal(EdmCmdType.EdmCmd_Card, args.CommandType);
                Assert.Same(tv.Vault, args.EpdmVault);
                // The third argument of tv.Cmd ends up here.
                Assert.Equal("Export", args.ButtomCommandName);
                Assert.Equal(card.ID, args.CardId);
                Assert.Equal(EdmCardType.FileCard, args.CardType);
                Assert.Equal(tv.Part.ID, args.FileId);
                Assert.Equal(tv.Projects.ID, args.ParentFolderId);
                // A card command carries no folder ID of its own; the folder comes through
                // ParentFolderId.
                Assert.Equal(0, args.FolderId);
                Assert.Equal(tv.Part.GetLocalPath(0), args.FilePath);
                Assert.Equal("Default", args.ActiveConfigurationName);
                Assert.Equal(5, args.CardFlag);
                Assert.Equal(7, args.ControlId);
                Assert.False(args.IsDataCardUsedInSearchContext);
                // Values can be written only on the "Local" tab of a file card.
                string message;
                // "Default" is not the Local tab, so this is refused with a non-empty reason.
                Assert.False(args.HasUserWriteAccessOnDataCard(out message));
                Assert.NotEqual("", message);
                args.ActiveConfigurationName = "Local";
                Assert.True(args.HasUserWriteAccessOnDataCard(out message));
                // What the add-in sets reaches the host's data.
                args.CardFlag = 3;
                args.ControlId = 9;
                // The setters write through to data[0]: the configuration goes to StrData1, the
                // flag to LongData1 and the control to LongData2.
                Assert.Equal(new object[] { "Local", 3, 9 }, new object[] { data[0].mbsStrData1, data[0].mlLongData1, data[0].mlLongData2 });
            }
        }

        [Fact]
        public void E2_CardArgumentsRules()
        {
            using (var tv = new TestVault())
            {
                // An OK on a card without file or folder is a card in the search result list.
                EdmCard card = tv.Vault.AddCard("Folder card", EdmCardType.FolderCard);
                EdmCmd cmd = tv.Cmd(EdmCmdType.EdmCmd_Card, card, "OK");
                EdmCmdData[] data = { new EdmCmdData() };
                // An empty data item leaves every ID at zero, so the card has neither a file nor a
                // folder.
                Assert.True(new CardArguments(ref cmd, ref data).IsDataCardUsedInSearchContext);
                // Other card commands carry the ids one slot later and the control in the first.
                cmd = tv.Cmd(EdmCmdType.EdmCmd_CardVariableChange, card, "Description");
                // Here ObjectID1 holds the control and ObjectID3 the folder, while the button
                // name, flag and configuration stay empty.
                data = new[] { new EdmCmdData { mlObjectID1 = 12, mlObjectID2 = 0, mlObjectID3 = tv.Projects.ID, mlLongData1 = 5 } };
                var args = new CardArguments(ref cmd, ref data);
                Assert.Equal(12, args.ControlId);
                Assert.Equal(tv.Projects.ID, args.FolderId);
                Assert.Equal("", args.ButtomCommandName);
                Assert.Equal(0, args.CardFlag);
                Assert.Equal("", args.ActiveConfigurationName);
                // The extra object must be a card.
                cmd = tv.Cmd(EdmCmdType.EdmCmd_Card, null, "OK");
                // With no card in mpoExtra the constructor is expected to throw
                // NullReferenceException rather than a clearer exception.
                Assert.Throws<NullReferenceException>(() => new CardArguments(ref cmd, ref data));
            }
        }
    }
}
