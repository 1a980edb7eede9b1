using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CylaNor.SDK.Diagnostics;
using CylaNor.SDK.Resources;
using CylaNor.SDK.Drawing.Extensions;

namespace CylaNor.SDK.Windows.Forms.Extensions
{
    /// <summary>
    /// Extends the functionality of a data grid view column.
    /// </summary>
    public static class DataGridViewColumn_Ext
    {
        /// <summary>
        /// Added to the measured text width before rounding, so it has almost no effect.
        /// </summary>
        private const double mc_DefaultWidthPadding = 0.5;

        /// <summary>
        /// Same log-then-throw null check as the cell extensions, with the parameter named
        /// "column".
        /// </summary>
        private static void ValidateDataGridViewColumnParameter(this DataGridViewColumn column,
                                                                string methodName)
        {
            if (column == null)
            {
                string className = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                methodName = string.Format("{0}.{1}", className, methodName);

                string errorMessage = UILocalization.GetString("CylaNor_SDK_ErrorMsg_ExtensionObjectOfExtensionIsNull",
                    methodName);

                ArgumentNullException ex = new ArgumentNullException("column", errorMessage);
                ApplicationLog.WriteException(ex);

                throw ex;
            }
        }

        #region Public Methods *********************************************************

        /// <summary>
        /// Gets the maximum needed width of the current column.
        /// </summary>
        /// <param name="column">The column to extend.</param>
        /// <param name="font">The width of the column depends on this font.</param>
        /// <param name="widthPadding">The space in front of and after the column header.</param>
        /// <returns>An Integer containing the maximum with of the column.</returns>
        public static int GetMaxColumnWidth(this DataGridViewColumn column, Font font = null, double widthPadding = mc_DefaultWidthPadding)
        {
            // The table is null, so only the header text is measured.
            return column.GetMaxColumnWidth(font, null, "", widthPadding);
        }


        //----------------------------------------------------------------------------------- Common Core --------------
        /// <summary>
        /// Gets the maximum needed width of the current column.
        /// </summary>
        /// <param name="column">The column to extend.</param>
        /// <param name="font">The width of the column depends on this font.</param>
        /// <param name="valueTable">Used to look through the maximum needed width.</param>
        /// <param name="valueColumn">The column in which the width is to be estimated.</param>
        /// <param name="widthPadding">The space in front of and after the column header.</param>
        /// <returns>An Integer containing the maximum with of the column.</returns>
        public static int GetMaxColumnWidth(this DataGridViewColumn column, Font font = null,
            DataTable valueTable = null, string valueColumn = "", double widthPadding = mc_DefaultWidthPadding)
        {
            // The font is chosen in this order: the argument, then the column's default cell
            // style, then Control.DefaultFont.
            column.ValidateDataGridViewColumnParameter(System.Reflection.MethodBase.GetCurrentMethod().Name);

            if (font == null)
            {
                font = column.DefaultCellStyle.Font;
            }
            if (font == null)
            {
                font = Control.DefaultFont;
            }

            // The header width sets the lower bound. Example: a header 57.3 px wide plus 0.5
            // padding gives 57.8, which rounds to 58.
            int maxWidth = Convert.ToInt32(font.MeasureString(column.HeaderText).Width + widthPadding);
            int rowWidth = 0;
            // A missing table, an empty column name or an unknown column all fall back to the
            // header width alone.
            if (valueTable == null)
            {
                return maxWidth;
            }
            if (string.IsNullOrEmpty(valueColumn))
            {
                return maxWidth;
            }
            if (!valueTable.Columns.Contains(valueColumn))
            {
                return maxWidth;
            }
                    
            // Every row is measured except deleted ones, whose values can't be read; a DBNull
            // value measures as an empty string.
            foreach (DataRow row in valueTable.Rows)
            {
                if (row.RowState == DataRowState.Deleted) { continue; }
                // Convert.ToInt32 rounds half to even, so 40.5 becomes 40 and 41.5 becomes 42.
                rowWidth = Convert.ToInt32(font.MeasureString(Convert.ToString(row[valueColumn])).Width + widthPadding);
                if (rowWidth > maxWidth)
                {
                    maxWidth = rowWidth;
                }
            }
            return maxWidth;
        }

        #endregion  ***************************************************************************************
    }
}
