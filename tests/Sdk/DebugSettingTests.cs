/*
 * Checks that the debug log settings are stored in and read from the registry, both through
 * DebugSettingDialog and through DebugSettingParameter.Save. xUnit builds a new instance for each
 * test, so the constructor stores logging as off before every test. RunDialog fills in and clicks
 * the modal dialog through Ui.Run and returns its result. The tests then build a fresh
 * DebugSettingParameter to see what was actually written.
 */
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using CylaNor.SDK.Diagnostics;
using CylaNor.SDK.Windows.Forms;
using Xunit;

namespace CylaNor.SDK.Tests
{
    /// <summary>
    /// The settings of the CylaNor.SDK assembly itself live under SOFTWARE\CylaNor\CylaNor.SDK in
    /// HKCU (Mono's registry), which no other test uses; each test starts with logging stored off.
    /// </summary>
    public class DebugSettingTests
    {
        private static readonly System.Reflection.Assembly Owner = typeof(DebugSettingParameter).Assembly;

        public DebugSettingTests() { new DebugSettingParameter(Owner) { IsDebugLogActive = false, IsDebugLogActiveForCurrentUser = true }.Save(); }

        /// <summary>
        /// Ui.Run receives the actions to perform on the shown dialog and the call that shows it.
        /// The result is captured from ShowDialog inside the closure.
        /// </summary>
        private static DialogResult RunDialog(bool activate, string buttonName)
        {
            var dialog = new DebugSettingDialog(new DebugSettingParameter(Owner), "App");
            // The title is fixed text followed by the application name given to the constructor.
            Assert.Equal("Debug log setting - App", dialog.Text);
            DialogResult result = DialogResult.None;
            Ui.Run(dialog, () =>
            {
                Ui.Find<CheckBox>(dialog, "chkActivateDebugLog").Checked = activate;
                Ui.Find<TextBox>(dialog, "txtOutputFolder").Text = Path.GetTempPath();
                // A bare file name: the stored path adds .txt, as the save test shows.
                Ui.Find<TextBox>(dialog, "txtOutputFile").Text = "trace";
                Ui.Find<Button>(dialog, buttonName).PerformClick();
            }, () => result = dialog.ShowDialog());
            return result;
        }

        [Fact]
        public void Dialog_SavesTheSettingToTheRegistryOnSave()
        {
            Assert.Equal(DialogResult.OK, RunDialog(true, "btnSave"));
            var stored = new DebugSettingParameter(Owner);
            Assert.True(stored.IsDebugLogActive);
            Assert.True(stored.IsDebugLogActiveForCurrentUser);
            // Folder and file name are combined into LogFilePath with .txt appended; the temp
            // folder plus trace gives trace.txt in that folder.
            Assert.Equal(Path.Combine(Path.GetTempPath(), "trace.txt"), stored.LogFilePath);
        }

        [Fact]
        public void Dialog_CancelSavesNothingAndSwitchingOffIsStored()
        {
            // Cancel stores nothing, so the off value written by the constructor remains.
            Assert.Equal(DialogResult.Cancel, RunDialog(true, "btnCancel"));
            Assert.False(new DebugSettingParameter(Owner).IsDebugLogActive);

            // The folder does not exist, and the path reads back with the temp folder in its
            // place.
            var parameter = new DebugSettingParameter(Owner) { IsDebugLogActive = true, IsDebugLogActiveForCurrentUser = true, LogFolderPath = "/no/such/folder", LogFileName = "run" };
            parameter.Save();
            Assert.Equal(Path.Combine(Path.GetTempPath(), "run.txt"), new DebugSettingParameter(Owner).LogFilePath);
            // Switching logging off is stored too, not only switching it on.
            parameter.IsDebugLogActive = false;
            parameter.Save();
            Assert.False(new DebugSettingParameter(Owner).IsDebugLogActive);
        }

        [Fact]
        public void Save_OfALogOnForTheUserLeavesTheMachineKeyAsItIs()
        {
            // The key of the test assembly itself, which nothing else uses, spelled as the parameter
            // spells it (Mono's registry caches each spelling apart).
            const string key = @"SOFTWARE\CylaNor\SelbeTia.Tests\";
            string machineFile = Path.Combine(Path.GetTempPath(), "machine.txt");
            try
            {
                // Both hives get Debug on, each with a different file. Saving a parameter read
                // from these keys must write only under HKCU, so the machine values read back
                // unchanged.
                foreach (RegistryKey hive in new[] { Registry.CurrentUser, Registry.LocalMachine })
                {
                    using (RegistryKey stored = hive.CreateSubKey(key))
                    {
                        stored.SetValue("Debug", 1);
                        stored.SetValue("DebugFile", hive == Registry.LocalMachine ? machineFile : Path.Combine(Path.GetTempPath(), "user.txt"));
                    }
                }
                new DebugSettingParameter(typeof(DebugSettingTests).Assembly).Save();
                using (RegistryKey machine = Registry.LocalMachine.OpenSubKey(key))
                {
                    Assert.Equal(1, machine.GetValue("Debug"));
                    Assert.Equal(machineFile, machine.GetValue("DebugFile"));
                }
            }
            finally
            {
                // With false, DeleteSubKeyTree does not throw when the key is absent, so cleanup
                // works even if setup stopped part way.
                Registry.CurrentUser.DeleteSubKeyTree(key, false);
                Registry.LocalMachine.DeleteSubKeyTree(key, false);
            }
        }
    }
}
