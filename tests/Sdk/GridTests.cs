/*
 * Tests the SDK's DataGridView additions: a preset Activated column, a combo-box column filled
 * from a DataTable, extension methods that read and check cells by index or name, column-width
 * measuring, and columns generated from property attributes. Grid builds a two-row grid with one
 * column of each kind. Row 0 holds convertible values and row 1 a non-numeric Qty, so both the
 * success and the failure paths of the converters can be reached.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CylaNor.SDK.Windows.Forms;
using CylaNor.SDK.Windows.Forms.Extensions;
using Xunit;

namespace CylaNor.SDK.Tests
{
    public class GridTests
    {
        private static DataGridView Grid()
        {
            var states = new DataTable("States");
            states.Columns.Add("Id", typeof(int));
            states.Columns.Add("Name", typeof(string));
            states.Rows.Add(1, "Released for production");
            states.Rows.Add(2, "Draft");
            var grid = new DataGridView { Name = "grid" };
            grid.Columns.Add(new DataGridViewActivatedColumn());
            // Id is the value member and Name the display member.
            grid.Columns.Add(new DataGridViewComboBoxColumnFromTable(states, "Id", "Name") { Name = "State" });
            grid.Columns.Add("Qty", "Qty");
            // Qty is a plain text column holding strings: row 0's "7" converts to 7, while row 1's
            // "abc" does not.
            grid.Rows.Add(true, 1, "7");
            grid.Rows.Add(false, 2, "abc");
            return grid;
        }

        [Fact]
        public void ColumnsAndExtensionsReadTheCells()
        {
            DataGridView grid = Grid();
            var activated = grid.Columns[0];
            Assert.Equal(("Activated", "Activated", "Activated"), (activated.Name, activated.DataPropertyName, activated.HeaderText));

            var state = (DataGridViewComboBoxColumnFromTable)grid.Columns["State"];
            var source = (BindingSource)state.DataSource;
            // The combo's source is ordered by display text: Draft comes first even though its Id
            // is 2.
            Assert.Equal(("Id", "Name", "Draft"), (state.ValueMember, state.DisplayMember, ((DataRowView)source[0])["Name"]));
            state.SetMaxColumnWidth();
            // The width set from the items must exceed the bare measurement returned for these
            // arguments.
            Assert.True(state.Width > state.GetMaxColumnWidth(null, 20.0));

            Assert.True(grid.Rows[0].GetCellBooleanValue(0));
            Assert.Equal(7, grid.GetCellInt32Value(0, "Qty"));
            Assert.Equal("abc", grid.Rows[1].GetCellStringValue("Qty"));
            Assert.True(grid.IsComboBoxCell(0, 1));
            Assert.Equal(2, grid.GetComboBoxCell(1, "State").Value);
            int value;
            // The Try method returns false instead of throwing, both for a non-numeric value and
            // for row 5 of two. AreCellParametersValid rejects column 3 of three and a negative
            // row.
            Assert.True(grid.TryToGetCellInt32Value(1, 1, out value) && value == 2);
            Assert.False(grid.TryToGetCellInt32Value(1, "Qty", out value));
            Assert.False(grid.TryToGetCellInt32Value(5, 1, out value) || grid.AreCellParametersValid(0, 3) || grid.AreCellParametersValid(-1, 0));
        }

        [Fact]
        public void ExtensionsRejectBadCellsAndValues()
        {
            DataGridView grid = Grid();
            // The exception names the bad argument in ParamName: rowIndex for row 5 of two.
            Assert.Equal("rowIndex", Assert.Throws<ArgumentOutOfRangeException>(() => grid.Rows[0].DataGridView.ValidateCellParameter(5, 0)).ParamName);
            Assert.Equal("columnIndex", Assert.Throws<ArgumentOutOfRangeException>(() => grid.Rows[0].GetCellValue(3)).ParamName);
            // An unknown column name gives ArgumentException rather than an out-of-range error.
            Assert.Equal("columnName", Assert.Throws<ArgumentException>(() => grid.Rows[0].GetCellValue("Nope")).ParamName);
            Assert.Equal("The value 'abc' could not be converted to an integer.", Assert.Throws<InvalidCastException>(() => grid.GetCellInt32Value(1, "Qty")).Message);
            // Qty is a text cell, so asking for it as a combo-box cell fails the cast.
            Assert.Throws<InvalidCastException>(() => grid.GetComboBoxCell(0, "Qty"));
            Assert.Throws<ArgumentNullException>(() => ((DataGridView)null).IsComboBoxCell(0, 0));
            Assert.Throws<ArgumentNullException>(() => ((DataGridViewRow)null).GetCellValue(0));

            var table = new DataTable("T");
            table.Columns.Add("Id");
            // A table without the display-member column is rejected when the column is
            // constructed.
            Assert.Throws<ArgumentException>(() => new DataGridViewComboBoxColumnFromTable(table, "Id", "Name"));
            Assert.Throws<ArgumentNullException>(() => new DataGridViewComboBoxColumnFromTable((DataView)null, "Id", "Name"));
        }

        [Fact]
        public void GetMaxColumnWidth_SkipsADeletedRow()
        {
            var names = new DataTable("Names");
            names.Columns.Add("Name", typeof(string));
            names.Rows.Add("Bolt");
            names.Rows.Add("A much longer name than the others");
            names.AcceptChanges();
            var column = new DataGridViewTextBoxColumn { HeaderText = "Name" };
            // Only rows that are not deleted are measured. Deleting the long name must shrink the
            // result while keeping it at 1 or more.
            int before = column.GetMaxColumnWidth(null, names, "Name");
            names.Rows[1].Delete();
            Assert.InRange(column.GetMaxColumnWidth(null, names, "Name"), 1, before - 1);
        }

        private class Mapping
        {
            /// <summary>
            /// Each attribute carries the column type and its settings. DisplayIndex sets the
            /// order, so Options (1) comes before Enabled (2).
            /// </summary>
            [DataGridViewColumnGenerator(typeof(DataGridViewCheckBoxColumn), HeaderText = "On", DisplayIndex = 2, TrueValue = "y")]
            public string Enabled { get; set; }
            [DataGridViewColumnGenerator(typeof(DataGridViewTextBoxColumn), HeaderText = "Options", DisplayIndex = 1, ReadOnly = true)]
            public string Options { get; set; }
            /// <summary>
            /// A property without the attribute gets no column.
            /// </summary>
            public int NotShown { get; set; }
        }

        [Fact]
        public void GenerateColumnsFromAttribute_AddsTheMarkedPropertiesInOrder()
        {
            var grid = new DataGridView();
            grid.GenerateColumnsFromAttribute(typeof(Mapping));
            // AutoGenerateColumns is switched off, so binding a source adds no columns of its own.
            Assert.False(grid.AutoGenerateColumns);
            // Each column takes the property name as DataPropertyName and the attribute's header
            // text, and ReadOnly is set only where the attribute asks for it.
            Assert.Equal(new[] { "Options:Options:True", "Enabled:On:False" },
                         grid.Columns.Cast<DataGridViewColumn>().Select(c => c.DataPropertyName + ":" + c.HeaderText + ":" + c.ReadOnly));
            Assert.Equal("y", ((DataGridViewCheckBoxColumn)grid.Columns[1]).TrueValue);
        }
    }
}
