/*
 * Shows a DataTable in a modal grid, lets the user narrow it with a text search, optionally edit,
 * add and delete rows, and returns the chosen row through SelectedDataRow. Every public
 * constructor funnels into InitializeClass. It either adopts a supplied DataTable or loads one
 * through a SqlDataAdapter built from a connection and a SELECT text. It then calls
 * InitalizeDataGridView, which binds the grid and narrows the requested permissions to the adapter
 * commands that could actually be built. The search box rebuilds a BindingSource filter expression
 * over the columns kept in m_gridFilterFields, and OK writes pending changes back through the
 * adapter, or only accepts them in memory when there is no adapter, before closing with
 * DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;

namespace CylaNor.SDK.Windows.Forms
{
    /// <summary>
    /// The result is OK only after a row was picked and any pending changes were saved or accepted;
    /// every other way out leaves Abort.
    /// </summary>
    public class DataGridDialog : Form
    {
        /// <summary>
        /// Either the caller's own table, used by reference, or a new one filled from the query;
        /// its RowState values drive the change checks on OK and Abort.
        /// </summary>
        protected DataTable m_gridTable;
        /// <summary>
        /// Set once by InitalizeDataGridView to bracketed names of the text columns that are not
        /// hidden; never null after that method.
        /// </summary>
        protected string[] m_gridFilterFields;
        /// <summary>
        /// Filled by OK with the DataRow bound to the selected grid row; stays null when the dialog
        /// is aborted or the save fails.
        /// </summary>
        protected DataRow m_selectedDataRow;
        /// <summary>
        /// Only set on the query path; it stays null when a DataTable is passed in, which turns off
        /// all editing and makes OK call AcceptChanges instead of saving.
        /// </summary>
        protected SqlDataAdapter m_gridAdapter;
        /// <summary>
        /// Kept closed between uses; it is opened only around Fill and Update, each time with Close
        /// in a finally block.
        /// </summary>
        protected SqlConnection m_gridConnection;
        /// <summary>
        /// Final insert permission, reapplied to AllowUserToAddRows when the filter is cleared,
        /// because adding rows is switched off while a filter is set.
        /// </summary>
        private bool m_allowInsert;

        #region "Constructors"

        /// <summary>
        /// For subclasses, which must call InitializeClass themselves, since no controls are
        /// created here.
        /// </summary>
        protected DataGridDialog()
            : base()
        { }

        public DataGridDialog(DataTable gridTable, string formTitle)
            : this(gridTable, formTitle, null, null)
        {
        }

        public DataGridDialog(DataTable gridTable, string formTitle, string[] filterFields)
            : this(gridTable, formTitle, filterFields, null)
        {
        }

        /// <summary>
        /// The caller's table is shown as is; with no adapter all editing flags end up false and
        /// the grid is read-only.
        /// </summary>
        public DataGridDialog(DataTable gridTable, string formTitle, string[] filterFields, string[] hiddenFields)
        {
            this.InitializeClass(gridTable, null, string.Empty, string.Empty, formTitle, filterFields, hiddenFields, null, false, false, false);
        }

        /// <summary>
        /// A new SqlConnection is built from the string; this gives a read-only grid with no
        /// filter, hidden or read-only lists.
        /// </summary>
        public DataGridDialog(string connectionString, string gridQuery, string formTitle)
            : this(connectionString, gridQuery, formTitle, null, null, null, false, false, false)
        {
        }

        public DataGridDialog(string connectionString, string gridQuery, string formTitle, string[] filterFields)
            : this(connectionString, gridQuery, formTitle, filterFields, null, null, false, false, false)
        {
        }

        public DataGridDialog(string connectionString, string gridQuery, string formTitle, string[] filterFields, string[] hiddenFields)
            : this(connectionString, gridQuery, formTitle, filterFields, hiddenFields, null, false, false, false)
        {
        }

        public DataGridDialog(string connectionString, string gridQuery, string formTitle, string[] filterFields, string[] hiddenFields, string[] readOnlyFields, bool allowUpdate)
            : this(connectionString, gridQuery, formTitle, filterFields, hiddenFields, readOnlyFields, allowUpdate, false, false)
        {
        }

        public DataGridDialog(string connectionString, string gridQuery, string formTitle, string[] filterFields, string[] hiddenFields, string[] readOnlyFields, bool allowUpdate, bool allowInsert)
            : this(connectionString, gridQuery, formTitle, filterFields, hiddenFields, readOnlyFields, allowUpdate, allowInsert, false)
        {
        }

        /// <summary>
        /// Full form of the connection-string overloads; the permission flags are requests that the
        /// table load and the grid setup may narrow further.
        /// </summary>
        public DataGridDialog(string connectionString, string gridQuery, string formTitle, string[] filterFields, string[] hiddenFields, string[] readOnlyFields, bool allowUpdate, bool allowInsert, bool allowDelete)
        {
            this.InitializeClass(null, null, connectionString, gridQuery, formTitle, filterFields, hiddenFields, readOnlyFields, allowUpdate, allowInsert, allowDelete);
        }

        public DataGridDialog(SqlConnection connection, string gridQuery, string formTitle)
            : this(connection, gridQuery, formTitle, null, null, null, false, false, false)
        {
        }

        public DataGridDialog(SqlConnection connection, string gridQuery, string formTitle, string[] filterFields)
            : this(connection, gridQuery, formTitle, filterFields, null, null, false, false, false)
        {
        }

        public DataGridDialog(SqlConnection connection, string gridQuery, string formTitle, string[] filterFields, string[] hiddenFields)
            : this(connection, gridQuery, formTitle, filterFields, hiddenFields, null, false, false, false)
        {
        }

        public DataGridDialog(SqlConnection connection, string gridQuery, string formTitle, string[] filterFields, string[] hiddenFields, string[] readOnlyFields, bool allowUpdate)
            : this(connection, gridQuery, formTitle, filterFields, hiddenFields, readOnlyFields, allowUpdate, false, false)
        {
        }

        public DataGridDialog(SqlConnection connection, string gridQuery, string formTitle, string[] filterFields, string[] hiddenFields, string[] readOnlyFields, bool allowUpdate, bool allowInsert)
            : this(connection, gridQuery, formTitle, filterFields, hiddenFields, readOnlyFields, allowUpdate, allowInsert, false)
        {
        }

        /// <summary>
        /// The given connection is opened and closed by the dialog around the load and each save.
        /// </summary>
        public DataGridDialog(SqlConnection connection, string gridQuery, string formTitle, string[] filterFields, string[] hiddenFields, string[] readOnlyFields, bool allowUpdate, bool allowInsert, bool allowDelete)
        {
            this.InitializeClass(null, connection, string.Empty, gridQuery, formTitle, filterFields, hiddenFields, readOnlyFields, allowUpdate, allowInsert, allowDelete);
        }
        #endregion

        #region "Methods"

        /// <summary>
        /// Creates the controls, resets all state, localizes the captions, then adopts or loads the
        /// table and binds it. A supplied gridTable wins over any connection; otherwise a
        /// connection or a non-empty connection string and a non-empty query are required, or an
        /// ArgumentNullException carrying a localized message is thrown.
        /// </summary>
        protected void InitializeClass(DataTable gridTable, SqlConnection connection, string connectionString, string gridQuery, string formTitle, string[] filterFields, string[] hiddenFields, string[] readOnlyFields, bool allowUpdate, bool allowInsert, bool allowDelete)
        {
            InitializeComponent();
            this.Icon = Resources.Icons.CylaNorLogo;
            // Abort stays the result unless OK completes, so closing the window any other way
            // reports no selection.
            this.DialogResult = DialogResult.Abort;
            this.m_gridTable = null;
            this.m_gridFilterFields = null;
            this.m_selectedDataRow = null;
            this.m_gridAdapter = null;
            this.m_gridConnection = null;
            this.m_allowInsert = false;
            if (!string.IsNullOrEmpty(formTitle))
            {
                this.Text = formTitle;
            }
            this.btnAbort.Text = Resources.UILocalization.GetString("CylaNor_SDK_Button_Abort");
            this.btnDeleteData.Text = Resources.UILocalization.GetString("CylaNor_SDK_Button_DeleteRecord");
            this.btnOK.Text = Resources.UILocalization.GetString("CylaNor_SDK_Button_OK");
            this.lblFilter.Text = Resources.UILocalization.GetString("CylaNor_SDK_Label_Search") + ":";
            //
            if (gridTable != null)
            {
                this.m_gridTable = gridTable;
            }
            else
            {
                // Either a ready connection or a non-empty connection string is enough to go on.
                if (connection == null & string.IsNullOrEmpty(connectionString))
                {
                    throw new ArgumentNullException(Resources.UILocalization.GetString("CylaNor_SDK_ErrorMsg_MissingParameterConnection"));
                }
                if (string.IsNullOrEmpty(gridQuery))
                {
                    throw new ArgumentNullException(Resources.UILocalization.GetString("CylaNor_SDK_ErrorMsg_MissingParameterSelectCommandText"));
                }
                if (connection == null)
                {
                    // From here the load only deals with a connection object.
                    connection = new SqlConnection(connectionString);
                }
                this.InitalizeDataGridViewTable(connection, gridQuery, allowUpdate, allowInsert, allowDelete);
            }
            // Runs on both paths; on the supplied-table path m_gridAdapter is still null, so the
            // grid setup switches all editing off.
            this.InitalizeDataGridView(filterFields, hiddenFields, readOnlyFields, allowUpdate, allowInsert, allowDelete);
        }

        /// <summary>
        /// Fills a new table from gridQuery and, if any edit is requested, binds a
        /// SqlCommandBuilder to the adapter to derive update, insert and delete commands. A command
        /// that can't be derived is left null, which InitalizeDataGridView later reads as that
        /// permission being denied.
        /// </summary>
        protected void InitalizeDataGridViewTable(SqlConnection connection, string gridQuery, bool allowUpdate, bool allowInsert, bool allowDelete)
        {
            this.m_gridTable = new DataTable();
            this.m_gridConnection = connection;
            this.m_gridAdapter = new SqlDataAdapter(gridQuery, this.m_gridConnection);
            // An unbound builder; the Get calls below are only reached with a flag still true,
            // which needs the binding below to have succeeded.
            SqlCommandBuilder commandBuilder = new SqlCommandBuilder();
            if ((allowDelete | allowInsert | allowUpdate))
            {
                try
                {
                    // Binding lets the builder derive commands from the adapter's SELECT text; if
                    // this throws, every edit flag is dropped.
                    commandBuilder = new SqlCommandBuilder(this.m_gridAdapter);
                }
                catch
                {
                    allowDelete = false;
                    allowUpdate = false;
                    allowInsert = false;
                }
            }
            this.m_gridConnection.Open();
            try
            {
                // FillSchema copies key, nullability, auto-increment and MaxLength settings into
                // the columns before the rows arrive; dgvDataTable_DataError reads AllowDBNull,
                // AutoIncrement and MaxLength from them.
                this.m_gridAdapter.FillSchema(this.m_gridTable, System.Data.SchemaType.Source);
                this.m_gridAdapter.Fill(this.m_gridTable);
            }
            // In a finally block, so the connection is closed also when Fill throws.
            finally { this.m_gridConnection.Close(); }
            // Each command is fetched on its own, so one that can't be generated, such as update
            // or delete on a result without a key, disables only that action.
            if (allowUpdate)
            {
                try
                {
                    this.m_gridAdapter.UpdateCommand = commandBuilder.GetUpdateCommand();
                }
                catch
                {
                    this.m_gridAdapter.UpdateCommand = null;
                }
            }
            if (allowInsert)
            {
                try
                {
                    this.m_gridAdapter.InsertCommand = commandBuilder.GetInsertCommand();
                }
                catch
                {
                    this.m_gridAdapter.InsertCommand = null;
                }
            }
            if (allowDelete)
            {
                try
                {
                    this.m_gridAdapter.DeleteCommand = commandBuilder.GetDeleteCommand();
                }
                catch
                {
                    this.m_gridAdapter.DeleteCommand = null;
                }
            }
        }

        /// <summary>
        /// Trims the column lists to existing columns, narrows the requested permissions to the
        /// adapter's commands and applies both to the grid. m_gridTable must be set before this
        /// runs.
        /// </summary>
        protected void InitalizeDataGridView(string[] filterFields, string[] hiddenFields, string[] readOnlyFields, bool allowUpdate, bool allowInsert, bool allowDelete)
        {
            // On return filterFields is never null; the hidden and read-only lists may still be
            // null.
            this.InitializeDataGridViewFieldArray(ref filterFields, ref hiddenFields, ref readOnlyFields);
            this.m_gridFilterFields = filterFields;
            //
            if ((m_gridAdapter == null))
            {
                allowUpdate = false;
                allowInsert = false;
                allowDelete = false;
            }
            else
            {
                if ((allowUpdate & m_gridAdapter.UpdateCommand == null))
                {
                    allowUpdate = false;
                }
                if ((allowInsert & m_gridAdapter.InsertCommand == null))
                {
                    allowInsert = false;
                }
                if ((allowDelete & m_gridAdapter.DeleteCommand == null))
                {
                    allowDelete = false;
                }

                // The grid is made read-only below when update is off, so rows added then could
                // not be typed into; insert is dropped and its command cleared.
                if (allowInsert & !allowUpdate)
                {
                    allowInsert = false;
                    m_gridAdapter.InsertCommand = null;
                }
            }
            // The delete button is shown and enabled only when a delete command exists.
            btnDeleteData.Enabled = allowDelete;
            btnDeleteData.Visible = allowDelete;
            m_allowInsert = allowInsert;
            //
            if ((m_gridTable.Rows.Count > 500))
            {
                this.dgvDataTable.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            }
            // Binding goes through the BindingSource so txtFilter_TextChanged can filter via its
            // Filter property.
            DataGridBindingSource.DataSource = m_gridTable;
            dgvDataTable.DataSource = DataGridBindingSource;
            if ((hiddenFields != null))
            {
                foreach (string hiddenColumn in hiddenFields)
                {
                    // Hidden names were already trimmed to table columns, and the grid
                    // auto-generates its columns under those names, so the indexer finds each one.
                    dgvDataTable.Columns[hiddenColumn].Visible = false;
                }
            }
            // Cell selection lets a single cell be entered while editing; full-row selection is
            // used for plain picking.
            if ((allowInsert | allowUpdate))
            {
                dgvDataTable.SelectionMode = DataGridViewSelectionMode.CellSelect;
            }
            else
            {
                dgvDataTable.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            }
            // Per-column read-only only matters when something can be edited; otherwise the whole
            // grid is made read-only below.
            if ((allowInsert | allowUpdate) & readOnlyFields != null)
            {
                foreach (string readOnlyColumn in readOnlyFields)
                {
                    dgvDataTable.Columns[readOnlyColumn].ReadOnly = true;
                }
            }
            dgvDataTable.AllowUserToDeleteRows = allowDelete;
            dgvDataTable.AllowUserToAddRows = allowInsert;
            dgvDataTable.ReadOnly = !allowUpdate;
            txtFilter.Focus();
        }

        /// <summary>
        /// Returns, through the ref parameters, the lists trimmed to existing columns and a filter
        /// list of the listed (or, when none is given, all) columns that are neither hidden nor
        /// non-text, each wrapped in brackets. Example: columns Id (int), Name (string), Code
        /// (string), hidden {"Code"} and no filter list give filter fields {"[Name]"}.
        /// </summary>
        private void InitializeDataGridViewFieldArray(ref string[] filterFields, ref string[] hiddenFields, ref string[] readOnlyFields)
        {
            // Assign DataTable columns to array
            string[] gridTableColumns = new string[m_gridTable.Columns.Count];
            for (int j = 0; j < gridTableColumns.Length; j++)
            {
                gridTableColumns[j] = m_gridTable.Columns[j].ColumnName;
            }

            // Filter fields: Remove all filterfields that do not exist within the table
            string[] newFilterFields = RemoveMissingArrayFields(gridTableColumns, filterFields);
            string[] newReadOnlyFields = RemoveMissingArrayFields(gridTableColumns, readOnlyFields);
            string[] newHiddenFields = RemoveMissingArrayFields(gridTableColumns, hiddenFields);

            // Build default filterfields array
            if ((newFilterFields == null))
            {
                // Only a null list falls back to every column; a list whose names are all missing
                // becomes empty, and then the search box never filters.
                newFilterFields = gridTableColumns;
            }

            // Remove hidden columns from filterfields array
            if ((newHiddenFields != null))
            {
                newFilterFields = this.RemoveExistingArrayFields(newHiddenFields, newFilterFields);
            }

            // Remove non-text columns from filterfields array
            int removeCount = 0;
            // Grown by one slot per non-text column, starting empty.
            string[] removeColumns = new string[removeCount];
            foreach (DataColumn gridDataColumn in m_gridTable.Columns)
            {
                // Only string and char columns stay searchable, so LIKE is only applied to text.
                if ((gridDataColumn.DataType != typeof(char) && gridDataColumn.DataType != typeof(string)))
                {
                    System.Array.Resize(ref removeColumns, removeCount + 1);
                    removeColumns[removeCount] = gridDataColumn.ColumnName;
                    removeCount += 1;
                }
            }
            if ((removeCount > 0))
            {
                newFilterFields = RemoveExistingArrayFields(removeColumns, newFilterFields);
            }

            // Assure column names starts with "[" and ends with "]", in a copy, because the array
            // can still be the caller's own.
            newFilterFields = (string[])newFilterFields.Clone();
            // Example: Name becomes [Name] and [Name] stays as is, so names with spaces still work
            // in the filter expression.
            for (int i = 0; i < newFilterFields.Length; i++)
            {
                string columnName = newFilterFields[i];
                if (!columnName.StartsWith("["))
                    columnName = "[" + columnName;
                if (!columnName.EndsWith("]"))
                    columnName = columnName + "]";
                newFilterFields[i] = columnName;
            }
            //
            filterFields = newFilterFields;
            hiddenFields = newHiddenFields;
            readOnlyFields = newReadOnlyFields;
        }

        /// <summary>
        /// Keeps the items of originalArray found in comparisonArray, in their order, using
        /// case-sensitive equality. Returns the same instance when nothing is removed, an empty
        /// array when nothing matches and null if either input is null. Example: comparison
        /// {"A","B"} and original {"B","X"} give {"B"}.
        /// </summary>
        private string[] RemoveMissingArrayFields(string[] comparisonArray, string[] originalArray)
        {
            if (((originalArray == null) | (comparisonArray == null)))
            {
                return null;
            }
            // The first pass counts survivors so the result can be allocated at its exact size.
            int newIndex = originalArray.Length;
            foreach (string originalItem in originalArray)
            {
                if (System.Array.IndexOf<string>(comparisonArray, originalItem) < 0)
                {
                    newIndex -= 1;
                }
            }
            if ((newIndex == originalArray.Length))
            {
                return originalArray;
            }
            string[] newArray = new string[newIndex];
            newIndex = 0;
            foreach (string originalItem in originalArray)
            {
                if (System.Array.IndexOf<string>(comparisonArray, originalItem) >= 0)
                {
                    newArray[newIndex] = originalItem;
                    newIndex += 1;
                }
            }
            return newArray;
        }

        /// <summary>
        /// Mirror of RemoveMissingArrayFields: keeps the items of originalArray not found in
        /// comparisonArray, with the same null and same-instance rules. Example: comparison
        /// {"Code"} and original {"Id","Code"} give {"Id"}.
        /// </summary>
        private string[] RemoveExistingArrayFields(string[] comparisonArray, string[] originalArray)
        {
            if (((originalArray == null) | (comparisonArray == null)))
            {
                return null;
            }
            int newIndex = originalArray.Length;
            foreach (string originalItem in originalArray)
            {
                if (System.Array.IndexOf<string>(comparisonArray, originalItem) >= 0)
                {
                    newIndex -= 1;
                }
            }
            if ((newIndex == originalArray.Length))
            {
                return originalArray;
            }
            string[] newArray = new string[newIndex];
            newIndex = 0;
            foreach (string originalItem in originalArray)
            {
                if (System.Array.IndexOf<string>(comparisonArray, originalItem) < 0)
                {
                    newArray[newIndex] = originalItem;
                    newIndex += 1;
                }
            }
            return newArray;
        }

        /// <summary>
        /// The designer gives this button DialogResult Cancel, which the form receives on click;
        /// answering No resets it to None so the dialog stays open. No is the default answer.
        /// </summary>
        private void btnAbort_Click(object sender, EventArgs e)
        {
            if (this.IsDataGridTableChanged() && MessageBox.Show(Resources.UILocalization.GetString("CylaNor_SDK_Question_DicardChanges"), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                this.DialogResult = DialogResult.None;
            }
            else
            {
                // Abort replaces the Cancel set by the button; the pending changes are not
                // rejected here.
                this.DialogResult = DialogResult.Abort;
                this.Close();
            }
        }

        /// <summary>
        /// Removes the selected row from the grid after a confirmation listing its visible cell
        /// values; in m_gridTable the row is only marked deleted, or dropped if it was newly added,
        /// and reaches the database when OK saves.
        /// </summary>
        private void btnDeleteData_Click(object sender, EventArgs e)
        {
            int selectedRowIndex = GetSelectedRowIndex();
            // The empty new row is not a record yet and can't be removed.
            if ((selectedRowIndex < 0) || dgvDataTable.Rows[selectedRowIndex].IsNewRow)
            {
                return;
            }
            //
            string stringMessage = "";
            foreach (DataGridViewCell rowCell in dgvDataTable.Rows[selectedRowIndex].Cells)
            {
                if (dgvDataTable.Columns[rowCell.ColumnIndex].Visible)
                {
                    // Each visible cell adds a line such as Name = "Box".
                    stringMessage = stringMessage + dgvDataTable.Columns[rowCell.ColumnIndex].Name + " = \"" + rowCell.Value.ToString() + "\"\n";
                }
            }
            //
            if (MessageBox.Show(Resources.UILocalization.GetString("CylaNor_SDK_Question_DeleteSelectedRecord") + "\n\n" + stringMessage, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }
            // Removing through the grid changes the bound row's state, so IsDataGridTableChanged
            // sees it on OK or Abort.
            dgvDataTable.Rows.Remove(dgvDataTable.Rows[selectedRowIndex]);
        }

        /// <summary>
        /// Takes the DataRow bound to the selected grid row, saves pending changes and closes with
        /// OK. Without a selection, or on a row without a bound DataRowView, it shows a hint and
        /// stays open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            int selectedRowIndex = this.GetSelectedRowIndex();
            if ((selectedRowIndex < 0))
            {
                MessageBox.Show(Resources.UILocalization.GetString("CylaNor_SDK_Message_PleaseSelectRecordFirst"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            //
            DataRowView dataRowView = dgvDataTable.Rows[selectedRowIndex].DataBoundItem as DataRowView;
            if ((dataRowView == null))
            {
                MessageBox.Show(Resources.UILocalization.GetString("CylaNor_SDK_Message_PleaseSelectRecordFirst"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Set before saving so the caller gets the row object itself; a failed save clears it
            // again.
            m_selectedDataRow = dataRowView.Row;
            if (this.IsDataGridTableChanged())
            {
                // Connection and adapter exist only on the query path.
                if (this.m_gridConnection != null & this.m_gridAdapter != null)
                {
                    // A failed save is shown and the dialog stays open, so the user can correct or abort.
                    try
                    {
                        this.m_gridConnection.Open();
                        // Update runs the generated command for each changed row; the grid only
                        // allows the kinds of change that have a command.
                        this.m_gridAdapter.Update(m_gridTable);
                    }
                    catch (Exception ex)
                    {
                        m_selectedDataRow = null;
                        MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    finally { this.m_gridConnection.Close(); }
                }
                else
                {
                    // On the supplied-table path any pending changes are only accepted in memory.
                    this.m_gridTable.AcceptChanges();
                }
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Replaces the grid's default error dialog. It scans the current row for the first cell
        /// that breaks a schema rule, a null in a required non-auto-increment column or text longer
        /// than MaxLength, and names it; with no such cell it shows the exception text. The event
        /// is then marked cancelled.
        /// </summary>
        private void dgvDataTable_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            string errorMessage = "";
            int rowIndex = this.dgvDataTable.CurrentRow.Index;
            int columnIndex = e.ColumnIndex;
            string columnName;
            DataColumn gridColumn;
            object cellValue;
            string cellValueType;
            foreach (DataGridViewCell rowCell in dgvDataTable.Rows[rowIndex].Cells)
            {
                columnIndex = rowCell.ColumnIndex;
                columnName = dgvDataTable.Columns[columnIndex].Name;
                gridColumn = m_gridTable.Columns[columnName];
                cellValue = rowCell.Value;
                cellValueType = rowCell.ValueType.FullName;

                // Example: an empty required Name column that is not auto-increment stops the scan
                // with the mandatory-field message for Name.
                if ((cellValue == DBNull.Value & !gridColumn.AllowDBNull & !gridColumn.AutoIncrement))
                {
                    errorMessage = Resources.UILocalization.GetString("CylaNor_SDK_ErrorMsg_MandatoryFieldNotFilled", columnName);
                    break;
                }
                else
                {
                    if (cellValueType.Equals("System.String"))
                    {
                        int cellValueLength = Convert.ToString(cellValue).Length;
                        // MaxLength is -1 when no limit is known.
                        if (gridColumn.MaxLength >= 0 && gridColumn.MaxLength < cellValueLength)
                        {
                            // Example: 12 characters in a column with MaxLength 10 give a message
                            // built from 12, the column name and 10.
                            errorMessage = Resources.UILocalization.GetString("CylaNor_SDK_ErrorMsg_FieldInputTooLong", cellValueLength, columnName, gridColumn.MaxLength);
                            break;
                        }
                    }
                }
            }
            if ((errorMessage.Equals("")))
            {
                MessageBox.Show(e.Exception.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // columnIndex points at the offending cell here, since this branch follows a
                // break; only a visible cell is selected.
                if (dgvDataTable.Rows[rowIndex].Cells[columnIndex].Visible)
                {
                    dgvDataTable.Rows[rowIndex].Cells[columnIndex].Selected = true;
                }
                MessageBox.Show(errorMessage, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            e.Cancel = true;
        }

        private void dgvDataTable_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            // RowCount includes the empty new row when adding is allowed.
            this.lblRecordCounter.Text = Resources.UILocalization.GetString("CylaNor_SDK_Label_NumberOfRecords", dgvDataTable.RowCount);
        }

        /// <summary>
        /// Turns the search text into a filter over m_gridFilterFields: quotes doubled, wildcard
        /// and bracket characters escaped, then a contains search, or a starts-with search when the
        /// text ends in a space. Example: "ab" gives [Name] LIKE '%ab%' and "ab " gives [Name] LIKE
        /// 'ab%', joined by OR for each field.
        /// </summary>
        private void txtFilter_TextChanged(object sender, EventArgs e)
        {
            string inputText = this.txtFilter.Text;
            // Doubling single quotes keeps the text inside the quoted literal of the expression.
            inputText = inputText.Replace("'", "''");
            inputText = EscapeLikeValue(inputText);
            string newFilter;
            if ((inputText.Equals("")))
            {
                newFilter = "";
            }
            else
            {
                if ((inputText.EndsWith(" ")))
                {
                    // Trim also removes any leading spaces.
                    inputText = inputText.Trim();
                    newFilter = this.BuildFilterCondition(inputText, false);
                }
                else
                {
                    newFilter = this.BuildFilterCondition(inputText, true);
                }
            }
            //
            if ((newFilter.Equals("")))
            {
                dgvDataTable.AllowUserToAddRows = m_allowInsert;
            }
            else
            {
                dgvDataTable.AllowUserToAddRows = false;
            }
            DataGridBindingSource.Filter = newFilter;
        }

        /// <summary>
        /// Wraps *, %, [ and ] in brackets so they match literally in a LIKE pattern; for example
        /// a%b becomes a[%]b.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            System.Text.StringBuilder escapedValue = new System.Text.StringBuilder();
            foreach (char valueChar in value)
            {
                if (valueChar == '*' || valueChar == '%' || valueChar == '[' || valueChar == ']')
                    escapedValue.Append('[').Append(valueChar).Append(']');
                else
                    escapedValue.Append(valueChar);
            }
            return escapedValue.ToString();
        }

        /// <summary>
        /// Returns the row of the selected cell or selected row for the current selection mode, or
        /// -1 when nothing is selected; MultiSelect is off, so there is at most one.
        /// </summary>
        private int GetSelectedRowIndex()
        {
            int rowIndex = -1;
            if (dgvDataTable.SelectionMode == DataGridViewSelectionMode.CellSelect && dgvDataTable.SelectedCells.Count > 0)
            {
                rowIndex = dgvDataTable.SelectedCells[0].RowIndex;
            }
            if (dgvDataTable.SelectionMode == DataGridViewSelectionMode.FullRowSelect && dgvDataTable.SelectedRows.Count > 0)
            {
                rowIndex = dgvDataTable.SelectedRows[0].Cells[0].RowIndex;
            }
            return rowIndex;
        }

        /// <summary>
        /// Any added, modified or deleted row counts; deleted rows stay in Rows until the changes
        /// are accepted.
        /// </summary>
        private bool IsDataGridTableChanged()
        {
            foreach (DataRow dataRow in m_gridTable.Rows)
            {
                if (dataRow.RowState != DataRowState.Unchanged)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Joins one LIKE term per filter field with OR; useFullTextSearch puts % on both sides,
        /// otherwise only at the end. An empty field list yields an empty string, which clears the
        /// filter.
        /// </summary>
        private string BuildFilterCondition(string filterKey, bool useFullTextSearch)
        {
            string filterCondition = "";
            for (int i = 0; i < m_gridFilterFields.Length; i++)
            {
                if (i > 0)
                {
                    filterCondition += " OR ";
                }
                if (useFullTextSearch)
                {
                    filterCondition += m_gridFilterFields[i] + " LIKE '%" + filterKey + "%'";
                }
                else
                {
                    filterCondition += m_gridFilterFields[i] + " LIKE '" + filterKey + "%'";
                }
            }
            return filterCondition;
        }

        #endregion

        /// <summary>
        /// Null until OK succeeds.
        /// </summary>
        public DataRow SelectedDataRow
        {
            get { return m_selectedDataRow; }
        }

        #region "Windows Form Designer"

        /// <summary>
        /// Owns the BindingSource and is disposed with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        //'NOTE: The following procedure is required by the Windows Form Designer
        //'It can be modified using the Windows Form Designer.  
        //'Do not modify it using the code editor.
        protected void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataGridDialog));
            this.lblRecordCounter = new System.Windows.Forms.Label();
            this.dgvDataTable = new System.Windows.Forms.DataGridView();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.lblFilter = new System.Windows.Forms.Label();
            this.btnAbort = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.DataGridBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btnDeleteData = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDataTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // lblRecordCounter
            // 
            this.lblRecordCounter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblRecordCounter.AutoSize = true;
            this.lblRecordCounter.Location = new System.Drawing.Point(12, 249);
            this.lblRecordCounter.Name = "lblRecordCounter";
            this.lblRecordCounter.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblRecordCounter.Size = new System.Drawing.Size(117, 13);
            this.lblRecordCounter.TabIndex = 11;
            this.lblRecordCounter.Text = "Anzahl der Datensätze:";
            this.lblRecordCounter.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dgvDataTable
            // 
            this.dgvDataTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvDataTable.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvDataTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDataTable.Location = new System.Drawing.Point(12, 32);
            this.dgvDataTable.MultiSelect = false;
            this.dgvDataTable.Name = "dgvDataTable";
            this.dgvDataTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvDataTable.Size = new System.Drawing.Size(610, 214);
            this.dgvDataTable.TabIndex = 2;
            this.dgvDataTable.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvDataTable_DataError);
            this.dgvDataTable.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.dgvDataTable_RowStateChanged);
            // 
            // txtFilter
            // 
            this.txtFilter.Location = new System.Drawing.Point(50, 6);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(251, 20);
            this.txtFilter.TabIndex = 1;
            this.txtFilter.TextChanged += new System.EventHandler(this.txtFilter_TextChanged);
            // 
            // lblFilter
            // 
            this.lblFilter.AutoSize = true;
            this.lblFilter.Location = new System.Drawing.Point(12, 9);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.Size = new System.Drawing.Size(32, 13);
            this.lblFilter.TabIndex = 8;
            this.lblFilter.Text = "Filter:";
            // 
            // btnAbort
            // 
            this.btnAbort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAbort.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAbort.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnAbort.Location = new System.Drawing.Point(12, 275);
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.Size = new System.Drawing.Size(110, 25);
            this.btnAbort.TabIndex = 6;
            this.btnAbort.Text = "&Abbruch";
            this.btnAbort.UseVisualStyleBackColor = true;
            this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnOK.Location = new System.Drawing.Point(512, 275);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(110, 25);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnDeleteData
            // 
            this.btnDeleteData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.btnDeleteData.Location = new System.Drawing.Point(250, 275);
            this.btnDeleteData.Name = "btnDeleteData";
            this.btnDeleteData.Size = new System.Drawing.Size(137, 24);
            this.btnDeleteData.TabIndex = 12;
            this.btnDeleteData.Text = "Datensatz löschen";
            this.btnDeleteData.UseVisualStyleBackColor = true;
            this.btnDeleteData.Click += new System.EventHandler(this.btnDeleteData_Click);
            // 
            // DataGridDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnAbort;
            this.ClientSize = new System.Drawing.Size(634, 312);
            this.Controls.Add(this.btnDeleteData);
            this.Controls.Add(this.lblRecordCounter);
            this.Controls.Add(this.dgvDataTable);
            this.Controls.Add(this.txtFilter);
            this.Controls.Add(this.lblFilter);
            this.Controls.Add(this.btnAbort);
            this.Controls.Add(this.btnOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(650, 350);
            this.Name = "DataGridDialog";
            this.Text = "DataGridDialog";
            ((System.ComponentModel.ISupportInitialize)(this.dgvDataTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.Windows.Forms.Label lblRecordCounter;
        protected System.Windows.Forms.DataGridView dgvDataTable;
        private System.Windows.Forms.TextBox txtFilter;
        private System.Windows.Forms.Label lblFilter;
        private System.Windows.Forms.Button btnAbort;
        private System.Windows.Forms.Button btnOK;
        /// <summary>
        /// Its Filter property carries the search expression.
        /// </summary>
        private System.Windows.Forms.BindingSource DataGridBindingSource;
        private System.Windows.Forms.Button btnDeleteData;

        #endregion
    }
}
