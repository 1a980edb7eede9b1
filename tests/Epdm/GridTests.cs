/*
 * Exercises the vault-aware grid columns and the transition picker grid against a fresh TestVault
 * per test. Combo columns are checked through the DataTable that Source pulls out of their
 * DataSource. Painted columns go through Paint, which shows the grid in a form and draws it. Each
 * column starts at width 10, so the test can tell that painting made it grow. Paint removes the
 * grid from the form before closing it, so the tests can still read the grid afterwards.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EdmLib;
using CylaNor.SDK.EPDM.Windows.DataSources;
using CylaNor.SDK.EPDM.Windows.Forms;
using Xunit;

namespace CylaNor.SDK.EPDM.Tests
{
    public class GridTests
    {
        /// <summary>Shows the grid in a form and paints it.</summary>
        private static void Paint(DataGridView grid)
        {
            // The form and the bitmap have the same 800×300 size, so DrawToBitmap captures the
            // whole docked grid.
            using (var form = new Form { Size = new Size(800, 300) })
            using (var bitmap = new Bitmap(800, 300))
            {
                grid.Dock = DockStyle.Fill;
                // Mono's column style doesn't inherit the grid's font as .NET's does.
                grid.Columns[0].DefaultCellStyle.Font = grid.Font;
                form.Controls.Add(grid);
                form.Show();
                // Drawing to the bitmap makes every cell paint, and the width checks in the tests
                // run after this step.
                grid.DrawToBitmap(bitmap, new Rectangle(0, 0, 800, 300));
                // Closing a shown form disposes its child controls, so the grid is detached first
                // and stays usable for the caller's later assertions.
                form.Controls.Remove(grid);
                form.Close();
            }
        }

        /// <summary>
        /// Only combo columns bound to a DataTable can be passed; any other DataSource makes the
        /// cast throw InvalidCastException.
        /// </summary>
        private static DataTable Source(DataGridViewComboBoxColumn column)
        {
            return (DataTable)column.DataSource;
        }

        [Fact]
        public void E15_TransitionPickerFillsTheRowFromTheSourceWorkflow()
        {
            using (var tv = new TestVault())
            using (var form = new Form())
            {
                var table = new DataTable();
                // The picker shows one column per table column, which is why the test expects
                // five; all of them hold ids.
                foreach (string name in new[] { "SourceWorkflowId", "SourceStatusId", "TransitionId", "DestinationStatusId", "DestinationWorkflowId" })
                {
                    table.Columns.Add(name, typeof(int));
                }
                // One empty row gives the grid a row 0, so cells can be addressed by column name
                // and index 0.
                table.Rows.Add(table.NewRow());
                var grid = new DataGridViewSelectPdmTransition();
                form.Controls.Add(grid);
                grid.Initialize(new WorkflowData(tv.Vault), table);
                form.Show();
                Assert.Equal(5, grid.Columns.Count);
                // Setting only the source workflow cascades across the row. Release's first status
                // is WIP, WIP's first transition is Approve, Approve leads to Released, and the
                // destination workflow is Release again.
                grid["SourceWorkflowId", 0].Value = tv.Release.ID;
                Assert.Equal(tv.Wip.ID, grid["SourceStatusId", 0].Value);
                Assert.Equal(tv.Approve.ID, grid["TransitionId", 0].Value);
                Assert.Equal(tv.Released.ID, grid["DestinationStatusId", 0].Value);
                Assert.Equal(tv.Release.ID, grid["DestinationWorkflowId", 0].Value);
                Assert.False(grid.HasValidationError);
                form.Close();
            }
        }

        [Fact]
        public void E15_ComboColumnsListTransitionsAndVariables()
        {
            using (var tv = new TestVault())
            {
                var transitions = new DataGridViewTransitionColumn(tv.Vault);
                // The expected values are the flattened rows: a leading (0, "None") row, then
                // Approve, shown as workflow.transition with its source and destination states.
                Assert.Equal(new object[] { 0, "None", tv.Approve.ID, "Release.Approve (WIP -> Released)" }, Source(transitions).Rows.Cast<DataRow>().SelectMany(r => r.ItemArray));
                Assert.Equal("TransitionID", transitions.DataPropertyName);
                // Passing false leaves out the "None" row, so only the Approve row remains.
                Assert.Single(Source(new DataGridViewTransitionColumn(tv.Vault, false)).Rows);

                var extra = new DataTable();
                extra.Columns.Add("ID", typeof(int));
                extra.Columns.Add("DisplayName", typeof(string));
                extra.Rows.Add(-1, "<File name>");
                // The Int type filter drops the string variable Description. The expected ids are
                // 0 for the leading row, -1 from the extra row, then Number.
                var variables = new DataGridViewVariableColumn(tv.Vault, true, extra.Rows, EdmVariableType.EdmVarType_Int);
                Assert.Equal(new object[] { 0, -1, tv.Number.ID }, Source(variables).Rows.Cast<DataRow>().Select(r => r["ID"]));
                // With false, no extra rows and no type filter, only the two vault variables
                // remain: Description and Number.
                Assert.Equal(2, Source(new DataGridViewVariableColumn(tv.Vault, false, null)).Rows.Count);
                // The data card column reads the vault database.
                var connection = new System.Data.SqlClient.SqlConnection("Data Source=127.0.0.1,1;Initial Catalog=TestVault;Connect Timeout=1");
                // The one-second connect timeout keeps the expected failure quick. ThrowsAny
                // accepts whatever exception type the constructor raises.
                Assert.ThrowsAny<Exception>(() => new DataGridViewDataCardColumn(tv.Vault, connection));
            }
        }

        [Fact]
        public void E15_UsersAndGroupsAreListedAndPaintedByKindAndId()
        {
            using (var tv = new TestVault())
            {
                var source = new UserOrGroupDataSource(tv.Vault);
                Assert.Equal(new[] { "Engineering", "alice", "bob" }, source.Names());
                UserOrGroupItem bob = source.FindByName(UserOrGroupItem.UserOrGroupKind.User, "bob");
                // The id string has the form "Kind:Id", here "User:" followed by Bob's numeric id.
                Assert.Equal("User:" + tv.Bob.ID, bob.ToIdString());
                Assert.Equal("bob", UserOrGroupItem.FromIdString(tv.Vault, bob.ToIdString()).Name);
                // An id string naming no existing group gives null instead of throwing.
                Assert.Null(UserOrGroupItem.FromIdString(tv.Vault, "Group:99999"));
                // Both lookups must return the very same instance, so the source hands out its own
                // items instead of building new ones.
                Assert.Same(bob, source.FindById(UserOrGroupItem.UserOrGroupKind.User, tv.Bob.ID));
                DataTable table = source.ToTable();
                // The first four columns are a "Group:" key with the group's name, the kind, the
                // numeric id and the display name.
                Assert.Equal(new object[] { "Group:Engineering", "Group", tv.Engineering.ID, "Engineering" }, table.Rows[0].ItemArray.Take(4));
                Assert.Equal(16, ((Image)table.Rows[0]["UserOrGroupIcon"]).Width);

                // The cell shows the stored "Kind:Id" list; the column grows to fit it.
                var grid = new DataGridView { AllowUserToAddRows = false };
                var column = new DataGridViewColumnUserOrGroup(source.Items) { Width = 10 };
                grid.Columns.Add(column);
                // The cell stores a comma-separated list with two known entries and one unknown
                // user id, and painting must get through all three.
                grid.Rows.Add(bob.ToIdString() + ",Group:" + tv.Engineering.ID + ",User:99999");
                Paint(grid);
                Assert.True(column.Width > 10);
            }
        }

        [Fact]
        public void E15_WorkflowStatusColumnPaintsTheStates()
        {
            using (var tv = new TestVault())
            {
                var grid = new DataGridView { AllowUserToAddRows = false };
                var column = new DataGridViewColumnWorkflowStatus(new WorkflowData(tv.Vault)) { Width = 10 };
                grid.Columns.Add(column);
                // "x" is an entry that is not a number. It sits between two real status ids in the
                // painted list.
                grid.Rows.Add(tv.Wip.ID + ",x," + tv.Released.ID);
                Paint(grid);
                Assert.True(column.Width > 10);
                Assert.Equal("Released", column.GetStatusData(tv.Released.ID.ToString()).StatusName);
                // An unreadable id gives empty status data with StatusId 0 and does not throw.
                Assert.Equal(0, column.GetStatusData("x").StatusId);
            }
        }
    }
}
