using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CylaNor.SDK.EPDM;
using EdmLib;

namespace SelbeTia.Tests
{
    /// <summary>
    /// Does the PDM host's part, as example/PdmHost does: a stand-in vault (users alice and Bob, Bob
    /// in Engineering, alice logged in, one part), the add-in created and loaded with GetAddInInfo,
    /// and commands sent through IEdmAddIn5.OnCmd.
    /// </summary>
    internal sealed class Host : IDisposable
    {
        public readonly EdmVault5 Vault;
        public readonly EdmCmdMgr CmdMgr = new EdmCmdMgr();
        public readonly SelbeTia AddIn = new SelbeTia();
        public EdmAddInInfo Info;
        public readonly EdmFile Part;

        public Host()
        {
            Vault = new EdmVault5("Test", Path.Combine(Path.GetTempPath(), "selbetia-tests", Guid.NewGuid().ToString("N")));
            Vault.LoggedInUser = Vault.AddUser("alice");
            Vault.AddGroup("Engineering", Vault.AddUser("Bob"));
            Vault.AddVariable("Description");
            Vault.AddVariable("Number");
            Part = Vault.AddFileAt("Projects/part.sldprt");
            Part.Configurations.Add("Default");
            ((IEdmAddIn5)AddIn).GetAddInInfo(ref Info, Vault, CmdMgr);
        }

        public EdmCmd Send(EdmCmdType type, int cmdId = 0, string comment = "", object extra = null, params EdmCmdData[] data)
        {
            var cmd = new EdmCmd { meCmdType = type, mlCmdID = cmdId, mbsComment = comment, mpoVault = Vault, mpoExtra = extra };
            ((IEdmAddIn5)AddIn).OnCmd(ref cmd, ref data);
            return cmd;
        }

        /// <summary>A menu command by its text, on the part when withPart is set.</summary>
        public EdmCmd Menu(string text, bool withPart = false)
        {
            int id = CmdMgr.Commands.Single(c => c.MenuString == text).CmdID;
            return Send(EdmCmdType.EdmCmd_Menu, id, "", null, withPart ? new[] { PartData(Part.Folders[0].ID, 0) } : new EdmCmdData[0]);
        }

        /// <summary>The part as a command hands it: file, folder (in mlObjectID3 for menus, else 2), path.</summary>
        public EdmCmdData PartData(int id3, int id2)
        {
            return new EdmCmdData { mlObjectID1 = Part.ID, mlObjectID2 = id2, mlObjectID3 = id3, mbsStrData1 = Part.GetLocalPath(Part.Folders[0].ID) };
        }

        public SelbeTia_Configuration Stored
        {
            get
            {
                AddInConfiguration<SelbeTia_Configuration> c = null;
                AddInConfiguration.Load(ref c, Vault, AddIn.Info.DictionaryName);
                return c.obj;
            }
            set
            {
                var c = new AddInConfiguration<SelbeTia_Configuration> { obj = value };
                AddInConfiguration.Save(ref c, Vault, AddIn.Info.DictionaryName);
            }
        }

        public void Dispose()
        {
            try { Directory.Delete(Vault.RootFolderPath, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Works the dialogs that a command opens, under Xvfb, without blocking: when a form that
    /// matches is shown the action runs on it (and closes it through its buttons); message boxes are
    /// closed and their texts kept; whatever is still open after 20 s is closed. A check that fails
    /// in an action closes its form and fails the test at Dispose.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        readonly Timer timer = new Timer { Interval = 100 };
        readonly List<KeyValuePair<Func<Form, bool>, Action<Form>>> handlers = new List<KeyValuePair<Func<Form, bool>, Action<Form>>>();
        readonly DateTime started = DateTime.Now;
        public readonly List<string> Shown = new List<string>();
        public readonly List<string> MessageBoxes = new List<string>();
        Exception failure;

        public Dialogs()
        {
            timer.Tick += Tick;
            timer.Start();
        }

        public Dialogs On<T>(Action<T> act, Func<T, bool> match = null) where T : Form
        {
            handlers.Add(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f is T && (match == null || match((T)f)), f => act((T)f)));
            return this;
        }

        void Tick(object sender, EventArgs e)
        {
            foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
            {
                if (open.GetType().FullName == "System.Windows.Forms.MessageBox+MessageBoxForm")
                {
                    MessageBoxes.Add((string)open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open));
                    open.Close();
                    continue;
                }
                int i = handlers.FindIndex(h => h.Key(open));
                if (i >= 0)
                {
                    var act = handlers[i].Value;
                    handlers.RemoveAt(i);
                    Shown.Add(open.GetType().Name);
                    open.BeginInvoke((Action)(() =>
                    {
                        try { act(open); }
                        catch (Exception ex) { failure = failure ?? ex; open.Close(); }
                    }));
                }
                else if ((DateTime.Now - started).TotalSeconds > 20)
                {
                    open.Close();
                }
            }
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
            // A failed check inside a dialog fails the test.
            if (failure != null) throw new Exception("In a dialog: " + failure.Message, failure);
        }

        /// <summary>Clicks a form's button, found by control name or by field name.</summary>
        public static void Click(Control form, string name)
        {
            Get<Button>(form, name).PerformClick();
        }

        public static T Get<T>(Control form, string name) where T : Control
        {
            return (T)(form.Controls.Find(name, true).FirstOrDefault()
                ?? form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form));
        }
    }
}
