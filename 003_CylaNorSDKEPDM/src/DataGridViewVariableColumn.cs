/*
 * Builds a DataGridView combo box column that lists vault variables and can restrict the list to
 * given variable types. The table is filled in this order: an optional 0 "None" row, then copies
 * of the caller's additional rows, then each vault variable whose type passes the filter. The
 * column displays DisplayName and binds ID to the grid's VariableID property, so extra rows can
 * offer choices that are not vault variables.
 */
using EdmLib;
using CylaNor.SDK.Extensions;
using CylaNor.SDK.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CylaNor.SDK.EPDM
{
    public class DataGridViewVariableColumn : System.Windows.Forms.DataGridViewComboBoxColumn
    {
        public DataGridViewVariableColumn(IEdmVault11 vault, bool noneSelectable, DataRowCollection additionalRows, params EdmVariableType[] VariableTypes)
        {
            // Get variable manager
            IEdmVariableMgr6 variableManager = (IEdmVariableMgr6)vault.CreateUtility(EdmUtility.EdmUtil_Variable);

            // Loop to get variable position
            IEdmPos5 varPos = variableManager.GetFirstVariablePosition();

            // A null or empty params array turns off filtering, because the check below accepts
            // every variable when the list is empty.
            List<EdmVariableType> EdmVariabletypes = VariableTypes == null ? new List<EdmVariableType>() : new List<EdmVariableType>(VariableTypes);

            DataTable VariablesTable = new DataTable("Variables");
            VariablesTable.Columns.Add("ID", typeof(int));
            VariablesTable.Columns.Add("DisplayName", typeof(string));
            if (noneSelectable)
            {
                VariablesTable.Rows.Add(new object[] { 0, "None" });
            }

            if (additionalRows != null)
            {
                foreach (DataRow row in additionalRows)
                {
                    // ItemArray is copied by position, so each extra row's values must fit the int
                    // ID and string DisplayName columns in that order, or Rows.Add throws.
                    VariablesTable.Rows.Add(row.ItemArray);
                }
            }

            while (!varPos.IsNull)
            {
                // Get a variable
                IEdmVariable5 var = variableManager.GetNextVariable(varPos);

                // Example: if one type is passed, variables of any other type are skipped; if no
                // types are passed, every variable is listed.
                if (EdmVariabletypes.Contains(var.VariableType) || EdmVariabletypes.Count == 0)
                {
                    VariablesTable.Rows.Add(new object[] { var.ID, var.Name });
                }
            }

            this.Name = "Variable";
            this.HeaderText = "Variable";
            this.DataSource = VariablesTable;
            DisplayMember = "DisplayName";
            ValueMember = "ID";
            this.DataPropertyName = "VariableID";
            this.MinimumWidth = 80;
            this.FillWeight = 50;
        }
    }
}
