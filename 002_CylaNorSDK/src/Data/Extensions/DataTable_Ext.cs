/*
 * Extension methods that check DataTable arguments and column layouts. Each public method first
 * passes its own name to ValidateDataTableParameter, so a null table is logged and reported with
 * the full method name. MakeColumnCaptionsUnique renames captions in column order.
 * ValidateRequiredColumns collects every missing name before it throws, so one exception lists
 * them all.
 */
using CylaNor.SDK.Diagnostics;
using CylaNor.SDK.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace CylaNor.SDK.Data.Extensions
{
    public static class DataTable_Ext
    {
        /// <summary>
        /// Being an extension method, this runs even when the table is null, which lets callers
        /// write table.ValidateDataTableParameter(...) without a NullReferenceException.
        /// </summary>
        private static void ValidateDataTableParameter(this System.Data.DataTable table, string methodName)
        {
            if (table != null) { return; }
            // Prefixes the declaring type, so "MakeColumnCaptionsUnique" becomes
            // "DataTable_Ext.MakeColumnCaptionsUnique" in the message. The exception is written to
            // ApplicationLog before it is thrown.
            methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + methodName;
            string errorMsg = UILocalization.GetString("CylaNor_SDK_ErrorMsg_ExtensionObjectOfExtensionIsNull",methodName);
            System.ArgumentNullException ex = new ArgumentNullException("table", errorMsg);
            ApplicationLog.WriteException(ex);
            throw ex;
        }

        /// <summary>Makes the column captions of the table unique by appending a counter to duplicates.</summary>
        ///
        public static void MakeColumnCaptionsUnique(this System.Data.DataTable table)
        {
            table.ValidateDataTableParameter(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // The map counts how often each caption has been seen, ignoring case. For example,
            // "Name", "name" and "Name" become "Name", "name_1" and "Name_2".
            Dictionary<string, int> captionMap = new Dictionary<string, int>(StringComparer.InvariantCultureIgnoreCase);
            foreach (System.Data.DataColumn currentItem in table.Columns)
            {
                string mCaption = currentItem.Caption;
                if (captionMap.ContainsKey(mCaption))
                {
                    captionMap[mCaption]++;
                    // The suffix is the count minus one, so the first duplicate gets _1. The first
                    // column with a caption keeps it unchanged.
                    currentItem.Caption = String.Format(@"{0}_{1}", mCaption, captionMap[mCaption] - 1);
                }
                else { captionMap[mCaption] = 1; }
            }
        }

        /// <summary>Checks that all required columns exist in the table.</summary>
        ///
        public static void ValidateRequiredColumns(this System.Data.DataTable table, List<string> requiredColumns)
        {
            table.ValidateDataTableParameter(System.Reflection.MethodBase.GetCurrentMethod().Name);
            System.Data.DataColumnCollection tableColumnCollection = table.Columns;
            if (tableColumnCollection == null) { throw new ArgumentException(Resources.UILocalization.GetString("CylaNor_SDK_ErrorMsg_TableHasNoColumns", table.TableName)); }
            List<string> missingColumns = new List<string>();
            foreach (string currentRequiredColumn in requiredColumns)
            { if (!tableColumnCollection.Contains(currentRequiredColumn)) { missingColumns.Add(currentRequiredColumn); } }
            // An empty requiredColumns list returns here at once. A null list fails earlier, in
            // the foreach.
            if (missingColumns.Count == 0) { return; }
            if (missingColumns.Count == 1) { throw new System.MissingFieldException(Resources.UILocalization.GetString("CylaNor_SDK_ErrorMsg_RequiredColumnDoesNotExistInTable", missingColumns[0], table.TableName)); }
            // For more than one missing column, the names are joined with "], [", so "A" and "B"
            // are passed as "A], [B".
            if (missingColumns.Count > 1) { throw new System.MissingFieldException(Resources.UILocalization.GetString(@"CylaNor_SDK_ErrorMsg_RequiredColumnsDoesNotExistInTable", table.TableName, string.Join(@"], [", missingColumns))); }
        }
    }
}
