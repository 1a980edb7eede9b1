using CylaNor.SDK.Diagnostics;
using CylaNor.SDK.Resources;
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace CylaNor.SDK.Windows.Forms.Extensions
{
    /// <summary>
    /// Extends the functionality of a data grid view row.
    /// </summary>
    public static class DataGridViewRow_Ext
    {
        /// <summary>
        /// Same log-then-throw null check as the other extensions, with the parameter named "row".
        /// </summary>
        private static void ValidateDataGridViewRowParameter(this DataGridViewRow row,
                                                             string methodName)
        {
            if (row == null)
            {
                string className = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                methodName = string.Format("{0}.{1}", className, methodName);

                string errorMessage = UILocalization.GetString("CylaNor_SDK_ErrorMsg_ExtensionObjectOfExtensionIsNull",
                    methodName);

                ArgumentNullException ex = new ArgumentNullException("row", errorMessage);
                ApplicationLog.WriteException(ex);

                throw ex;
            }
        }

        #region Public Methods ****************************************************************************

        /// <summary>
        /// Gets the value of the current row in the specified column as a boolean value.
        /// </summary>
        /// <param name="row">The currently selected row.</param>
        /// <param name="column">The column of the boolean value.</param>
        /// <returns>A boolean value</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if the provided parameter is null.</exception>
        /// <exception cref="System.InvalidCastException">
        /// If the cell could not be parsed to a boolean value.
        /// </exception>
        public static bool GetCellBooleanValue(this DataGridViewRow row,
                                               DataGridViewColumn column)
        {
            // A null column becomes index -1, which the index overload's cell check is relied on
            // to reject.
            ValidateDataGridViewRowParameter(row, System.Reflection.MethodBase.GetCurrentMethod().Name);

            int columnIndex = (column != null) ? column.Index : -1;
            return row.GetCellBooleanValue(columnIndex);
        }

        /// <summary>
        /// Gets the value of the current row in the specified column as a boolean value.
        /// </summary>
        /// <param name="row">The currently selected row.</param>
        /// <param name="columnIndex">The column index of the boolean value.</param>
        /// <returns>A boolean value</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if the provided parameter is null.</exception>
        /// <exception cref="System.InvalidCastException">
        /// If the cell could not be parsed to a boolean value.
        /// </exception>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// Thrown if a value is out of range.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// If the passed value could not be converted.
        /// </exception>
        public static bool GetCellBooleanValue(this DataGridViewRow row,
                                               int columnIndex)
        {
            ValidateDataGridViewRowParameter(row, System.Reflection.MethodBase.GetCurrentMethod().Name);

            // This validates the get row index and the column index
            row.DataGridView.ValidateCellParameter(row.Index, columnIndex);

            // The grid indexer takes the column first and the row second.
            return row.DataGridView[columnIndex, row.Index].GetBooleanValue();
        }

        /// <summary>
        /// Gets the value of the current row in the specified column as a boolean value.
        /// </summary>
        /// <param name="row">The currently selected row.</param>
        /// <param name="columnName">The column name of the boolean value.</param>
        /// <returns>A boolean value</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if the provided parameter is null.</exception>
        /// <exception cref="System.InvalidCastException">
        /// If the cell could not be parsed to a boolean value.
        /// </exception>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// Thrown if a value is out of range.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// If the passed value could not be converted.
        /// </exception>
        public static bool GetCellBooleanValue(this DataGridViewRow row,
                                               string columnName)
        {
            ValidateDataGridViewRowParameter(row, System.Reflection.MethodBase.GetCurrentMethod().Name);

            // This validates the get row index and the column name
            row.DataGridView.ValidateCellParameter(row.Index, columnName);

            // Column names are looked up through the grid's Columns collection.
            return row.DataGridView[columnName, row.Index].GetBooleanValue();
        }

        /// <summary>
        /// Gets the value of the current row in the specified column as an integer value.
        /// </summary>
        /// <param name="row">The currently selected row.</param>
        /// <param name="column">The column of the integer value.</param>
        /// <returns>An integer value</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if the provided parameter is null.</exception>
        /// <exception cref="System.InvalidCastException">
        /// If the cell could not be parsed to an integer value.
        /// </exception>
        public static int GetCellInt32Value(this DataGridViewRow row,
                                            DataGridViewColumn column)
        {
            ValidateDataGridViewRowParameter(row, System.Reflection.MethodBase.GetCurrentMethod().Name);

            // A null column becomes -1 and is rejected by the index overload, as in the boolean
            // version.
            int columnIndex = (column != null) ? column.Index : -1;
            return row.GetCellInt32Value(columnIndex);
        }

        /// <summary>
        /// Gets the value of the current row in the specified cell as an integer value.
        /// </summary>
        /// <param name="row">The currently selected row.</param>
        /// <param name="columnIndex">The column index of the integer value.</param>
        /// <returns>An integer value</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if the provided parameter is null.</exception>
        /// <exception cref="System.InvalidCastException">
        /// If the cell could not be parsed to an integer value.
        /// </exception>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// Thrown if a value is out of range.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// If the passed value could not be converted.
        /// </exception>
        public static int GetCellInt32Value(this DataGridViewRow row,
                                            int columnIndex)
        {
            ValidateDataGridViewRowParameter(row, System.Reflection.MethodBase.GetCurrentMethod().Name);

            // This validates the get row index and the column index
            row.DataGridView.ValidateCellParameter(row.Index, columnIndex);

            // Goes through the cell's GetInt32Value, so a null, empty or non-integer cell throws
            // InvalidCastException.
            return row.DataGridView[columnIndex, row.Index].GetInt32Value();
        }

        /// <summary>
        /// Gets the value of the current row in the specified cell as an integer value.
        /// </summary>
        /// <param name="row">The currently selected row.</param>
        /// <param name="columnName">The column name of the integer value.</param>
        /// <returns>An integer value</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if the provided parameter is null.</exception>
        /// <exception cref="System.InvalidCastException">
        /// If the cell could not be parsed to an integer value.
        /// </exception>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// Thrown if a value is out of range.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// If the passed value could not be converted.
        /// </exception>
        public static int GetCellInt32Value(this DataGridViewRow row,
                                            string columnName)
        {
            ValidateDataGridViewRowParameter(row, System.Reflection.MethodBase.GetCurrentMethod().Name);

            // This validates the get row index and the column name
            row.DataGridView.ValidateCellParameter(row.Index, columnName);

            return row.DataGridView[columnName, row.Index].GetInt32Value();
        }

        /// <summary>
        /// Gets the value of the current row in the specified column as a string value.
        /// </summary>
        /// <param name="row">The currently selected row.</param>
        /// <param name="column">The column of the string value.</param>
        /// <returns>A string value</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if the provided parameter is null.</exception>
        public static string GetCellStringValue(this DataGridViewRow row,
                                                DataGridViewColumn column)
        {
            ValidateDataGridViewRowParameter(row, System.Reflection.MethodBase.GetCurrentMethod().Name);

            // A null column again becomes -1 and is left to the index overload's check.
            int columnIndex = (column != null) ? column.Index : -1;
            return row.GetCellStringValue(columnIndex);
        }

        /// <summary>
        /// Gets the value of the current row in the specified cell as a string value.
        /// </summary>
        /// <param name="row">The currently selected row.</param>
        /// <param name="columnIndex">The column index of the string value.</param>
        /// <returns>A string value</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if the provided parameter is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// Thrown if a value is out of range.
        /// </exception>
        public static string GetCellStringValue(this DataGridViewRow row,
                                                int columnIndex)
        {
            ValidateDataGridViewRowParameter(row, System.Reflection.MethodBase.GetCurrentMethod().Name);

            // This validates the get row index and the column index
            row.DataGridView.ValidateCellParameter(row.Index, columnIndex);

            // A null or DBNull cell gives an empty string here, not null.
            return row.DataGridView[columnIndex, row.Index].GetStringValue();
        }

        /// <summary>
        /// Gets the value of the current row in the specified column as a string value.
        /// </summary>
        /// <param name="row">The currently selected row.</param>
        /// <param name="columnName">The column name of the string value.</param>
        /// <returns>A string value</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if the provided parameter is null.</exception>
        public static string GetCellStringValue(this DataGridViewRow row,
                                                string columnName)
        {
            ValidateDataGridViewRowParameter(row, System.Reflection.MethodBase.GetCurrentMethod().Name);

            // This validates the get row index and the column name
            row.DataGridView.ValidateCellParameter(row.Index, columnName);

            return row.DataGridView[columnName, row.Index].GetStringValue();
        }

        /// <summary>
        /// Gets the value of the current row in the specified column as an object.
        /// </summary>
        /// <param name="row">The currently selected row.</param>
        /// <param name="column">The column of the object.</param>
        /// <returns>An object</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if the provided parameter is null.</exception>
        public static object GetCellValue(this DataGridViewRow row,
                                          DataGridViewColumn column)
        {
            ValidateDataGridViewRowParameter(row, System.Reflection.MethodBase.GetCurrentMethod().Name);

            int columnIndex = (column != null) ? column.Index : -1;
            return row.GetCellValue(columnIndex);
        }

        /// <summary>
        /// Gets the value of the current row in the specified cell as an object.
        /// </summary>
        /// <param name="row">The currently selected row.</param>
        /// <param name="columnIndex">The column index of the object.</param>
        /// <returns>An object</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if the provided parameter is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// Thrown if a value is out of range.
        /// </exception>
        public static object GetCellValue(this DataGridViewRow row,
                                          int columnIndex)
        {
            ValidateDataGridViewRowParameter(row, System.Reflection.MethodBase.GetCurrentMethod().Name);

            // This validates the get row index and the column index
            row.DataGridView.ValidateCellParameter(row.Index, columnIndex);

            // Returns the raw value, which may be null or DBNull, with no conversion.
            return row.DataGridView[columnIndex, row.Index].Value;
        }

        /// <summary>
        /// Gets the value of the current row in the specified cell as an object.
        /// </summary>
        /// <param name="row">The currently selected row.</param>
        /// <param name="columnName">The column name of the object.</param>
        /// <returns>An object</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if the provided parameter is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// Thrown if a value is out of range.
        /// </exception>
        public static object GetCellValue(this DataGridViewRow row,
                                          string columnName)
        {
            ValidateDataGridViewRowParameter(row, System.Reflection.MethodBase.GetCurrentMethod().Name);

            // This validates the get row index and the column name
            row.DataGridView.ValidateCellParameter(row.Index, columnName);

            // As above, the raw value of the named cell is returned without conversion.
            return row.DataGridView[columnName, row.Index].Value;
        }

        /// <summary>
        /// Tries to get the value of the current row as a boolean value.
        /// </summary>
        /// <param name="row">The row to extend.</param>
        /// <param name="column">The column to get the value from.</param>
        /// <param name="value">The row value.</param>
        /// <returns>
        /// True if the convertion was successfull.
        /// </returns>
        public static bool TryToGetCellBooleanValue(this DataGridViewRow row, DataGridViewColumn column, out bool value)
        {
            // On any failure the value stays false; the row itself is not checked here but in the
            // called overload, which logs a null row before throwing.
            value = false;
            try
            {
                // The index is worked out inside the try, so all failures end up returning false.
                int columnIndex = (column != null) ? column.Index : -1;
                value = row.GetCellBooleanValue(columnIndex);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tries to get the value of the current row as a boolean value.
        /// </summary>
        /// <param name="row">The row to extend.</param>
        /// <param name="columnIndex">The column index to get the value from.</param>
        /// <param name="value">The row value.</param>
        /// <returns>
        /// True if the convertion was successfull.
        /// </returns>
        public static bool TryToGetCellBooleanValue(this DataGridViewRow row, int columnIndex, out bool value)
        {
            value = false;
            try
            {
                value = row.GetCellBooleanValue(columnIndex);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tries to get the value of the current row as a boolean value.
        /// </summary>
        /// <param name="row">The row to extend.</param>
        /// <param name="columnName">The column name of the value.</param>
        /// <param name="value">The row value.</param>
        /// <returns>
        /// True if the convertion was successfull.
        /// </returns>
        public static bool TryToGetCellBooleanValue(this DataGridViewRow row, string columnName, out bool value)
        {
            value = false;
            try
            {
                value = row.GetCellBooleanValue(columnName);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tries to get the value of the current row as an integer value.
        /// </summary>
        /// <param name="row">The row to extend.</param>
        /// <param name="column">The column to get the value from.</param>
        /// <param name="value">The row value.</param>
        /// <returns>
        /// True if the convertion was successfull.
        /// </returns>
        public static bool TryToGetCellInt32Value(this DataGridViewRow row, DataGridViewColumn column, out int value)
        {
            // On failure the value stays 0, so a zero result needs the return value to be told
            // apart.
            value = 0;
            try
            {
                int columnIndex = (column != null) ? column.Index : -1;
                value = row.GetCellInt32Value(columnIndex);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tries to get the value of the current row as an integer value.
        /// </summary>
        /// <param name="row">The row to extend.</param>
        /// <param name="columnIndex">The column index to get the value from.</param>
        /// <param name="value">The row value.</param>
        /// <returns>
        /// True if the convertion was successfull.
        /// </returns>
        public static bool TryToGetCellInt32Value(this DataGridViewRow row, int columnIndex, out int value)
        {
            value = 0;
            try
            {
                value = row.GetCellInt32Value(columnIndex);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tries to get the value of the current row as an integer value.
        /// </summary>
        /// <param name="row">The row to extend.</param>
        /// <param name="columnName">The column name of the value.</param>
        /// <param name="value">The row value.</param>
        /// <returns>
        /// True if the convertion was successfull.
        /// </returns>
        public static bool TryToGetCellInt32Value(this DataGridViewRow row, string columnName, out int value)
        {
            value = 0;
            try
            {
                value = row.GetCellInt32Value(columnName);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tries to get the value of the current row as a string value.
        /// </summary>
        /// <param name="row">The row to extend.</param>
        /// <param name="column">The column to get the value from.</param>
        /// <param name="value">The row value.</param>
        /// <returns>
        /// True if the convertion was successfull.
        /// </returns>
        public static bool TryToGetCellStringValue(this DataGridViewRow row, DataGridViewColumn column, out string value)
        {
            // On failure the value stays null; on success it is never null, because empty cells
            // give an empty string.
            value = null;
            try
            {
                int columnIndex = (column != null) ? column.Index : -1;
                value = row.GetCellStringValue(columnIndex);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tries to get the value of the current row as a string value.
        /// </summary>
        /// <param name="row">The row to extend.</param>
        /// <param name="columnIndex">The column index to get the value from.</param>
        /// <param name="value">The row value.</param>
        /// <returns>
        /// True if the convertion was successfull.
        /// </returns>
        public static bool TryToGetCellStringValue(this DataGridViewRow row, int columnIndex, out string value)
        {
            value = null;
            try
            {
                value = row.GetCellStringValue(columnIndex);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tries to get the value of the current row as a string value.
        /// </summary>
        /// <param name="row">The row to extend.</param>
        /// <param name="columnName">The column name with the value.</param>
        /// <param name="value">The row value.</param>
        /// <returns>
        /// True if the convertion was successfull.
        /// </returns>
        public static bool TryToGetCellStringValue(this DataGridViewRow row, string columnName, out string value)
        {
            value = null;
            try
            {
                value = row.GetCellStringValue(columnName);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tries to get the value of the current row as an object.
        /// </summary>
        /// <param name="row">The row to extend.</param>
        /// <param name="column">The column to get the value from.</param>
        /// <param name="value">The row value.</param>
        /// <returns>
        /// True if the convertion was successfull.
        /// </returns>
        public static bool TryToGetCellValue(this DataGridViewRow row, DataGridViewColumn column, out object value)
        {
            // Here a successful result can itself be null or DBNull, so only the return value
            // shows whether the cell was found.
            value = null;
            try
            {
                int columnIndex = (column != null) ? column.Index : -1;
                value = row.GetCellValue(columnIndex);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tries to get the value of the current row as an object.
        /// </summary>
        /// <param name="row">The row to extend.</param>
        /// <param name="columnIndex">The column index to get the value from.</param>
        /// <param name="value">The row value.</param>
        /// <returns>
        /// True if the convertion was successfull.
        /// </returns>
        public static bool TryToGetCellValue(this DataGridViewRow row, int columnIndex, out object value)
        {
            value = null;
            try
            {
                value = row.GetCellValue(columnIndex);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tries to get the value of the current row as an object.
        /// </summary>
        /// <param name="row">The row to extend.</param>
        /// <param name="columnName">The column name with the value.</param>
        /// <param name="value">The row value.</param>
        /// <returns>
        /// True if the convertion was successfull.
        /// </returns>
        public static bool TryToGetCellValue(this DataGridViewRow row, string columnName, out object value)
        {
            value = null;
            try
            {
                value = row.GetCellValue(columnName);
            }
            catch
            {
                return false;
            }

            return true;
        }

        #endregion  ***************************************************************************************
    }
}
