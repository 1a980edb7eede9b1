// The host example: does what SOLIDWORKS PDM does for the SelbeTia add-in, with the stand-in vault of
// stubs/EdmLib. It loads the vault from a state file, creates the add-in, calls GetAddInInfo, sends
// the one command named on the command line, prints each MsgBox and the command's mbCancel, and
// writes what the add-in changed (dictionaries, task values) back to the state file.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EdmLib;

namespace PdmHost
{
    static class Program
    {
        /// <summary>
        /// Printed when arguments are too few or a verb or its arguments are wrong; each of these
        /// exits with code 2.
        /// </summary>
        const string Usage =
@"usage: PdmHost <state.json> menu ""<menu text>"" [file ...]
       PdmHost <state.json> poststate <file> <transition name or id>
       PdmHost <state.json> cardbutton <file> ""<button command>""
       PdmHost <state.json> tasksetup [task name]
       PdmHost <state.json> taskrun [task name] [file ...]
Files are paths below the vault's root; the task name defaults to PWBom.";

        /// <summary>
        /// Only FileNotFoundException is caught, so any other exception from loading the state or
        /// from the add-in ends the process unhandled; 0 means the command ran and the state was
        /// saved.
        /// </summary>
        static int Main(string[] args)
        {
            try
            {
                return Run(args);
            }
            catch (FileNotFoundException ex)
            {
                // A file that is not there, such as one named on the command line that is not in
                // the vault, is told in one line, as an unknown menu is.
                return Fail(ex.Message);
            }
        }

        /// <summary>
        /// The order matters: GetAddInInfo must run first because it fills cmdMgr with the menu
        /// commands that the menu verb looks up, and the state is saved only after every command
        /// has run.
        /// </summary>
        static int Run(string[] args)
        {
            // At least the state path and a verb are needed; a verb's own arguments are checked in
            // its case below.
            if (args.Length < 2)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }
            string statePath = args[0];
            EdmVault5 vault = EdmVaultState.Load(statePath);

            IEdmAddIn5 addIn = new SelbeTia.SelbeTia();
            var info = new EdmAddInInfo();
            var cmdMgr = new EdmCmdMgr();
            // Besides filling info, the add-in registers its hooks and menus on cmdMgr here, which
            // the two lines below print.
            addIn.GetAddInInfo(ref info, vault, cmdMgr);
            Console.WriteLine("Add-in: {0} {1} ({2}), {3}; needs PDM {4}.{5}", info.mbsAddInName, info.mlAddInVersion, info.mbsCompany,
                info.mbsDescription, info.mlRequiredVersionMajor, info.mlRequiredVersionMinor);
            Console.WriteLine("Hooks: " + string.Join(", ", cmdMgr.Hooks));
            Console.WriteLine("Menus: " + string.Join(", ", cmdMgr.Commands.Select(c => c.CmdID + " " + c.MenuString)));

            // mbsComment starts empty so the Command line below shows a quoted text only when the
            // cardbutton verb sets one.
            var cmd = new EdmCmd { mpoVault = vault, mbsComment = "" };
            // Verbs that pass no files leave this empty, so the add-in gets a zero-length array,
            // never null.
            var data = new EdmCmdData[0];
            EdmTaskProperties task = null;
            EdmTaskInstance run = null;
            // Lower-cased so a verb matches in any case; the cases below and the tasksetup checks
            // later compare against lower-case text.
            string verb = args[1].ToLowerInvariant();
            switch (verb)
            {
                case "menu":
                    // Only the last part of the menu string after the final backslash is matched,
                    // ignoring case: "Tools\Export BOM" is picked by "export bom". With no menu
                    // text the argument is null and nothing matches; if several commands share the
                    // text, the first registered wins.
                    var command = cmdMgr.Commands.FirstOrDefault(c => c.MenuString.Split('\\').Last().Equals(args.ElementAtOrDefault(2), StringComparison.OrdinalIgnoreCase));
                    if (command == null) return Fail("No menu '" + args.ElementAtOrDefault(2) + "'.");
                    cmd.meCmdType = EdmCmdType.EdmCmd_Menu;
                    cmd.mlCmdID = command.CmdID;
                    // Each file after the menu text becomes one data entry; a path not in the
                    // vault throws FileNotFoundException, which Main reports.
                    data = args.Skip(3).Select(f => MenuData(vault, f)).ToArray();
                    break;
                case "poststate":
                    if (args.Length < 4) return Fail(Usage);
                    // Searched across all workflows by name or numeric id; the first match wins,
                    // so a name used in two workflows picks the first workflow's transition.
                    var transition = vault.Workflows.SelectMany(w => w.Transitions).FirstOrDefault(t => t.Name == args[3] || t.ID.ToString() == args[3]);
                    if (transition == null) return Fail("No transition '" + args[3] + "'.");
                    cmd.meCmdType = EdmCmdType.EdmCmd_PostState;
                    // The transition id ends up in mlObjectID3 through FileData.
                    data = new[] { FileData(vault, args[2], transition.ID) };
                    break;
                case "cardbutton":
                    if (args.Length < 4) return Fail(Usage);
                    cmd.meCmdType = EdmCmdType.EdmCmd_CardButton;
                    // The button's command text travels in mbsComment, as the cardbutton usage
                    // line asks for it.
                    cmd.mbsComment = args[3];
                    // A card button involves no transition, so 0 goes into mlObjectID3.
                    data = new[] { FileData(vault, args[2], 0) };
                    break;
                case "tasksetup":
                case "taskrun":
                    // ElementAtOrDefault gives null when no task name is given, so PWBom is used.
                    string taskName = args.ElementAtOrDefault(2) ?? "PWBom";
                    // A task not yet in the vault is added to it, and it is written to the state
                    // file when the vault is saved at the end.
                    task = vault.Tasks.FirstOrDefault(t => t.TaskName == taskName) ?? vault.AddTask(taskName);
                    if (verb == "tasksetup")
                    {
                        cmd.meCmdType = EdmCmdType.EdmCmd_TaskSetup;
                        cmd.mpoExtra = task;
                    }
                    else
                    {
                        cmd.meCmdType = EdmCmdType.EdmCmd_TaskRun;
                        // Kept in run so its statuses and progress texts can be printed after the
                        // command; only taskrun sets it.
                        cmd.mpoExtra = run = new EdmTaskInstance(task);
                        data = args.Skip(3).Select(f => FileData(vault, f, 0)).ToArray();
                    }
                    break;
                default:
                    return Fail(Usage);
            }

            // The command id is shown only when non-zero (the menu verb) and the comment only when
            // non-empty (the cardbutton verb).
            Console.WriteLine("Command: " + cmd.meCmdType + (cmd.mlCmdID != 0 ? " " + cmd.mlCmdID : "") + (cmd.mbsComment != "" ? " '" + cmd.mbsComment + "'" : ""));
            // Both are passed by ref, so the add-in can set mbCancel and replace data; the
            // setup-button call below reuses whatever data holds afterwards.
            addIn.OnCmd(ref cmd, ref data);
            Console.WriteLine("mbCancel: " + cmd.mbCancel);

            // The window and the button command follow only when the add-in gave the task setup
            // pages during TaskSetup.
            if (verb == "tasksetup" && task.SetupPages != null)
            {
                // The setup page in a window with OK and Cancel; the add-in hears which was pressed.
                bool ok = ShowSetupPages(task);
                // The pressed button reaches the add-in as the number of its EdmPageButton value,
                // written as text in mbsComment.
                var button = new EdmCmd { meCmdType = EdmCmdType.EdmCmd_TaskSetupButton, mpoVault = vault, mpoExtra = task,
                    mbsComment = ((int)(ok ? EdmPageButton.EdmPbut_OK : EdmPageButton.EdmPbut_Cancel)).ToString() };
                Console.WriteLine("Command: " + button.meCmdType + (ok ? " OK" : " Cancel"));
                addIn.OnCmd(ref button, ref data);
                Console.WriteLine("mbCancel: " + button.mbCancel);
                Console.WriteLine("Task values: " + string.Join(", ", task.Values.Select(v => v.Key + "=" + v.Value)));
            }
            if (run != null)
            {
                Console.WriteLine("Task status: " + string.Join(", ", run.Statuses) + "; progress: " + string.Join(" | ", run.ProgressTexts));
            }

            // Not reached after Fail or an exception, so a failed run leaves the state file as it
            // was.
            EdmVaultState.Save(vault, statePath);
            return 0;
        }

        static int Fail(string message)
        {
            Console.Error.WriteLine(message);
            return 2;
        }

        /// <summary>
        /// The path is taken below the vault's root; an absolute path makes Path.Combine return it
        /// unchanged.
        /// </summary>
        static EdmFile FindFile(EdmVault5 vault, string path, out IEdmFolder5 folder)
        {
            var file = vault.GetFileFromPath(Path.Combine(vault.RootFolderPath, path), out folder) as EdmFile;
            if (file == null) throw new FileNotFoundException("Not in the vault: " + path);
            return file;
        }

        /// <summary>A selected file as a menu command gives it: file, its folder in mlObjectID3, its name.</summary>
        static EdmCmdData MenuData(EdmVault5 vault, string path)
        {
            IEdmFolder5 folder;
            EdmFile file = FindFile(vault, path, out folder);
            // mlObjectID2 stays 0 here, unlike FileData, which puts the folder there.
            return new EdmCmdData { mlObjectID1 = file.ID, mlObjectID3 = folder.ID, mbsStrData1 = file.Name };
        }

        /// <summary>A file as a state change, card button or task run gives it: file, folder, transition, path.</summary>
        static EdmCmdData FileData(EdmVault5 vault, string path, int transitionId)
        {
            IEdmFolder5 folder;
            EdmFile file = FindFile(vault, path, out folder);
            // The local path is built through the folder the file was found in.
            return new EdmCmdData { mlObjectID1 = file.ID, mlObjectID2 = folder.ID, mlObjectID3 = transitionId, mbsStrData1 = file.GetLocalPath(folder.ID) };
        }

        static bool ShowSetupPages(EdmTaskProperties task)
        {
            // Disposing the form at the end of the using block disposes every control still inside
            // it.
            using (var form = new Form { Text = "Task setup: " + task.TaskName, Size = new System.Drawing.Size(480, 300) })
            {
                var tabs = new TabControl { Dock = DockStyle.Fill };
                foreach (var page in task.SetupPages)
                {
                    var tab = new TabPage(page.mbsPageName);
                    // Each page's mpoPageImpl must be a Control, or this cast throws
                    // InvalidCastException.
                    var control = (Control)page.mpoPageImpl;
                    control.Dock = DockStyle.Fill;
                    tab.Controls.Add(control);
                    tabs.TabPages.Add(tab);
                }
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
                var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
                buttons.Controls.Add(ok);
                buttons.Controls.Add(cancel);
                form.Controls.Add(tabs);
                form.Controls.Add(buttons);
                // Enter presses OK and Esc presses Cancel; closing the window from its title bar
                // also gives Cancel, so false.
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                bool pressedOk = form.ShowDialog() == DialogResult.OK;
                // The page belongs to the add-in; it is taken out before the window goes.
                foreach (TabPage tab in tabs.TabPages) tab.Controls.Clear();
                return pressedOk;
            }
        }
    }
}
