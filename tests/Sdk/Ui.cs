using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace CylaNor.SDK.Tests
{
    /// <summary>
    /// Runs a dialog under Xvfb without blocking: the action runs once the dialog is shown, message
    /// boxes are closed and their texts collected, and a dialog still open after 20 s is closed.
    /// </summary>
    internal static class Ui
    {
        public static List<string> Run(Form form, Action act, Func<DialogResult> show = null)
        {
            var messages = new List<string>();
            var started = DateTime.Now;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (open.GetType().FullName == "System.Windows.Forms.MessageBox+MessageBoxForm")
                    {
                        messages.Add((string)open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open));
                        open.Close();
                    }
                }
                if ((DateTime.Now - started).TotalSeconds > 20) { form.Close(); }
            };
            form.Shown += (s, e) => form.BeginInvoke(act);
            timer.Start();
            try { (show ?? form.ShowDialog)(); }
            finally { timer.Stop(); timer.Dispose(); }
            return messages;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }
    }
}
