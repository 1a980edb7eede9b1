/*
 * Tests conversion tasks end to end: running a conversion, mapping card variables, expanding
 * output path placeholders, and the task setup pages. TextConvertTask is the smallest subclass.
 * The base calls its ConvertFile for each output path it wants written, and the subclass records
 * every path. Settings reach a task as values under "name@TaskName" keys written by Store, with
 * mappings serialised as JSON. A run is driven by a TaskRun command that carries an
 * EdmTaskInstance, while the pages take TaskSetup or TaskDetails commands. Shown hosts a page in a
 * visible form and fails the test if any unanswered dialog appeared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EdmLib;
using Newtonsoft.Json;
using CylaNor.SDK.Collections;
using CylaNor.SDK.EPDM.Windows.Forms;
using Xunit;

namespace CylaNor.SDK.EPDM.Tests
{
    /// <summary>A conversion task as a caller writes it: its converter writes a text file.</summary>
    public class TextConvertTask : ConvertTaskBase
    {
        /// <summary>
        /// Paths in the order they were written. The tests count these to learn how many outputs
        /// the base produced.
        /// </summary>
        public readonly List<string> Converted = new List<string>();

        public TextConvertTask(ref EdmCmd poCmd) : base(ref poCmd)
        {
        }

        /// <summary>
        /// This converter always succeeds with an empty message, so any failure in these tests
        /// comes from the base class.
        /// </summary>
        protected override bool ConvertFile(string sourceFilePath, string outputFilePath, out string errorMessage)
        {
            errorMessage = "";
            File.WriteAllText(outputFilePath, "converted " + Path.GetFileName(sourceFilePath));
            Converted.Add(outputFilePath);
            return true;
        }
    }

    public class TaskTests
    {
        /// <summary>
        /// The source is either one of the mapping's negative constants or a real variable id.
        /// Options carries free text or a date format.
        /// </summary>
        private static FileCardPageVariableMapping Mapping(int source, EdmVariable destination, string options = null)
        {
            return new FileCardPageVariableMapping { SourceVariableId = source, DestinationVariableId = destination.ID, Options = options };
        }

        private static void Store(EdmTaskProperties task, string name, object value)
        {
            task.Values[name + "@" + task.TaskName] = value;
        }

        [Fact]
        public void E13_ConversionTaskConvertsChecksInMapsVariablesAndLogsErrors()
        {
            using (var tv = new TestVault())
            {
                EdmTaskProperties task = tv.Vault.AddTask("Convert");
                // With the part and configuration Default, this expands to
                // Projects/PDF/part_Default.txt in the vault.
                Store(task, "OutputFileDetails.PrimaryOutputPath", "<Path>\\PDF\\<Filename>_<Configuration>");
                Store(task, "OutputFileDetails.SecondaryOutputPath", tv.Dir + "\\Out\\<Filename>");
                Store(task, "OutputFileDetails.ErrorLogFolder", "\\Logs\\");
                // The file name mapping puts "part" into Description. Free text "7" goes into
                // Number.
                var mappings = new SortedBindingList<FileCardPageVariableMapping> { Mapping(FileCardPageVariableMapping.SourceFileName, tv.Description), Mapping(FileCardPageVariableMapping.FreeText, tv.Number, "7") };
                Store(task, "VariableMapping", JsonConvert.SerializeObject(mappings));
                tv.Part.Configurations.Add("Default");
                var run = new EdmTaskInstance(task);
                EdmCmd cmd = tv.Cmd(EdmCmdType.EdmCmd_TaskRun, run);
                var convert = new TextConvertTask(ref cmd) { OutputFileExtension = ".txt", CheckInComment = "converted" };
                // Three items. The part with configuration Default is converted. Id 99999 does not
                // exist and ends up in the log. The assembly yields no conversion, since Converted
                // ends with only the part's two outputs.
                EdmCmdData[] data =
                {
                    new EdmCmdData { mlObjectID1 = tv.Part.ID, mlObjectID2 = tv.Projects.ID, mlLongData1 = 1, mlLongData2 = 1, mbsStrData1 = "part.sldprt", mbsStrData2 = "Default" },
                    new EdmCmdData { mlObjectID1 = 99999, mlLongData1 = 1, mbsStrData1 = "gone.sldprt" },
                    new EdmCmdData { mlObjectID1 = tv.Assembly.ID, mlObjectID2 = tv.Projects.ID, mlLongData1 = 0, mbsStrData1 = "asm.sldasm" },
                };
                // False because one item failed. The part is still converted and checked in.
                Assert.False(convert.Run(ref data));

                // The vault output is added with its card values and a reference to its source, and checked in.
                var output = (EdmFile)tv.Vault.GetFileFromPath(tv.PdmPath("Projects/PDF/part_Default.txt"), out _);
                Assert.Equal("converted part.sldprt", File.ReadAllText(output.GetLocalPath(0)));
                Assert.Equal("part", output.GetValue("Description", ""));
                Assert.Equal("7", output.GetValue("Number", ""));
                Assert.Same(tv.Part, output.CustomReferences.Single());
                Assert.False(output.IsLocked);
                // The first check-in gives version 1 and leaves the file unlocked.
                Assert.Equal(1, output.CurrentVersion);
                // The output outside the vault is only written.
                Assert.Equal("converted part.sldprt", File.ReadAllText(Path.Combine(tv.Dir, "Out", "part.txt")));
                Assert.Equal(2, convert.Converted.Count);
                // Three status reports are expected, ending in DoneFailed, with the progress
                // position at 4 and "Task started." as the first progress text.
                Assert.Equal(new List<EdmTaskStatus> { EdmTaskStatus.EdmTaskStat_Running, EdmTaskStatus.EdmTaskStat_Running, EdmTaskStatus.EdmTaskStat_DoneFailed }, run.Statuses);
                Assert.Equal(4, run.ProgressPos);
                Assert.Equal("Task started.", run.ProgressTexts[0]);
                // The error log lies in the vault, named after the run, and is checked in.
                var log = (EdmFile)tv.Vault.GetFileFromPath(tv.PdmPath("Logs/" + run.InstanceGUID + ".log"), out _);
                Assert.False(log.IsLocked);
                Assert.Contains("99999", File.ReadAllText(log.GetLocalPath(0)));

                // A second run makes a new version of the output.
                data = new[] { data[0] };
                // Only the good item is run again. The extension "txt" without a dot still names
                // the same file, so the output gets version 2 and the run ends DoneOK.
                Assert.True(new TextConvertTask(ref cmd) { OutputFileExtension = "txt" }.Run(ref data));
                Assert.Equal(2, output.CurrentVersion);
                Assert.Equal(EdmTaskStatus.EdmTaskStat_DoneOK, run.Statuses.Last());
            }
        }

        [Fact]
        public void E13_OutputsCheckedOutElsewhereAreRefused()
        {
            using (var tv = new TestVault())
            {
                EdmTaskProperties task = tv.Vault.AddTask("Convert");
                Store(task, "OutputFileDetails.PrimaryOutputPath", "<Path>\\<Filename>");
                // A full local path puts the log outside the vault, where it is read straight from
                // disk.
                Store(task, "OutputFileDetails.ErrorLogFolder", tv.Dir + "\\Logs");
                EdmFile existing = tv.Vault.AddFileAt("Projects/part.txt");
                // Bob checks out the target file, then Alice runs the task, so the output is
                // locked by a different user.
                tv.Vault.LoggedInUser = tv.Bob;
                existing.LockFile(tv.Projects.ID, 0);
                tv.Vault.LoggedInUser = tv.Alice;
                var run = new EdmTaskInstance(task);
                EdmCmd cmd = tv.Cmd(EdmCmdType.EdmCmd_TaskRun, run);
                EdmCmdData[] data = { new EdmCmdData { mlObjectID1 = tv.Part.ID, mlObjectID2 = tv.Projects.ID, mlLongData1 = 1, mlLongData2 = 1, mbsStrData1 = "part.sldprt", mbsStrData2 = "" } };
                var convert = new TextConvertTask(ref cmd) { OutputFileExtension = "txt" };
                // The output is refused before ConvertFile is called, so nothing is converted and
                // the log gives the reason.
                Assert.False(convert.Run(ref data));
                Assert.Empty(convert.Converted);
                string log = File.ReadAllText(Path.Combine(tv.Dir, "Logs", run.InstanceGUID + ".log"));
                Assert.Contains("is checked out by a different user", log);
            }
        }

        [Fact]
        public void E13_VariableMappingsGiveTheirValues()
        {
            using (var tv = new TestVault())
            {
                tv.Part.AddRevision("A", 1);
                tv.Part.State = tv.Wip;
                tv.Part.SetValue("Number", "Default", 12);
                int folderId = tv.Projects.ID;
                // The result pairs the destination variable's name with the value. The folder can
                // be passed as an object or, below, as an id.
                Assert.Equal(new KeyValuePair<string, string>("Description", "part"), Mapping(FileCardPageVariableMapping.SourceFileName, tv.Description).GetResult(tv.Part, tv.Projects));
                // The expected value is the folder's local path with a trailing separator,
                // compared after turning backslashes into the platform separator.
                Assert.Equal(tv.Projects.LocalPath + Path.DirectorySeparatorChar, Mapping(FileCardPageVariableMapping.SourceFilePath, tv.Description).GetResult(tv.Part, folderId).Value.Replace('\\', Path.DirectorySeparatorChar));
                Assert.Equal("1", Mapping(FileCardPageVariableMapping.SourceFileVersion, tv.Description).GetResult(tv.Part, folderId).Value);
                Assert.Equal("A", Mapping(FileCardPageVariableMapping.SourceFileRevision, tv.Description).GetResult(tv.Part, folderId).Value);
                Assert.Equal("WIP", Mapping(FileCardPageVariableMapping.SourceFileWorkflowState, tv.Description).GetResult(tv.Part, folderId).Value);
                // Options serves as the date format, so only the year is compared.
                Assert.Equal(DateTime.Now.ToString("yyyy"), Mapping(FileCardPageVariableMapping.ConversionDateTime, tv.Description, "yyyy").GetResult(tv.Part, folderId).Value);
                // A variable source reads that variable in the given configuration. Another
                // configuration has no value and gives "".
                Assert.Equal("12", Mapping(tv.Number.ID, tv.Description).GetResult(tv.Part, folderId, "Default").Value);
                Assert.Equal("", Mapping(tv.Number.ID, tv.Description).GetResult(tv.Part, folderId, "Other").Value);
                // The file card page offers the source configuration too.
                Assert.Equal("Default", Mapping(FileCardPageVariableMapping.SourceConfiguration, tv.Description).GetResult(tv.Part, folderId, "Default").Value);
            }
        }

        [Fact]
        public void E13_OutputPathPlaceholders()
        {
            using (var tv = new TestVault())
            {
                EdmTaskProperties task = tv.Vault.AddTask("Convert");
                // The example path is built from the given sample values: the name Bracket, the
                // extension .SLDPRT and the configuration Default.
                var settings = new OutputFileDetailsPageSettings(task, tv.Vault.RootFolderPath, "pdf", "Bracket", ".SLDPRT", "Default");
                settings.PrimaryOutputPath = "<VaultPath>\\<Filename>_<EXTENSION>_<Configuration>_<Revision>_<Var:Number>_<Today:yyyy>..";
                string root = tv.Vault.RootFolderPath + "\\";
                // In the example, the revision shows as A, variables show as [Name], Today uses
                // its format, and the trailing dots are dropped before ".pdf".
                Assert.Equal(root + "Bracket_SLDPRT_Default_A_[Number]_" + DateTime.Now.Year + ".pdf", settings.GetPrimaryOutputPathExample());
                tv.Part.SetValue("Number", "", "4/2");
                tv.Part.AddRevision("B", 1);
                settings.OutputFileExtension = ".pdf";
                // For the real part, the extension is "sldprt", the empty configuration gives an
                // empty field, the latest revision B is used, and the "/" in "4/2" becomes a
                // space.
                Assert.Equal(root + "part_sldprt__B_4 2_" + DateTime.Now.Year + ".pdf", settings.GetPrimaryOutputPath(tv.Part, tv.Projects.ID, ""));
                // An unset secondary path gives the empty string.
                Assert.Equal("", settings.GetSecondaryOutputPath(tv.Part, tv.Projects.ID, ""));
                // Regex characters in placeholders and "$" in values are taken as they stand.
                tv.Vault.AddVariable("Weight (kg)");
                tv.Part.SetValue("Weight (kg)", "", "12");
                tv.Part.SetValue("Description", "", "$0.50");
                settings.PrimaryOutputPath = "<VaultPath>\\<Var:Weight (kg)>_<Var:Description>";
                Assert.Equal(root + "12_$0.50.pdf", settings.GetPrimaryOutputPath(tv.Part, tv.Projects.ID, ""));
                Assert.Equal(root + "[Weight (kg)]_[Description].pdf", settings.GetPrimaryOutputPathExample());
                settings.PrimaryOutputPath = "<VaultPath>\\<Today:(yyyy)>";
                string example = null;
                // The call runs on a background thread joined with a timeout, so a hang on
                // "(yyyy)" fails the test instead of blocking the run.
                var thread = new System.Threading.Thread(() => example = settings.GetPrimaryOutputPathExample()) { IsBackground = true };
                thread.Start();
                Assert.True(thread.Join(10000));
                Assert.Equal(root + "(" + DateTime.Now.Year + ").pdf", example);

                // Only valid paths are stored.
                string error;
                settings.PrimaryOutputPath = "<Path>\\<Unknown>";
                settings.SecondaryOutputPath = "C:\\a:b";
                Assert.False(settings.StoreData(out error, task));
                // The unknown placeholder and the colon inside the path each give one error line.
                Assert.Equal(2, error.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Length);
                settings.PrimaryOutputPath = "";
                Assert.False(settings.StoreData(out error, task));
                // Failed stores leave the task's values untouched, so still nothing is stored.
                Assert.Empty(task.Values);
                settings.PrimaryOutputPath = "C:\\Out\\<Filename>";
                settings.SecondaryOutputPath = "";
                settings.CreateReference = false;
                Assert.True(settings.StoreData(out error, task));
                // CreateReference false survives the round trip through the task and is read back
                // by an instance-based settings object.
                Assert.False(new OutputFileDetailsPageSettings(new EdmTaskInstance(task), tv.Vault.RootFolderPath, "").CreateReference);
            }
        }

        [Fact]
        public void E13_OutputPathKeepsTheLeadingBackslashesOfAUncPath()
        {
            using (var tv = new TestVault())
            {
                var settings = new OutputFileDetailsPageSettings(tv.Vault.AddTask("Convert"), tv.Vault.RootFolderPath, "pdf") { PrimaryOutputPath = "\\\\srv\\share\\<Filename>" };
                // The example fills the name with "Part" while the real file gives "part". The two
                // leading backslashes stay in both.
                Assert.Equal("\\\\srv\\share\\Part.pdf", settings.GetPrimaryOutputPathExample());
                Assert.Equal("\\\\srv\\share\\part.pdf", settings.GetPrimaryOutputPath(tv.Part, tv.Projects.ID, ""));
            }
        }

        /// <summary>Shows a task setup page in a form, as the host does, while the action runs.</summary>
        private static void Shown(Control page, Action action)
        {
            // A DialogAnswer without buttons records any dialog that opens during the action as
            // unexpected.
            using (var form = new Form())
            using (var unexpected = new DialogAnswer())
            {
                form.Controls.Add(page);
                form.Show();
                action();
                form.Close();
                Assert.Empty(unexpected.Seen);
            }
        }

        private static T Find<T>(Control page, string name) where T : Control
        {
            // Searches all nested controls and requires exactly one control with that name.
            return (T)page.Controls.Find(name, true).Single();
        }

        [Fact]
        public void E14_OutputFileDetailsPageStoresItsSettingsInTheTask()
        {
            using (var tv = new TestVault())
            {
                EdmTaskProperties task = tv.Vault.AddTask("Convert");
                EdmCmd cmd = tv.Cmd(EdmCmdType.EdmCmd_TaskSetup, task, "OK");
                var page = new OutputFileDetailsPage(cmd, "pdf");
                Shown(page, () =>
                {
                    Assert.Equal("Output file details", page.PageName);
                    // This is the default primary path of a new task.
                    Assert.Equal("<Path>\\<Filename>_<Extension>_<Configuration>", Find<TextBox>(page, "txtPrimaryOutputPath").Text);
                    Find<TextBox>(page, "txtPrimaryOutputPath").Text = "C:\\PDF\\<Filename>_<Version>";
                    // The example label follows the text box. Version shows as 3 in the example.
                    Assert.Equal("Example: C:\\PDF\\Part_3.pdf", Find<Label>(page, "lblPrimaryOutputPathExample").Text);
                    Find<RadioButton>(page, "rdbCreateNewFile").Checked = true;
                    Assert.True(page.StoreData(ref cmd));
                    Assert.Equal("C:\\PDF\\<Filename>_<Version>", task.Values["OutputFileDetails.PrimaryOutputPath@Convert"]);
                    // Choosing "create new file" is stored as CreateNewVersion false.
                    Assert.Equal(false, task.Values["OutputFileDetails.CreateNewVersion@Convert"]);

                    // A path that isn't valid keeps the setup open on this page.
                    Find<TextBox>(page, "txtPrimaryOutputPath").Text = "<Path>\\<Nothing>";
                    using (var dialogs = new DialogAnswer("OK"))
                    {
                        Assert.False(page.StoreData(ref cmd));
                        // The dialog is recorded as "caption: text". The message ends with a
                        // newline.
                        Assert.Equal("Task Setup: The primary output path is not valid.\n", dialogs.Seen.Single());
                    }
                    Assert.Equal(-1, cmd.mbCancel);
                    Assert.Equal("Output file details", cmd.mbsComment);
                });
                // A running task shows what the setup stored.
                EdmCmd runCmd = tv.Cmd(EdmCmdType.EdmCmd_TaskDetails, new EdmTaskInstance(task), "OK");
                // A details page reads back what the setup stored and accepts StoreData.
                var details = new OutputFileDetailsPage(runCmd);
                Assert.Equal("C:\\PDF\\<Filename>_<Version>", Find<TextBox>(details, "txtPrimaryOutputPath").Text);
                Assert.False(Find<RadioButton>(details, "rdbCreateNewVersion").Checked);
                Assert.True(details.StoreData(ref runCmd));
            }
        }

        [Fact]
        public void E14_FileCardPageStoresItsVariableMappingsInTheTask()
        {
            using (var tv = new TestVault())
            {
                EdmTaskProperties task = tv.Vault.AddTask("Convert");
                // One mapping is stored beforehand, so the grid opens with one row whose source is
                // the file name constant.
                Store(task, "VariableMapping", JsonConvert.SerializeObject(new[] { Mapping(FileCardPageVariableMapping.SourceFileName, tv.Description) }));
                EdmCmd cmd = tv.Cmd(EdmCmdType.EdmCmd_TaskSetup, task, "OK");
                var page = new FileCardPage(cmd);
                Shown(page, () =>
                {
                    Assert.Equal("File card", page.PageName);
                    DataGridView grid = Find<DataGridView>(page, "dgvVariableMappings");
                    Assert.Equal(new[] { "Source", "Options", "Destination variable" }, grid.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).Select(c => c.HeaderText));
                    var sources = (System.Data.DataTable)((DataGridViewComboBoxColumn)grid.Columns[0]).DataSource;
                    // The sources are expected in this fixed order: the mapping's constants first,
                    // then the vault variables by id.
                    Assert.Equal(new object[] { -1, -2, -8, -3, -4, -5, -6, -7, tv.Description.ID, tv.Number.ID }, sources.Rows.Cast<System.Data.DataRow>().Select(r => r["ID"]));
                    Assert.Equal(-1, grid.Rows[0].Cells[0].Value);
                    Find<Button>(page, "btnAddVariable").PerformClick();
                    Assert.Equal(2, grid.Rows.Count);
                    Assert.True(page.StoreData(ref cmd));
                });
                var stored = JsonConvert.DeserializeObject<List<FileCardPageVariableMapping>>((string)task.Values["VariableMapping@Convert"]);
                Assert.Equal(tv.Description.ID, stored[0].DestinationVariableId);
                Assert.Null(stored[1].SourceVariableId);
            }
        }

        [Fact]
        public void E14_MenuCommandPageStoresTheTasksMenuCommand()
        {
            using (var tv = new TestVault())
            {
                EdmTaskProperties task = tv.Vault.AddTask("Convert");
                EdmCmd cmd = tv.Cmd(EdmCmdType.EdmCmd_TaskSetup, task, "OK");
                var page = new MenuCommandPage(cmd);
                Shown(page, () =>
                {
                    Assert.Equal("Menu command", page.PageName);
                    // The default text is "Run task". The stored menu string is trimmed, so "
                    // Convert " becomes "Convert".
                    Assert.Equal("Run task", Find<TextBox>(page, "txtMenuCommandText").Text);
                    Find<CheckBox>(page, "chkShowMenuCommand").Checked = true;
                    Find<TextBox>(page, "txtMenuCommandText").Text = " Convert ";
                    Assert.True(page.StoreData(ref cmd));
                    Assert.Equal("Convert", task.MenuCmds.Single().mbsMenuString);
                    Assert.Equal(true, task.Values["MenuCommand.ShowMenuCommand@Convert"]);

                    // A whitespace-only text is refused with exactly one dialog, and the comment
                    // becomes the page name. The comment is reset to "OK" before the next store.
                    Find<TextBox>(page, "txtMenuCommandText").Text = " ";
                    using (var dialogs = new DialogAnswer("OK"))
                    {
                        Assert.False(page.StoreData(ref cmd));
                        Assert.Single(dialogs.Seen);
                    }
                    Assert.Equal("Menu command", cmd.mbsComment);
                    // Unchecking the box stores no menu command at all.
                    Find<CheckBox>(page, "chkShowMenuCommand").Checked = false;
                    cmd.mbsComment = "OK";
                    Assert.True(page.StoreData(ref cmd));
                    Assert.Empty(task.MenuCmds);
                });
                // A details page for an instance with no stored command shows empty text and
                // disables the status bar text box.
                var shown = new MenuCommandPage(tv.Cmd(EdmCmdType.EdmCmd_TaskDetails, new EdmTaskInstance(task)));
                Assert.Equal("", Find<TextBox>(shown, "txtMenuCommandText").Text);
                Assert.False(Find<TextBox>(shown, "txtStatusBarText").Enabled);
            }
        }
    }
}
