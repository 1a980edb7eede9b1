/*
 * Tests drive the SelbeTia add-in through a Host fixture that sends PDM commands as the vault
 * would, while handlers registered on Dialogs fill in and close each form as it opens. The tests
 * then check vault messages, the stored configuration and task values. xUnit builds a new
 * instance, and so a new Host, for every test. Dispose puts the shared export items file back as
 * it was. Many tests only reach as far as the licence check. Refused and NotPermitted tell which
 * of the two stops an export run reached: the licence check or the permission check.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CylaNor.SDK.Diagnostics;
using CylaNor.SDK.EPDM.AddIn;
using CylaNor.SDK.Windows.Forms;
using EdmLib;
using PowerWorks.PWBom.Interface;
using PowerWorksLibrary;
using Xunit;

namespace SelbeTia.Tests
{
    /// <summary>
    /// The jobs A1-A14 of the SelbeTia add-in, sent through OnCmd as the PDM host sends them, and
    /// the rules they rest on. The export library's items file is set per test and put back after.
    /// </summary>
    public class SelbeTiaTests : IDisposable
    {
        /// <summary>
        /// All tests share this one file, which is why its bytes are saved when the instance is
        /// built and restored in Dispose.
        /// </summary>
        static readonly string ItemsFile = Path.Combine(CONSTANTS.DataFolder, "ExportItems.xml");
        /// <summary>
        /// Read before any test body runs WriteItems; null means the file did not exist, and
        /// Dispose then deletes whatever the test wrote.
        /// </summary>
        readonly byte[] savedItems = File.Exists(ItemsFile) ? File.ReadAllBytes(ItemsFile) : null;
        readonly Host host = new Host();

        public void Dispose()
        {
            host.Dispose();
            if (savedItems != null) File.WriteAllBytes(ItemsFile, savedItems); else File.Delete(ItemsFile);
        }

        static void WriteItems(params string[] names)
        {
            // One "ExportItem" table with a single Name column, one row per name in order; the
            // options grid and the task setup page then show these rows as the export items.
            var table = new DataTable("ExportItem");
            table.Columns.Add("Name");
            foreach (string name in names) table.Rows.Add(name);
            table.WriteXml(ItemsFile);
        }

        static string[] ReadItems()
        {
            // Reads the items through the export library's own loader instead of parsing the XML,
            // so A12 checks what the library itself sees.
            return new icPWBom(null, false).PWBom.config.Select(i => i.Name).ToArray();
        }

        /// <summary>Types a name into the grid's empty last row and moves to the first row, as a user adds an item.</summary>
        static void TypeNewItem(DataGridView grid, string name)
        {
            // Moving the current cell to row 0 commits the edit, which turns the new row into a
            // real row and leaves a fresh empty row below it.
            grid.CurrentCell = grid.Rows[grid.NewRowIndex].Cells["Name"];
            grid.BeginEdit(true);
            grid.EditingControl.Text = name;
            grid.CurrentCell = grid.Rows[0].Cells["Name"];
        }

        bool Refused()
        {
            // Both parts must be in one message: the export passed the permission check and
            // stopped at the missing licence.
            return host.Vault.Messages.Any(m => m.Contains("PWBom could not be executed") && m.Contains(CONSTANTS.sNoLicense));
        }

        bool NotPermitted()
        {
            // 'alice' is the vault's logged-in user in this fixture, so this message means the
            // permission check stopped the export.
            return host.Vault.Messages.Any(m => m.Contains("You 'alice' are not permitted to execute this add-in."));
        }

        [Fact]
        public void A1_Load_GivesInfoAndRegistersHooksAndMenus()
        {
            Assert.Equal("SelbeTia", host.Info.mbsAddInName);
            Assert.StartsWith("Exports BOM", host.Info.mbsDescription);
            Assert.Equal(2500, host.Info.mlAddInVersion);
            Assert.False(string.IsNullOrEmpty(host.Info.mbsCompany));
            // The hooks are compared as one joined string, so their registration order counts as
            // well as their names.
            Assert.Equal("EdmCmd_Menu, EdmCmd_PostState, EdmCmd_CardButton, EdmCmd_TaskSetup, EdmCmd_TaskSetupButton, EdmCmd_TaskRun",
                string.Join(", ", host.CmdMgr.Hooks));
            Assert.Equal(new[] { "About", "Debug log", "BOM export", "Options", "License", "PWBom license", "Settings", "Permissions", "Variable mapping" },
                host.CmdMgr.Commands.Select(c => c.MenuString));
            // Equal counts mean no two menu commands share a CmdID.
            Assert.Equal(host.CmdMgr.Commands.Count, host.CmdMgr.Commands.Select(c => c.CmdID).Distinct().Count());
        }

        [Fact]
        public void A2_About_ShowsTheAboutBox()
        {
            // The handler presses OK as soon as the About form appears; Shown records the type
            // name of each form that was shown.
            using (var dialogs = new Dialogs().On<AboutDialog>(f => Dialogs.Click(f, "btnOk")))
            {
                Assert.Equal(0, host.Menu("About").mbCancel);
                Assert.Equal(new[] { "AboutDialog" }, dialogs.Shown);
            }
        }

        [Fact]
        public void A3_DebugLog_SavesToTheRegistryAndTheAddInWritesItsLog()
        {
            string logFile = Path.Combine(host.Vault.RootFolderPath, "selbetia-log.txt");
            try
            {
                using (new Dialogs().On<DebugSettingDialog>(f =>
                {
                    // The debug fields sit inside a child control, so they are looked up on it
                    // rather than on the form.
                    Control setting = Dialogs.Get<Control>(f, "ctrDebugSetting");
                    Dialogs.Get<CheckBox>(setting, "chkActivateDebugLog").Checked = true;
                    Dialogs.Get<TextBox>(setting, "txtOutputFolder").Text = host.Vault.RootFolderPath;
                    Dialogs.Get<TextBox>(setting, "txtOutputFile").Text = "selbetia-log.txt";
                    Dialogs.Click(f, "btnSave");
                }))
                {
                    host.Menu("Debug log");
                }
                // A fresh DebugSettingParameter reads the setting back, so this proves the Save
                // button stored it.
                Assert.True(new DebugSettingParameter(typeof(SelbeTia).Assembly).IsDebugLogActive);
                // A second menu command after the setting is saved gives the add-in something to
                // write under the new log settings.
                host.Menu("License");
            }
            finally
            {
                // Logging is switched off and re-initialised even when an assert fails, so later
                // tests do not keep writing to the file; the file is read only after that.
                new DebugSettingParameter(typeof(SelbeTia).Assembly) { IsDebugLogActive = false }.Save();
                AddInLog.InitializeAddInLog(typeof(SelbeTia).Assembly, false);
            }
            Assert.Contains("OnMenuEventHandler", File.ReadAllText(logFile));
        }

        [Fact]
        public void A4_Settings_OkSavesHideDialogsToTheVault()
        {
            using (new Dialogs().On<FormSettings>(f =>
            {
                Dialogs.Get<CheckBox>(f, "hideDialogsCheckBox").Checked = true;
                Dialogs.Click(f, "okButton");
            }))
            {
                host.Menu("Settings");
            }
            Assert.True(host.Stored.bHideDialogs);
            // Only the checked box changes; the other flag keeps its default of false.
            Assert.False(host.Stored.bHideBomExportMenu);
        }

        [Fact]
        public void A5_Permissions_ListsUsersAndGroupsAndSavesTheAllowedOnOk()
        {
            using (new Dialogs().On<FormPermissions>(f =>
            {
                var users = Dialogs.Get<ListBox>(f, "lstAllUsers");
                // Trace: both users are added, so the allowed list is [alice, Bob]; alice at index
                // 0 is then removed, leaving Bob.
                Assert.Equal(new[] { "alice", "Bob" }, users.Items.Cast<string>());
                users.SetSelected(0, true);
                users.SetSelected(1, true);
                Dialogs.Click(f, "btnAddUser");
                var allowed = Dialogs.Get<ListBox>(f, "lstAllowedUsers");
                // Adding may leave items selected in the allowed list, so the selection is cleared
                // first to remove only index 0.
                allowed.ClearSelected();
                allowed.SetSelected(0, true);
                Dialogs.Click(f, "btnRemoveUser");
                // The group lists are on the second tab; the first group, "Engineering", is the
                // one added.
                Dialogs.Get<TabControl>(f, "tabControl").SelectedIndex = 1;
                Dialogs.Get<ListBox>(f, "lstAllGroups").SetSelected(0, true);
                Dialogs.Click(f, "btnAddUserGroup");
                Dialogs.Click(f, "btnOk");
            }))
            {
                host.Menu("Permissions");
            }
            Assert.Equal(new[] { "Bob" }, host.Stored.allowedUsers);
            Assert.Equal(new[] { "Engineering" }, host.Stored.allowedGroups);
        }

        [Fact]
        public void Permissions_KeysOtherThanDeleteKeepTheSelectionAndDeleteRemovesIt()
        {
            // Two users and two groups are stored up front, so the dialog opens with two rows in
            // each allowed list.
            host.Stored = new SelbeTia_Configuration { allowedUsers = { "alice", "Bob" }, allowedGroups = { "Engineering", "Purchasing" } };
            // OnKeyDown is protected, so it is called through reflection to feed a key to the list
            // without a real keyboard.
            Action<ListBox, Keys> press = (list, key) =>
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new KeyEventArgs(key) });
            using (new Dialogs().On<FormPermissions>(f =>
            {
                Dialogs.Get<TabControl>(f, "tabControl").SelectedIndex = 1;
                foreach (var list in new[] { Dialogs.Get<ListBox>(f, "lstAllowedUsers"), Dialogs.Get<ListBox>(f, "lstAllowedGroups") })
                {
                    list.SetSelected(0, true);
                    list.SetSelected(1, true);
                    press(list, Keys.ShiftKey);
                    press(list, Keys.Down);
                    // Shift and Down must leave the two-item selection as it was.
                    Assert.Equal(new[] { 0, 1 }, list.SelectedIndices.Cast<int>());
                    list.ClearSelected();
                    list.SetSelected(0, true);
                    // Delete removes only the selected index 0, so alice and Engineering go and
                    // Bob and Purchasing stay.
                    press(list, Keys.Delete);
                }
                Dialogs.Click(f, "btnOk");
            }))
            {
                host.Menu("Permissions");
            }
            Assert.Equal(new[] { "Bob" }, host.Stored.allowedUsers);
            Assert.Equal(new[] { "Purchasing" }, host.Stored.allowedGroups);
        }

        [Fact]
        public void A6_VariableMapping_EditsTheMappingsAndSavesThemOnOk()
        {
            using (new Dialogs().On<FormVariableMapping>(f =>
            {
                var grid = Dialogs.Get<DataGridView>(f, "grid");
                // The Target column offers only these two choices.
                Assert.Equal(new[] { "Description", "Number" }, ((DataGridViewComboBoxColumn)grid.Columns["Target"]).Items.Cast<string>());
                int row = grid.Rows.Add();
                grid.Rows[row].Cells["Source"].Value = "Drawing no.";
                grid.Rows[row].Cells["SourceType"].Value = "Text";
                grid.Rows[row].Cells["Target"].Value = "Number";
                Dialogs.Click(f, "btnOk");
            }))
            {
                host.Menu("Variable mapping");
            }
            // The mapping is stored under its target name.
            var mapping = host.Stored.variableMapping["Number"];
            Assert.Equal("Drawing no.", mapping.Source);
            Assert.Equal(FormVariableMapping.MappingVariable.eSourceType.Text, mapping.SourceType);
        }

        [Fact]
        public void A7_BomExport_ForAnAllowedUserEndsAtTheLicenceRefusal()
        {
            // alice is the logged-in user, so the export passes the permission check and stops at
            // the licence refusal; the menu result is still not cancelled.
            host.Stored = new SelbeTia_Configuration { allowedUsers = { "alice" } };
            Assert.Equal(0, host.Menu("BOM export", true).mbCancel);
            Assert.True(Refused());
        }

        [Theory]
        [InlineData("ALICE", "", true)]
        [InlineData("", "Engineering", true)]
        [InlineData("Bob", "Purchasing", false)]
        public void BomExport_OnlyAllowedUsersIgnoringCaseOrMembersOfAllowedGroupsPass(string user, string group, bool passes)
        {
            // The logged-in user joins the first group, "Engineering". Trace: "ALICE" matches
            // alice without regard to case; an empty user with Engineering passes by membership;
            // Bob and Purchasing fail, giving NotPermitted instead.
            host.Vault.Groups[0].Members.Add(host.Vault.LoggedInUser);
            host.Stored = new SelbeTia_Configuration { allowedUsers = { user }, allowedGroups = { group } };
            host.Menu("BOM export", true);
            Assert.Equal(passes, Refused());
            Assert.Equal(!passes, NotPermitted());
        }

        [Fact]
        public void HideDialogs_LeavesOutEveryMessage()
        {
            // The first run is not permitted and the second is refused for the licence, yet with
            // bHideDialogs set neither run nor the License menu adds a message.
            host.Stored = new SelbeTia_Configuration { bHideDialogs = true };
            host.Menu("BOM export", true);
            host.Stored = new SelbeTia_Configuration { bHideDialogs = true, allowedUsers = { "alice" } };
            host.Menu("BOM export", true);
            host.Menu("License");
            Assert.Empty(host.Vault.Messages);
        }

        [Fact]
        public void A8_PostState_ARefusedRunCancelsTheTransition()
        {
            int folder = host.Part.Folders[0].ID;
            // With no allowed users the run is stopped without a message, yet the state change is
            // still cancelled with -1.
            Assert.Equal(-1, host.Send(EdmCmdType.EdmCmd_PostState, 0, "", null, host.PartData(7, folder)).mbCancel);
            Assert.Empty(host.Vault.Messages);

            host.Stored = new SelbeTia_Configuration { allowedUsers = { "alice" } };
            // Once the run is allowed it reaches the licence refusal, which also cancels the
            // change.
            Assert.Equal(-1, host.Send(EdmCmdType.EdmCmd_PostState, 0, "", null, host.PartData(7, folder)).mbCancel);
            Assert.True(Refused());
        }

        [Theory]
        [InlineData("SELBETIA,Parts list,Purchase list", true)]
        [InlineData("SelbeTia", true)]
        [InlineData("Other,SelbeTia", false)]
        public void A9_CardButton_RunsTheExportOnlyForTheAddInsPrefix(string command, bool runs)
        {
            // The first comma-separated token must be the add-in's name: "SELBETIA" matches
            // without regard to case and "SelbeTia" alone matches, while "Other,SelbeTia" does
            // not. mbCancel stays 0 in every case.
            host.Stored = new SelbeTia_Configuration { allowedUsers = { "alice" } };
            var cmd = host.Send(EdmCmdType.EdmCmd_CardButton, 0, command, null, host.PartData(0, host.Part.Folders[0].ID));
            Assert.Equal(0, cmd.mbCancel);
            Assert.Equal(runs, Refused());
        }

        [Fact]
        public void A10_TaskSetup_ListsTheItemsReloadsThemThroughOptionsAndStoresTheSelectionOnOk()
        {
            WriteItems("Parts list", "Purchase list");
            var task = host.Vault.AddTask("PWBom");
            // The saved selection should come back checked on the setup page.
            task.SetValEx("SelectedConfigItems", "Purchase list");
            host.Send(EdmCmdType.EdmCmd_TaskSetup, 0, "", task);

            // Setup adds exactly one menu command and one page.
            Assert.Equal("Options", task.MenuCmds.Single().mbsMenuString);
            var page = (SelectConfigExportItem)task.SetupPages.Single().mpoPageImpl;
            Assert.Equal(new[] { "Purchase list" }, page.clbConfigItems.CheckedItems.Cast<string>());

            // The page is hosted in a shown form so its button can be clicked; the handler picks
            // the options dialog by its title, since its type is a plain Form.
            using (var window = new Form())
            using (new Dialogs().On<Form>(f =>
            {
                TypeNewItem(Dialogs.Get<DataGridView>(f, "exportItemsGrid"), "Drawing list");
                Dialogs.Click(f, "okButton");
            }, f => f.Text == "PWBom options"))
            {
                window.Controls.Add(page);
                window.Show();
                Dialogs.Click(page, "btConfigOptions");
                // Detaching the page before the window is disposed keeps it alive for the asserts
                // below.
                window.Controls.Clear();
            }
            // The reloaded list ends with the typed item, and "Purchase list" stays checked;
            // checking index 0 then yields "Parts list,Purchase list".
            Assert.Equal(new[] { "Parts list", "Purchase list", "Drawing list" }, page.clbConfigItems.Items.Cast<string>());
            page.clbConfigItems.SetItemChecked(0, true);

            // The page button arrives as the enum's integer value written as text.
            host.Send(EdmCmdType.EdmCmd_TaskSetupButton, 0, ((int)EdmPageButton.EdmPbut_OK).ToString(), task);
            Assert.Equal("Parts list,Purchase list", task.GetValEx("SelectedConfigItems"));
        }

        [Theory]
        [InlineData(null, "Parts list,Purchase list")]
        [InlineData("", "Parts list,Purchase list")]
        [InlineData("Gone", "Parts list,Purchase list")]
        [InlineData("Purchase list,Gone", "Purchase list")]
        public void TaskSetup_ChecksTheSavedSelectionAndAllWhenNoneIsSaved(string saved, string checkedItems)
        {
            // Trace: null or "" checks every item; "Gone" matches nothing and also checks every
            // item; "Purchase list,Gone" checks only the known name.
            WriteItems("Parts list", "Purchase list");
            var task = host.Vault.AddTask("PWBom");
            if (saved != null) task.SetValEx("SelectedConfigItems", saved);
            host.Send(EdmCmdType.EdmCmd_TaskSetup, 0, "", task);
            var page = (SelectConfigExportItem)task.SetupPages.Single().mpoPageImpl;
            Assert.Equal(checkedItems, string.Join(",", page.clbConfigItems.CheckedItems.Cast<string>()));

            // Cancel leaves the stored value exactly as it was, including null.
            host.Send(EdmCmdType.EdmCmd_TaskSetupButton, 0, ((int)EdmPageButton.EdmPbut_Cancel).ToString(), task);
            Assert.Equal(saved, task.GetValEx("SelectedConfigItems"));
        }

        [Fact]
        public void A11_TaskRun_ReadsTheSelectionReportsProgressAndFailsOnTheRefusal()
        {
            host.Stored = new SelbeTia_Configuration { allowedUsers = { "alice" } };
            var task = host.Vault.AddTask("PWBom");
            task.SetValEx("SelectedConfigItems", "Parts list");
            var run = new EdmTaskInstance(task);
            // Trace: the run is marked Running, shows "PWBom is running...", reaches the licence
            // refusal, shows "No actions made" and ends DoneFailed.
            host.Send(EdmCmdType.EdmCmd_TaskRun, 0, "", run, host.PartData(host.Part.Folders[0].ID, 0));
            Assert.Equal("EdmTaskStat_Running, EdmTaskStat_DoneFailed", string.Join(", ", run.Statuses));
            Assert.Equal(new[] { "PWBom is running...", "No actions made" }, run.ProgressTexts);
            Assert.True(Refused());
        }

        [Fact]
        public void A12_Options_EditsTheExportItemsAndReadsThemBack()
        {
            WriteItems("Parts list");
            using (new Dialogs().On<Form>(f =>
            {
                var grid = Dialogs.Get<DataGridView>(f, "exportItemsGrid");
                // Trace: the existing row is renamed to "Parts" and a new row is typed, so the
                // library reads back two items in grid order.
                grid.Rows[0].Cells["Name"].Value = "Parts";
                TypeNewItem(grid, "Purchase list");
                Dialogs.Click(f, "okButton");
            }, f => f.Text == "PWBom options"))
            {
                host.Menu("Options");
            }
            Assert.Equal(new[] { "Parts", "Purchase list" }, ReadItems());
        }

        [Fact]
        public void A13_License_ReportsThatNoLicenceIsAvailable()
        {
            host.Menu("License");
            // Exactly one message is expected: the add-in's title, then the no-licence text.
            Assert.Equal(host.AddIn.Info.Title + ": " + CONSTANTS.sNoLicense, host.Vault.Messages.Single());
        }

        [Fact]
        public void A14_PWBomLicense_ReportsThatNoLicenceIsAvailable()
        {
            host.Menu("PWBom license");
            Assert.Equal(host.AddIn.Info.Title + ": " + CONSTANTS.sNoLicense, host.Vault.Messages.Single());
        }

        [Fact]
        public void Cancel_PutsBackTheStoredConfigurationForTheNextRun()
        {
            // One mapping is stored so the Cancel test can show that removing it in the grid does
            // not stick.
            host.Stored = new SelbeTia_Configuration { variableMapping = { ["Number"] = new FormVariableMapping.MappingVariable { Source = "x", Target = "Number" } } };
            using (new Dialogs()
                .On<FormPermissions>(f =>
                {
                    // In the permissions dialog the first user is added and then dropped by
                    // Cancel; in the mapping dialog the only row is removed and then dropped by
                    // Cancel.
                    Dialogs.Get<ListBox>(f, "lstAllUsers").SetSelected(0, true);
                    Dialogs.Click(f, "btnAddUser");
                    Dialogs.Click(f, "btnCancel");
                })
                .On<FormVariableMapping>(f =>
                {
                    var grid = Dialogs.Get<DataGridView>(f, "grid");
                    grid.Rows.RemoveAt(0);
                    Dialogs.Click(f, "btnCancel");
                }))
            {
                host.Menu("Permissions");
                host.Menu("Variable mapping");
            }
            // Because Cancel kept no users, the next export run stops at the permission check.
            Assert.Empty(host.Stored.allowedUsers);
            host.Menu("BOM export", true);
            Assert.True(NotPermitted());
            using (new Dialogs().On<FormVariableMapping>(f =>
            {
                // One real row, not counting the empty new row, proves the earlier removal was
                // discarded; OK then saves it unchanged, so Source is still "x".
                Assert.Equal(1, Dialogs.Get<DataGridView>(f, "grid").Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
                Dialogs.Click(f, "btnOk");
            }))
            {
                host.Menu("Variable mapping");
            }
            Assert.Equal("x", host.Stored.variableMapping["Number"].Source);
        }
    }
}
