/*
 * Covers three Windows Forms helpers: WaitDialog, WindowHandleWrapper and DataGridDialog. The
 * WaitDialog tests reach its form through the private m_form field, poll it with WaitFor and send
 * the Cancel click with form.Invoke, treating the form as owned by another thread. The
 * DataGridDialog tests run the modal dialog through Ui.Run, which returns the message texts shown
 * during the run. Private event handlers are called by reflection where a button click won't do,
 * and a subclass swaps in an unreachable SQL connection to drive the save path.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CylaNor.SDK.Windows.Forms;
using Xunit;

namespace CylaNor.SDK.Tests
{
    public class WaitDialogTests
    {
        /// <summary>
        /// Reads the private field by reflection, so renaming m_form breaks every WaitDialog test
        /// here.
        /// </summary>
        private static Form FormOf(WaitDialog dialog)
        {
            return (Form)typeof(WaitDialog).GetField("m_form", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
        }

        /// <summary>
        /// Polls every 50 ms for at most 5 s, then asserts once more, so a timeout fails on the
        /// condition's final value.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 5000) { Thread.Sleep(50); }
            Assert.True(condition());
        }

        [Fact]
        public void ShowsProgressAndStopsOnCancel()
        {
            // Title, message, a flag that shows Cancel (hidden in the default dialog), bar style
            // and maximum; the title and the maximum of 10 are checked below.
            var wait = new WaitDialog("Export", "Working", true, ProgressBarStyle.Blocks, 10);
            Form form = FormOf(wait);
            var bar = Ui.Find<ProgressBar>(form, "prgWaitProgress");
            wait.Show();
            wait.Message = "Half";
            wait.ProgressValue = 5;
            // Message and ProgressValue reach the form some time after the setters return, hence
            // the wait on both.
            WaitFor(() => Ui.Find<Label>(form, "lblMessage").Text == "Half" && bar.Value == 5);
            Assert.Equal((10, "Export"), (bar.Maximum, form.Text));
            // The click goes through Invoke so it runs on the thread that owns the form's handle.
            form.Invoke(new Action(() => Ui.Find<Button>(form, "btnCancel").PerformClick()));
            WaitFor(() => !form.Visible);
            // Cancel both hides the form and sets IsCanceled.
            Assert.True(wait.IsCanceled);
        }

        [Fact]
        public void DefaultsToPleaseWaitAndClosesWithoutCancelButton()
        {
            var wait = new WaitDialog();
            Form form = FormOf(wait);
            // With no arguments, Please wait... is both the title and the message, and Cancel is
            // hidden.
            Assert.Equal(("Please wait...", "Please wait...", false), (form.Text, Ui.Find<Label>(form, "lblMessage").Text, Ui.Find<Button>(form, "btnCancel").Visible));
            wait.Show();
            WaitFor(() => form.Visible);
            wait.Close();
            WaitFor(() => !form.Visible);
        }

        [Fact]
        public void MarqueeWithAnEmptyRangeRunsAndCloses()
        {
            // Marquee style with a maximum of 0 must still show and close. The sleep lets the
            // dialog run for a while before Close.
            var wait = new WaitDialog("Export", "Working", false, ProgressBarStyle.Marquee, 0);
            Form form = FormOf(wait);
            wait.Show();
            WaitFor(() => form.Visible);
            Thread.Sleep(300);
            wait.Close();
            WaitFor(() => !form.Visible);
        }
    }

    public class WindowHandleWrapperTests
    {
        [Fact]
        public void WrapsAWindowHandleAsOwner()
        {
            using (var parent = new Form())
            using (var child = new Form())
            {
                parent.Show();
                // Show(IWin32Window) makes the Form behind that handle the Owner, so wrapping the
                // raw handle is enough.
                var wrapper = new WindowHandleWrapper(parent.Handle);
                child.Show(wrapper);
                Assert.Same(parent, child.Owner);
                // HandlePointerId is the handle as a 32-bit integer, and the int constructor turns
                // such an id back into an IntPtr.
                Assert.Equal(parent.Handle.ToInt32(), wrapper.HandlePointerId);
                Assert.Equal(new IntPtr(42), new WindowHandleWrapper(42).Handle);
            }
        }
    }

    public class DataGridDialogTests
    {
        private static DataTable Parts()
        {
            var table = new DataTable("Parts");
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Code", typeof(string));
            table.Rows.Add(1, "Bolt", "X1");
            table.Rows.Add(2, "Nut", "B2");
            table.Rows.Add(3, "Robot arm", "Z3");
            // AcceptChanges marks the rows Unchanged, so only edits made inside a test count as
            // pending.
            table.AcceptChanges();
            // Mono's grid (AutoSizeColumnsMode AllCells) cannot bind while it shows a new-row
            // placeholder; the dialog never inserts into an in-memory table anyway.
            table.DefaultView.AllowNew = false;
            return table;
        }

        [Fact]
        public void PicksAFilteredRowOnOk()
        {
            DataTable table = Parts();
            // The fourth argument hides Code. Filtering by B2, Nut's code, then finds no rows, so
            // hidden columns are not searched. "bo" finds Bolt and Robot arm, which shows that the
            // match ignores case and may fall anywhere in the text.
            var dialog = new DataGridDialog(table, "Parts", null, new[] { "Code" });
            var grid = Ui.Find<DataGridView>(dialog, "dgvDataTable");
            Assert.False(grid.Columns["Code"].Visible);
            int byCode = -1, byName = -1;
            var messages = Ui.Run(dialog, () =>
            {
                Ui.Find<TextBox>(dialog, "txtFilter").Text = "B2";
                byCode = grid.Rows.Count;
                Ui.Find<TextBox>(dialog, "txtFilter").Text = "bo";
                byName = grid.Rows.Count;
                // Row 1 of the filtered view is Robot arm, which is table.Rows[2]. SelectedDataRow
                // maps the view row back to that table row.
                grid.CurrentCell = grid.Rows[1].Cells["Name"];
                Ui.Find<Button>(dialog, "btnOK").PerformClick();
            });
            // The successful path raises no message at all.
            Assert.Empty(messages);
            Assert.Equal((0, 2), (byCode, byName));
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            Assert.Same(table.Rows[2], dialog.SelectedDataRow);
        }

        [Fact]
        public void AsksForASelectionPrefixSearchesAndAborts()
        {
            var dialog = new DataGridDialog(Parts(), "Parts");
            var grid = Ui.Find<DataGridView>(dialog, "dgvDataTable");
            int prefix = -1;
            bool stillOpen = false;
            var messages = Ui.Run(dialog, () =>
            {
                // A trailing space switches to a starts-with match: only Bolt begins with bo,
                // while Robot arm merely contains it.
                Ui.Find<TextBox>(dialog, "txtFilter").Text = "bo ";
                prefix = grid.Rows.Count;
                grid.ClearSelection();
                // With nothing selected, OK shows a message and keeps the dialog open. Abort then
                // closes it with DialogResult.Abort and no row.
                Ui.Find<Button>(dialog, "btnOK").PerformClick();
                stillOpen = dialog.Visible;
                Ui.Find<Button>(dialog, "btnAbort").PerformClick();
            });
            Assert.Equal(new[] { "Please select a record first." }, messages);
            Assert.Equal((1, true, DialogResult.Abort), (prefix, stillOpen, dialog.DialogResult));
            Assert.Null(dialog.SelectedDataRow);
        }

        [Fact]
        public void DataErrorReportsTheGridsErrorWhenNoRuleIsBroken()
        {
            // String columns of an in-memory table have no MaxLength (-1): that is no limit.
            var dialog = new DataGridDialog(Parts(), "Parts");
            var grid = Ui.Find<DataGridView>(dialog, "dgvDataTable");
            // A data error at row 0, column 0 in a Commit context, carrying a FormatException.
            var args = new DataGridViewDataErrorEventArgs(new FormatException("Bad value"), 0, 0, DataGridViewDataErrorContexts.Commit);
            var messages = Ui.Run(dialog, () =>
            {
                // Bound cells carry their column's type, as on .NET (Mono reports Object).
                grid.Rows[0].Cells["Name"].ValueType = typeof(string);
                // The private handler is called through reflection with these arguments.
                typeof(DataGridDialog).GetMethod("dgvDataTable_DataError", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { grid, args });
                dialog.Close();
            });
            // No length rule is broken, so the handler shows the exception's own message and sets
            // Cancel.
            Assert.Equal(new[] { "Bad value" }, messages);
            Assert.True(args.Cancel);
        }

        [Fact]
        public void LeavesTheCallersFilterArrayAsItIs()
        {
            var fields = new[] { "Name" };
            // The constructor must leave the array it was given unchanged. Dispose releases the
            // form, which was never shown.
            new DataGridDialog(Parts(), "Parts", fields).Dispose();
            Assert.Equal(new[] { "Name" }, fields);
        }

        /// <summary>
        /// Calls a private handler with a null sender. TargetInvocationException is unwrapped so
        /// the caller sees the handler's own exception, or null when it returned normally.
        /// </summary>
        private static Exception Click(DataGridDialog dialog, string handler)
        {
            try { typeof(DataGridDialog).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, EventArgs.Empty }); }
            catch (TargetInvocationException ex) { return ex.InnerException; }
            return null;
        }

        [Fact]
        public void DeleteOnTheEmptyNewRowDoesNothing()
        {
            DataTable table = Parts();
            var dialog = new DataGridDialog(table, "Parts");
            var grid = Ui.Find<DataGridView>(dialog, "dgvDataTable");
            Exception error = null;
            var messages = Ui.Run(dialog, () =>
            {
                // The new-row placeholder is switched on only inside the run, after binding, and
                // is made current. Delete therefore targets a row that is not yet in the table and
                // must leave all three rows.
                table.DefaultView.AllowNew = true;
                grid.AllowUserToAddRows = true;
                grid.CurrentCell = grid.Rows[grid.NewRowIndex].Cells["Name"];
                error = Click(dialog, "btnDeleteData_Click");
                dialog.Close();
            });
            Assert.Null(error);
            Assert.Empty(messages);
            Assert.Equal(3, table.Rows.Count);
        }

        /// <summary>A derived dialog whose save goes to a server that can't be reached.</summary>
        private class UnreachableSaveDialog : DataGridDialog
        {
            /// <summary>
            /// m_gridConnection and m_gridAdapter are base fields. Replacing them sends the OK save
            /// to a connection that is refused.
            /// </summary>
            public UnreachableSaveDialog(DataTable table) : base(table, "Parts")
            {
                m_gridConnection = new SqlConnection("Data Source=127.0.0.1,1;User ID=sa;Password=x;Connect Timeout=1");
                m_gridAdapter = new SqlDataAdapter("SELECT * FROM Parts", m_gridConnection);
            }
        }

        [Fact]
        public void AFailedSaveOnOkIsShownAndTheDialogStaysOpen()
        {
            DataTable table = Parts();
            var dialog = new UnreachableSaveDialog(table);
            var grid = Ui.Find<DataGridView>(dialog, "dgvDataTable");
            Exception error = null;
            bool stillOpen = false;
            var messages = Ui.Run(dialog, () =>
            {
                // Editing a bound row leaves a pending change, so OK has something to save.
                table.Rows[0]["Name"] = "Screw";
                grid.CurrentCell = grid.Rows[0].Cells["Name"];
                error = Click(dialog, "btnOK_Click");
                stillOpen = dialog.Visible;
                dialog.Close();
            });
            // The failure is handled inside the handler: one message is shown, no exception
            // escapes, the dialog stays visible and no row is selected.
            Assert.Null(error);
            Assert.Single(messages);
            Assert.True(stillOpen);
            Assert.Null(dialog.SelectedDataRow);
        }

        [Fact]
        public void QueryFormNeedsConnectionAndQueryAndFailsOnAClosedServer()
        {
            // The query constructor rejects a null connection string and an empty query before
            // connecting. With both given, it connects at once and lets the SqlException through.
            Assert.Throws<ArgumentNullException>(() => new DataGridDialog((string)null, "SELECT 1", "t"));
            Assert.Throws<ArgumentNullException>(() => new DataGridDialog("Data Source=127.0.0.1,1", "", "t"));
            Assert.ThrowsAny<SqlException>(() => new DataGridDialog("Data Source=127.0.0.1,1;User ID=sa;Password=x;Connect Timeout=1", "SELECT * FROM Parts", "t"));
        }
    }
}
