/*
 * Grid column that makes every new cell a DataGridViewCellWorkflowStatus and is read-only. It
 * answers its cells' status lookups from the WorkflowData passed to its constructor.
 */
using System.Windows.Forms;
using CylaNor.SDK.EPDM.Windows.DataSources;

namespace CylaNor.SDK.EPDM.Windows.Forms
{
    public class DataGridViewColumnWorkflowStatus : DataGridViewColumn
    {
        #region Fields
        private WorkflowData m_workflowData;
        #endregion Fields

        #region Constructors
        public DataGridViewColumnWorkflowStatus(WorkflowData workflowData)
            : base()
        {
            m_workflowData = workflowData;
            this.CellTemplate = new DataGridViewCellWorkflowStatus();
            this.ReadOnly = true;
        }
        #endregion Constructors

        #region Public Methods
        /// <summary>
        /// Gets the StatusData of the specify status Id.
        /// </summary>
        /// <param name="statusId">The status Id.</param>
        /// <returns>StatusData.</returns>
        public StatusData GetStatusData(string statusId)
        {
            // The cast picks the object overload, which parses the text to an int. Text that isn't
            // an integer becomes id 0 and so resolves to the placeholder status row.
            return m_workflowData.GetStatusData((object)statusId);
        }
        #endregion Public Methods
    }
}
