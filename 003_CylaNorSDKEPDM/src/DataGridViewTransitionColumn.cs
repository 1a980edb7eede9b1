/*
 * Builds a DataGridView combo box column whose choices are the transitions of every workflow in
 * the vault. The constructor walks the workflow manager's workflow positions, and within each
 * workflow its transition positions, adding one row per transition to an in-memory table with an
 * integer ID and a display text. The table becomes the column's data source: the cell shows
 * DisplayName and stores ID in the grid's TransitionID property. When noneSelectable is true, an
 * ID 0 "None" row comes first, and cells with a null value also display "None".
 */
using EdmLib;
using CylaNor.SDK.Extensions;
using CylaNor.SDK.Resources;
using System.Data;

namespace CylaNor.SDK.EPDM
{
    public class DataGridViewTransitionColumn : System.Windows.Forms.DataGridViewComboBoxColumn
    {
        public DataGridViewTransitionColumn(IEdmVault11 vault, bool noneSelectable = true)
        {
            // Get workflow manager
            IEdmWorkflowMgr6 workflowManager = (IEdmWorkflowMgr6)vault.CreateUtility(EdmUtility.EdmUtil_Workflow);

            // Loop to get workflow position
            IEdmPos5 wfPos = workflowManager.GetFirstWorkflowPosition();

            DataTable TransitionsTable = new DataTable("Transitions");
            TransitionsTable.Columns.Add("ID", typeof(int));
            TransitionsTable.Columns.Add("DisplayName", typeof(string));
            if (noneSelectable)
            {
                // Added before any vault transitions, so it is the first entry in the drop-down
                // list.
                TransitionsTable.Rows.Add(new object[] { 0, "None" });
            }

            // Both loops end only because GetNextWorkflow and GetNextTransition advance the
            // position object passed to them.
            while (!wfPos.IsNull)
            {
                // Get a workflow
                IEdmWorkflow6 wf = workflowManager.GetNextWorkflow(wfPos);
                IEdmPos5 transPos = wf.GetFirstTransitionPosition();
                while (!transPos.IsNull)
                {
                    // Get a transition
                    IEdmTransition6 trans = wf.GetNextTransition(transPos);
                    // Example: workflow "Main" with transition "Approve" from "Draft" to
                    // "Released" gives the text "Main.Approve (Draft -> Released)".
                    TransitionsTable.Rows.Add(new object[] { trans.ID, wf.Name + "." + trans.Name + " (" + trans.FromState.Name + " -> " + trans.ToState.Name + ")" });
                }
            }

            this.Name = "Transition";
            this.HeaderText = "Transition";
            this.DataSource = TransitionsTable;
            DisplayMember = "DisplayName";
            ValueMember = "ID";
            // The bound TransitionID value is matched against the table's ID column to choose
            // which text the cell shows.
            this.DataPropertyName = "TransitionID";
            this.MinimumWidth = 350;
            this.FillWeight = 200;
            if (noneSelectable)
            {
                this.DefaultCellStyle.NullValue = "None";
            }
        }
    }
}
