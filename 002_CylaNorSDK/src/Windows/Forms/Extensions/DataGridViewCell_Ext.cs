using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using CylaNor.SDK.Diagnostics;
using CylaNor.SDK.Resources;

namespace CylaNor.SDK.Windows.Forms.Extensions
{
    /// <summary>
    /// Extends the functionality of a data grid view cell.
    /// </summary>
    public static class DataGridViewCell_Ext
    {
        /// <summary>
        /// Shared null check for every cell extension: it logs the ArgumentNullException before
        /// throwing, and the message names this class and the calling method.
        /// </summary>
        private static void ValidateDataGridViewCellParameter(this DataGridViewCell cell,
                                                              string methodName)
        {
            if (cell == null)
            {
                // GetCurrentMethod here is this validator, so DeclaringType is always this
                // extension class.
                string className = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                methodName = string.Format("{0}.{1}", className, methodName);

                string errorMessage = UILocalization.GetString("CylaNor_SDK_ErrorMsg_ExtensionObjectOfExtensionIsNull",
                    methodName);

                ArgumentNullException ex = new ArgumentNullException("cell", errorMessage);
                ApplicationLog.WriteException(ex);

                throw ex;
            }
        }

        #region Public Methods ****************************************************************************

        /// <summary>
        /// Gets the value of the current cell as a boolean value.
        /// </summary>
        /// <param name="cell">The currentl cell.</param>
        /// <returns>A boolean value</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if the provided parameter is null.</exception>
        /// <exception cref="System.InvalidCastException">
        /// If the cell could not be parsed to a boolean value.
        /// </exception>
        public static bool GetBooleanValue(this DataGridViewCell cell)
        {
            // The public methods pass their own names so that the logged message points to the
            // caller.
            ValidateDataGridViewCellParameter(cell, System.Reflection.MethodBase.GetCurrentMethod().Name);

            // The text goes through Convert.ToString, so a null or DBNull cell gives an empty
            // string, which fails to parse and is reported as an InvalidCastException.
            string cellText = cell.GetStringValue();

            bool result;
            // bool.TryParse accepts only "True" or "False", ignoring case and surrounding spaces;
            // "1" or "yes" fail.
            if (!bool.TryParse(cellText, out result))
                throw new InvalidCastException(UILocalization.GetString("CylaNor_SDK_ErrorMsg_ValueCouldNotBeConvertedToBoolean", cellText));

            return result;
        }

        /// <summary>
        /// Gets the value of the current cell as a double value.
        /// </summary>
        /// <param name="cell">The currentl cell.</param>
        /// <returns>A doubl value</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if the provided parameter is null.</exception>
        /// <exception cref="System.InvalidCastException">
        /// If the cell could not be parsed to a double value.
        /// </exception>
        public static double GetDoubleValue(this DataGridViewCell cell)
        {
            ValidateDataGridViewCellParameter(cell, System.Reflection.MethodBase.GetCurrentMethod().Name);

            string cellText = cell.GetStringValue();

            double result;
            // Parsing uses the current culture, so "1,5" and "1.5" can give different results on
            // different systems.
            if (!Double.TryParse(cellText, out result))
                throw new InvalidCastException(UILocalization.GetString("CylaNor_SDK_ErrorMsg_ValueCouldNotBeConvertedToDouble", cellText));

            return result;
        }

        /// <summary>
        /// Gets the value of the current cell as an integer value.
        /// </summary>
        /// <param name="cell">The currentl cell.</param>
        /// <returns>An integer value</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if the provided parameter is null.</exception>
        /// <exception cref="System.InvalidCastException">
        /// If the cell could not be parsed to an integer value.
        /// </exception>
        public static int GetInt32Value(this DataGridViewCell cell)
        {
            ValidateDataGridViewCellParameter(cell, System.Reflection.MethodBase.GetCurrentMethod().Name);

            string cellText = cell.GetStringValue();

            int result;
            // Decimal text such as "3.0" and values beyond the int range fail here and end up as
            // an InvalidCastException.
            if (!int.TryParse(cellText, out result))
                throw new InvalidCastException(UILocalization.GetString("CylaNor_SDK_ErrorMsg_ValueCouldNotBeConvertedToInteger", cellText));

            return result;
        }

        /// <summary>
        /// Gets the value of the current row in the specified cell as a string value.
        /// </summary>
        /// <param name="cell">The currentl cell.</param>
        /// <returns>A string value</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if the provided parameter is null.</exception>
        public static string GetStringValue(this DataGridViewCell cell)
        {
            ValidateDataGridViewCellParameter(cell, System.Reflection.MethodBase.GetCurrentMethod().Name);

            // Convert.ToString returns an empty string for null and DBNull, so this never returns
            // null for an empty cell.
            return Convert.ToString(cell.Value);
        }

        /// <summary>
        /// Checks if a cell is a combo box cell and returns true or false
        /// </summary>
        /// <param name="cell">The currentl cell.</param>
        /// <returns>True if it is a combo box cell, false otherwise.</returns>
        public static bool IsComboBoxCell(this DataGridViewCell cell)
        {
            ValidateDataGridViewCellParameter(cell, System.Reflection.MethodBase.GetCurrentMethod().Name);

            // Derived combo box cell types also return true.
            return cell is DataGridViewComboBoxCell;
        }

        /// <summary>
        /// Tries to get cell's value as a boolean.
        /// </summary>
        /// <param name="cell">The cell to extend.</param>
        /// <param name="value">The cell's value.</param>
        /// <returns>
        /// True if the convertion was successfull.
        /// </returns>
        public static bool TryToGetBooleanValue(this DataGridViewCell cell, out bool value)
        {
            // value keeps its default of false whenever the method returns false.
            value = false;
            try
            {
                value = cell.GetBooleanValue();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Tries to get cell's value as a double.
        /// </summary>
        /// <param name="cell">The cell to extend.</param>
        /// <param name="value">The cell's value.</param>
        /// <returns>
        /// True if the convertion was successfull.
        /// </returns>
        public static bool TryToGetDoubleValue(this DataGridViewCell cell, out double value)
        {
            // A failed conversion leaves value at 0, which cannot be told apart from a real zero
            // without the return value.
            value = 0;
            try
            {
                value = cell.GetDoubleValue();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Tries to get cell's value as an integer.
        /// </summary>
        /// <param name="cell">The cell to extend.</param>
        /// <param name="value">The cell's value.</param>
        /// <returns>
        /// True if the convertion was successfull.
        /// </returns>
        public static bool TryToGetInt32Value(this DataGridViewCell cell, out int value)
        {
            value = 0;
            try
            {
                value = cell.GetInt32Value();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Tries to get cell's value as a string.
        /// </summary>
        /// <param name="cell">The cell to extend.</param>
        /// <param name="value">The cell's value.</param>
        /// <returns>
        /// True if the convertion was successfull.
        /// </returns>
        public static bool TryToGetStringValue(this DataGridViewCell cell, out string value)
        {
            // value stays null on failure; on success it is at least an empty string.
            value = null;
            try
            {
                value = cell.GetStringValue();
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion  ***************************************************************************************
    }
}
