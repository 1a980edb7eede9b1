using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CylaNor.SDK.Diagnostics;
using CylaNor.SDK.Resources;

namespace CylaNor.SDK.Windows.Forms.Extensions
{
    /// <summary>
    /// Extends the functionality of a data grid view.
    /// </summary>
    public static class DataGridView_Ext
    {
        private static void ValidateDataGridViewParameter(this DataGridView dataGridView, string methodName)
        {
            if (dataGridView == null)
            {
                string errorMessage = UILocalization.GetString("CylaNor_SDK_ErrorMsg_ExtensionObjectOfExtensionIsNull",
                    string.Format("{0}.{1}", typeof(DataGridView_Ext).Name, methodName));
                ArgumentNullException ex = new ArgumentNullException("dataGridView", errorMessage);
                ApplicationLog.WriteException(ex);
                throw ex;
            }
        }

        private static void Throw(Exception ex)
        {
            ApplicationLog.WriteException(ex);
            throw ex;
        }

        #region Public Methods ****************************************************************************

        /// <summary>
        /// Checks the row index and the column index of a cell of the grid.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">Thrown if the grid is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown if an index is out of range.</exception>
        public static void ValidateCellParameter(this DataGridView dataGridView, int rowIndex, int columnIndex)
        {
            dataGridView.ValidateDataGridViewParameter(MethodBase.GetCurrentMethod().Name);
            if (rowIndex < 0 || rowIndex >= dataGridView.RowCount)
                Throw(new ArgumentOutOfRangeException("rowIndex", rowIndex, UILocalization.GetString(UIErrorMessage.InvalidRowIndexOfDataGridView, rowIndex, dataGridView.Name)));
            if (columnIndex < 0 || columnIndex >= dataGridView.ColumnCount)
                Throw(new ArgumentOutOfRangeException("columnIndex", columnIndex, UILocalization.GetString(UIErrorMessage.InvalidColumnIndexOfDataGridView, columnIndex, dataGridView.Name)));
        }

        /// <summary>
        /// Checks the row index and the column name of a cell of the grid.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">Thrown if the grid is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown if the row index is out of range.</exception>
        /// <exception cref="System.ArgumentException">Thrown if the grid has no column of that name.</exception>
        public static void ValidateCellParameter(this DataGridView dataGridView, int rowIndex, string columnName)
        {
            dataGridView.ValidateDataGridViewParameter(MethodBase.GetCurrentMethod().Name);
            if (rowIndex < 0 || rowIndex >= dataGridView.RowCount)
                Throw(new ArgumentOutOfRangeException("rowIndex", rowIndex, UILocalization.GetString(UIErrorMessage.InvalidRowIndexOfDataGridView, rowIndex, dataGridView.Name)));
            if (columnName == null || !dataGridView.Columns.Contains(columnName))
                Throw(new ArgumentException(UILocalization.GetString(UIErrorMessage.InvalidColumnNameOfDataGridView, columnName, dataGridView.Name), "columnName"));
        }

        /// <summary>
        /// True if the grid has a cell at the row index and column index.
        /// </summary>
        public static bool AreCellParametersValid(this DataGridView dataGridView, int rowIndex, int columnIndex)
        {
            return dataGridView != null && rowIndex >= 0 && rowIndex < dataGridView.RowCount
                   && columnIndex >= 0 && columnIndex < dataGridView.ColumnCount;
        }

        /// <summary>
        /// True if the cell is a combo box cell.
        /// </summary>
        public static bool IsComboBoxCell(this DataGridView dataGridView, int rowIndex, int columnIndex)
        {
            dataGridView.ValidateCellParameter(rowIndex, columnIndex);
            return dataGridView[columnIndex, rowIndex].IsComboBoxCell();
        }

        /// <summary>
        /// Gets the combo box cell.
        /// </summary>
        /// <exception cref="System.InvalidCastException">Thrown if the cell is no combo box cell.</exception>
        public static DataGridViewComboBoxCell GetComboBoxCell(this DataGridView dataGridView, int rowIndex, int columnIndex)
        {
            dataGridView.ValidateCellParameter(rowIndex, columnIndex);
            return ToComboBoxCell(dataGridView[columnIndex, rowIndex]);
        }

        /// <summary>
        /// Gets the combo box cell.
        /// </summary>
        /// <exception cref="System.InvalidCastException">Thrown if the cell is no combo box cell.</exception>
        public static DataGridViewComboBoxCell GetComboBoxCell(this DataGridView dataGridView, int rowIndex, string columnName)
        {
            dataGridView.ValidateCellParameter(rowIndex, columnName);
            return ToComboBoxCell(dataGridView[columnName, rowIndex]);
        }

        private static DataGridViewComboBoxCell ToComboBoxCell(DataGridViewCell cell)
        {
            if (!cell.IsComboBoxCell())
                Throw(new InvalidCastException(UILocalization.GetString(UIErrorMessage.CellIsNotOfTypeDataGridViewComboBoxCell)));
            return (DataGridViewComboBoxCell)cell;
        }

        /// <summary>
        /// Gets the value of the cell as an integer value.
        /// </summary>
        /// <exception cref="System.InvalidCastException">If the cell could not be parsed to an integer value.</exception>
        public static int GetCellInt32Value(this DataGridView dataGridView, int rowIndex, string columnName)
        {
            dataGridView.ValidateCellParameter(rowIndex, columnName);
            return dataGridView.Rows[rowIndex].GetCellInt32Value(columnName);
        }

        /// <summary>
        /// Tries to get the value of the cell as an integer value.
        /// </summary>
        public static bool TryToGetCellInt32Value(this DataGridView dataGridView, int rowIndex, int columnIndex, out int value)
        {
            value = 0;
            return dataGridView.AreCellParametersValid(rowIndex, columnIndex)
                   && dataGridView.Rows[rowIndex].TryToGetCellInt32Value(columnIndex, out value);
        }

        /// <summary>
        /// Tries to get the value of the cell as an integer value.
        /// </summary>
        public static bool TryToGetCellInt32Value(this DataGridView dataGridView, int rowIndex, string columnName, out int value)
        {
            value = 0;
            return dataGridView != null && rowIndex >= 0 && rowIndex < dataGridView.RowCount
                   && dataGridView.Rows[rowIndex].TryToGetCellInt32Value(columnName, out value);
        }

        /// <summary>
        /// Adds a column for each property of the type that carries a DataGridViewColumnGenerator
        /// attribute, in the order of their DisplayIndex, bound to the property by name. The grid
        /// no longer generates columns by itself.
        /// </summary>
        public static void GenerateColumnsFromAttribute(this DataGridView dataGridView, Type type)
        {
            dataGridView.ValidateDataGridViewParameter(MethodBase.GetCurrentMethod().Name);
            dataGridView.AutoGenerateColumns = false;

            var properties = type.GetProperties()
                .Select(p => new { Property = p, Attribute = p.GetCustomAttribute<DataGridViewColumnGeneratorAttribute>() })
                .Where(p => p.Attribute != null)
                .OrderBy(p => p.Attribute.DisplayIndex);

            foreach (var item in properties)
            {
                DataGridViewColumnGeneratorAttribute attribute = item.Attribute;
                DataGridViewColumn column = (DataGridViewColumn)Activator.CreateInstance(attribute.ColumnType);
                column.Name = item.Property.Name;
                column.DataPropertyName = item.Property.Name;
                column.HeaderText = attribute.HeaderText;
                column.ToolTipText = attribute.ToolTipText;
                column.ReadOnly = attribute.ReadOnly;
                column.Resizable = attribute.Resizable;
                column.AutoSizeMode = attribute.AutoSizeMode;
                column.MinimumWidth = attribute.MinimumWidth;
                if (attribute.Width > 0) { column.Width = attribute.Width; }
                if (attribute.FillWeight > 0) { column.FillWeight = attribute.FillWeight; }

                DataGridViewComboBoxColumn comboBoxColumn = column as DataGridViewComboBoxColumn;
                if (comboBoxColumn != null)
                {
                    comboBoxColumn.DataSource = attribute.DataSource;
                    comboBoxColumn.DisplayMember = attribute.DisplayMember;
                    comboBoxColumn.ValueMember = attribute.ValueMember;
                }
                DataGridViewCheckBoxColumn checkBoxColumn = column as DataGridViewCheckBoxColumn;
                if (checkBoxColumn != null)
                {
                    checkBoxColumn.TrueValue = attribute.TrueValue;
                    checkBoxColumn.FalseValue = attribute.FalseValue;
                    checkBoxColumn.IndeterminateValue = attribute.IndeterminateValue;
                }

                dataGridView.Columns.Add(column);
            }
        }

        #endregion  ***************************************************************************************
    }
}
