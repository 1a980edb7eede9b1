/*
 * Sizes a table-bound combo box column to fit its widest text. The header and, when the column's
 * BindingSource wraps a DataTable or DataView, each non-deleted value of the display member column
 * are measured by GetMaxColumnWidth with a 20-unit padding, and the largest result becomes the
 * column width.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace CylaNor.SDK.Windows.Forms.Extensions
{
    /// <summary>
    /// Extends the functionality of a data grid view combo box column from table.
    /// </summary>
    public static class DataGridViewComboBoxColumnFromTable_Ext
    {
        /// <summary>
        /// Added to every measured text width before rounding, e.g. a header measuring 40.3 gives
        /// Convert.ToInt32(60.3) = 60.
        /// </summary>
        private const double mc_DefaultWidthPadding = 20;

        /// <summary>
        /// Turns a null column into an ArgumentNullException named "column", written to the
        /// application log before it is thrown; the message names
        /// "DataGridViewComboBoxColumnFromTable_Ext.&lt;methodName&gt;".
        /// </summary>
        private static void ValidateDataGridViewColumnParameter(this DataGridViewComboBoxColumnFromTable column, string methodName)
        {
            if (column == null)
            {
                string className = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                methodName = string.Format("{0}.{1}", className, methodName);

                string errorMessage = CylaNor.SDK.Resources.UILocalization.GetString("CylaNor_SDK_ErrorMsg_ExtensionObjectOfExtensionIsNull",
                    methodName);

                ArgumentNullException ex = new ArgumentNullException("column", errorMessage);
                CylaNor.SDK.Diagnostics.ApplicationLog.WriteException(ex);

                throw ex;
            }
        }

        #region Public Methods *********************************************************

        /// <summary>
        /// Sets the maximum necessary width of a column.
        /// </summary>
        /// <param name="column">The column to extend.</param>
        /// <param name="font">The used font in the column.</param>
        /// <exception cref="System.ArgumentNullException">Thrown if the provided parameter is null.</exception>
        public static void SetMaxColumnWidth(this DataGridViewComboBoxColumnFromTable column,
            System.Drawing.Font font = null)
        {
            // Runs first, because an extension call on a null column still reaches this method.
            column.ValidateDataGridViewColumnParameter(System.Reflection.MethodBase.GetCurrentMethod().Name);

            BindingSource source = column.DataSource as BindingSource;

            DataTable dataTable = null;
            // Any other data source leaves dataTable null, so only the header text is measured.
            if (source.DataSource is System.Data.DataTable)
            {
                dataTable = (source.DataSource as System.Data.DataTable);
            }
            else if (source.DataSource is System.Data.DataView)
            {
                dataTable = (source.DataSource as System.Data.DataView).Table;
            }
            int maxWidth = column.GetMaxColumnWidth(font, dataTable, column.DisplayMember, mc_DefaultWidthPadding);
            // A zero or negative result leaves the current width unchanged.
            if (maxWidth > 0)
            {
                column.Width = maxWidth;
            }
        }

        #endregion  ***************************************************************************************
    }
}
