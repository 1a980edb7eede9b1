using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EdmLib;

namespace CylaNor.SDK.EPDM.Tests
{
    /// <summary>
    /// A small in-memory vault of the stand-in host in a temporary folder: users alice (logged in)
    /// and bob, group Engineering, variables, workflow Release (WIP -Approve-> Released), and
    /// Projects/asm.sldasm referencing Projects/part.sldprt, referenced by Projects/Drawings/asm.slddrw.
    /// </summary>
    public sealed class TestVault : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "epdm-tests", Guid.NewGuid().ToString("N"));
        public readonly EdmVault5 Vault;
        public readonly EdmUser Alice, Bob;
        public readonly EdmUserGroup Engineering;
        public readonly EdmVariable Description, Number;
        public readonly EdmWorkflow Release;
        public readonly EdmState Wip, Released;
        public readonly EdmTransition Approve;
        public readonly EdmFile Part, Assembly, Drawing;

        public TestVault()
        {
            Vault = new EdmVault5("TestVault", Path.Combine(Dir, "vault"));
            Alice = Vault.AddUser("alice");
            Bob = Vault.AddUser("bob");
            Vault.LoggedInUser = Alice;
            Engineering = Vault.AddGroup("Engineering", Alice);
            Description = Vault.AddVariable("Description");
            Number = Vault.AddVariable("Number", EdmVariableType.EdmVarType_Int);
            Release = Vault.AddWorkflow("Release");
            Wip = Release.AddState("WIP");
            Released = Release.AddState("Released");
            Approve = Release.AddTransition("Approve", Wip, Released);
            Part = Vault.AddFileAt("Projects/part.sldprt");
            Assembly = Vault.AddFileAt("Projects/asm.sldasm");
            Drawing = Vault.AddFileAt("Projects/Drawings/asm.slddrw");
            Assembly.References.Add(Part);
            Drawing.References.Add(Assembly);
        }

        public EdmFolder Projects { get { return Part.Folders[0]; } }

        /// <summary>A vault path written the way PDM writes it, with backslashes.</summary>
        public string PdmPath(string relativePath)
        {
            return Vault.RootFolderPath + "\\" + relativePath.Replace('/', '\\');
        }

        public EdmCmd Cmd(EdmCmdType type, object extra = null, string comment = "", int cmdId = 0)
        {
            return new EdmCmd { meCmdType = type, mpoVault = Vault, mpoExtra = extra, mbsComment = comment, mlCmdID = cmdId };
        }

        public void Dispose()
        {
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Answers the modal dialogs shown on this thread while it lives: each one is closed by
    /// clicking its button with the next given text, and "caption: text" is recorded. A dialog
    /// beyond the given buttons, or without the button, is recorded as "unexpected" and closed.
    /// FileName is typed into a file dialog (Mono's has an editable combo box) before the click.
    /// </summary>
    public sealed class DialogAnswer : IDisposable
    {
        private readonly Timer m_timer = new Timer { Interval = 50 };
        private readonly string[] m_buttons;
        private int m_next;
        private int m_waited;

        public List<string> Seen { get; } = new List<string>();
        public string FileName { get; set; }

        public DialogAnswer(params string[] buttons)
        {
            m_buttons = buttons;
            m_timer.Tick += Tick;
            m_timer.Start();
        }

        private void Tick(object sender, EventArgs e)
        {
            Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
            if (form == null) return;
            Button button = m_next < m_buttons.Length ? Controls(form).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "").Equals(m_buttons[m_next], StringComparison.OrdinalIgnoreCase)) : null;
            if (button == null && ++m_waited < 40) return;
            m_waited = 0;
            Seen.Add((button == null ? "unexpected " : "") + form.Text + ": " + MessageText(form));
            m_next++;
            ComboBox fileName = Controls(form).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
            if (FileName != null && fileName != null) fileName.Text = FileName;
            if (button != null) button.PerformClick(); else form.Close();
        }

        public static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                yield return control;
                foreach (Control child in Controls(control)) yield return child;
            }
        }

        /// <summary>The text of a message box (Mono keeps it in a field), else the form's labels.</summary>
        private static string MessageText(Form form)
        {
            FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            if (field != null) return Convert.ToString(field.GetValue(form));
            return string.Join(" ", form.Controls.OfType<Label>().Select(l => l.Text));
        }

        public void Dispose()
        {
            m_timer.Stop();
            m_timer.Dispose();
        }
    }
}
