/*
 * Copies a vault's workflows, states and transitions into three DataTables in one DataSet and
 * answers id and name lookups with DataTable.Select filters. Each table starts with a placeholder
 * row whose ids are 0 and names empty, and lookups return 0 or an empty string when nothing
 * matches, so 0 doubles as "not found". The vault constructor loads all rows first and then
 * derives destination workflow ids and the HasStatus and HasTransition flags from them. Object
 * overloads turn their argument into an int through ConvertToInt32 and defer to the int overloads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EdmLib;

namespace CylaNor.SDK.EPDM
{
    /// <summary>
    /// Classe that manages the connection between workflow, status and transition.
    /// </summary>
    public class WorkflowData
    {
        #region Constants
        private const string mc_WorkflowDataSetName = "PdmWorkflowData";
        /// <summary>
        /// These names are the keys every lookup uses to reach its table through
        /// m_workflowData.Tables.
        /// </summary>
        private const string mc_WorkflowTableName = "Workflows";
        private const string mc_StatusTableName = "States";
        private const string mc_TransitionTableName = "Transitions";
        #endregion Constants

        #region Fields
        /// <summary>
        /// Created in the parameterless constructor. The vault constructor chains to it, so the
        /// tables and their placeholder rows exist before any vault row is added.
        /// </summary>
        private readonly System.Data.DataSet m_workflowData = null;
        #endregion Fields

        #region Constructors
        public WorkflowData()
        {
            m_workflowData = new System.Data.DataSet(mc_WorkflowDataSetName);
            m_workflowData.Tables.Add(GetWorkflowTable());
            m_workflowData.Tables.Add(GetStatusTable());
            m_workflowData.Tables.Add(GetTransitionTable());
        }
        public WorkflowData(IEdmVault11 vault)
            : this()
        {
            // One nested pass: each workflow's row is added, followed by its state rows and its
            // transition rows.
            IEdmWorkflowMgr6 pdmWorkflowMgr = vault.CreateUtility(EdmUtility.EdmUtil_Workflow) as IEdmWorkflowMgr6;

            IEdmPos5 pdmWorkflowPos = pdmWorkflowMgr.GetFirstWorkflowPosition();

            while (!pdmWorkflowPos.IsNull)
            {
                IEdmWorkflow6 pdmWorkflow = pdmWorkflowMgr.GetNextWorkflow(pdmWorkflowPos);

                // Values fill the columns in order, WorkflowId then WorkflowName. HasStatus and
                // HasTransition keep their default false until the Fill steps run.
                m_workflowData.Tables[mc_WorkflowTableName].Rows.Add(pdmWorkflow.ID, pdmWorkflow.Name);

                IEdmPos5 pdmStatePos = pdmWorkflow.GetFirstStatePosition();

                IEdmState6 pdmState;

                while (!pdmStatePos.IsNull)
                {
                    pdmState = pdmWorkflow.GetNextState(pdmStatePos);

                    // Stores the state's own WorkflowID rather than the id of the workflow being
                    // walked.
                    m_workflowData.Tables[mc_StatusTableName].Rows.Add(pdmState.ID, pdmState.Name, pdmState.WorkflowID);
                }

                IEdmPos5 pdmTransitionPos = pdmWorkflow.GetFirstTransitionPosition();

                while (!pdmTransitionPos.IsNull)
                {
                    IEdmTransition6 pdmTransition = pdmWorkflow.GetNextTransition(pdmTransitionPos);

                    // Values map to TransitionId, TransitionDisplayName, TransitionName,
                    // SourceStatusId, DestinationStatusId and SourceWorkflowId, and
                    // DestinationWorkflowId stays 0 for now. Example: transition 12 named Approve
                    // gets the display name "Approve [ID = 12]".
                    m_workflowData.Tables[mc_TransitionTableName].Rows.Add(pdmTransition.ID, string.Format("{0} [ID = {1}]", pdmTransition.Name, pdmTransition.ID), pdmTransition.Name, pdmTransition.FromStateID, pdmTransition.ToStateID, pdmTransition.WorkflowID);
                }
            }

            // These steps need every state and transition row already loaded, so they run after
            // the loop. Each one writes a single derived column, and none of them reads a column
            // another one writes, so their order among themselves does not change the result.
            FillDestinationWorkflowId();

            FillStatusHasTransition();

            FillWorkflowHasStatus();

            FillWorkflowHasTransition();
        }
        #endregion Constructors

        #region Private Methods
        /// <summary>
        /// Rows.Add with no values builds the placeholder row entirely from the column defaults: id
        /// 0, empty name, both flags false.
        /// </summary>
        private System.Data.DataTable GetWorkflowTable()
        {
            // Create a DataTable to contain all the workflow.
            System.Data.DataTable pdmWorkflowTable = new System.Data.DataTable(mc_WorkflowTableName);

            // WorkflowId.
            pdmWorkflowTable.Columns.Add(PdmColumn.WorkflowId, typeof(int)).DefaultValue = 0;
            // WorkflowName.
            pdmWorkflowTable.Columns.Add(PdmColumn.WorkflowName, typeof(string)).DefaultValue = "";
            // HasStatus.
            pdmWorkflowTable.Columns.Add(PdmColumn.HasStatus, typeof(bool)).DefaultValue = false;
            // HasTransition.
            pdmWorkflowTable.Columns.Add(PdmColumn.HasTransition, typeof(bool)).DefaultValue = false;

            // Create a default row.
            pdmWorkflowTable.Rows.Add(new object[0]); // Workflow 0.

            // return the new workflow table.
            return pdmWorkflowTable;
        }
        /// <summary>
        /// The placeholder state gets id 0, an empty name and WorkflowId 0, so it belongs to
        /// placeholder workflow 0.
        /// </summary>
        private System.Data.DataTable GetStatusTable()
        {
            // Create a DataTable to contain all the States.
            System.Data.DataTable pdmStatusTable = new System.Data.DataTable(mc_StatusTableName);

            // StatusId.
            pdmStatusTable.Columns.Add(PdmColumn.StatusId, typeof(int)).DefaultValue = 0;
            // StatusName.
            pdmStatusTable.Columns.Add(PdmColumn.StatusName, typeof(string)).DefaultValue = "";
            // WorkflowId.
            pdmStatusTable.Columns.Add(PdmColumn.WorkflowId, typeof(int)).DefaultValue = 0;
            // HasTransition
            pdmStatusTable.Columns.Add(PdmColumn.HasTransition, typeof(bool)).DefaultValue = false;

            // Create a default row.
            pdmStatusTable.Rows.Add(new object[0]); // State 0.

            // return the new status table.
            return pdmStatusTable;
        }
        /// <summary>
        /// The placeholder transition has every id 0, so it links state 0 to state 0 inside
        /// workflow 0. Lookups with id 0 or with names that fail to resolve land on it.
        /// </summary>
        private System.Data.DataTable GetTransitionTable()
        {
            // Create a DataTable to contain all the Transitions.
            System.Data.DataTable pdmTransitionTable = new System.Data.DataTable(mc_TransitionTableName);

            // TransitionId.
            pdmTransitionTable.Columns.Add(PdmColumn.TransitionId, typeof(int)).DefaultValue = 0;
            // TransitionDisplayName.
            pdmTransitionTable.Columns.Add(PdmColumn.TransitionDisplayName, typeof(string)).DefaultValue = "";
            // TransitionName.
            pdmTransitionTable.Columns.Add(PdmColumn.TransitionName, typeof(string)).DefaultValue = "";
            // SourceStatusId
            pdmTransitionTable.Columns.Add(PdmColumn.SourceStatusId, typeof(int)).DefaultValue = 0;
            // DestinationStatusId
            pdmTransitionTable.Columns.Add(PdmColumn.DestinationStatusId, typeof(int)).DefaultValue = 0;
            // SourceWorkflowId
            pdmTransitionTable.Columns.Add(PdmColumn.SourceWorkflowId, typeof(int)).DefaultValue = 0;
            // DestinationWorkflowId
            pdmTransitionTable.Columns.Add(PdmColumn.DestinationWorkflowId, typeof(int)).DefaultValue = 0;

            // Create a default row.
            pdmTransitionTable.Rows.Add(new object[0]); // Transition 0.

            // return the new transition table.
            return pdmTransitionTable;
        }
        /// <summary>
        /// Sets each transition's DestinationWorkflowId to the workflow owning its destination
        /// state, found through the status table. A destination state missing from that table gives
        /// 0. The placeholder transition resolves through state 0 to workflow 0.
        /// </summary>
        private void FillDestinationWorkflowId()
        {
            int destinationStatusId = 0;

            int destinationWorkflowId = 0;

            System.Data.DataRowCollection pdmTransitionRows = m_workflowData.Tables[mc_TransitionTableName].Rows;

            foreach (System.Data.DataRow pdmTransitionRow in pdmTransitionRows)
            {
                destinationStatusId = pdmTransitionRow.Field<int>(PdmColumn.DestinationStatusId);
                destinationWorkflowId = GetWorkflowIdBasedOnStatus(destinationStatusId);

                pdmTransitionRow[PdmColumn.DestinationWorkflowId] = destinationWorkflowId;
            }
        }
        /// <summary>
        /// Marks a workflow row when at least one state row carries its id. The placeholder state
        /// has WorkflowId 0, so the placeholder workflow is marked true.
        /// </summary>
        private void FillWorkflowHasStatus()
        {
            int workflowId;
            string filter;

            foreach (System.Data.DataRow pdmWorkflowRow in Workflow.Rows)
            {
                workflowId = pdmWorkflowRow.Field<int>(PdmColumn.WorkflowId);
                filter = string.Format("{0} = {1}", PdmColumn.WorkflowId, workflowId);
                pdmWorkflowRow[PdmColumn.HasStatus] = Status.Select(filter).Length == 0 ? false : true;
            }
        }
        /// <summary>
        /// Matches on SourceWorkflowId, so a workflow counts only for transitions it owns, not for
        /// transitions that arrive from another workflow.
        /// </summary>
        private void FillWorkflowHasTransition()
        {
            int workflowId;
            string filter;

            foreach (System.Data.DataRow pdmWorkflowRow in Workflow.Rows)
            {
                workflowId = pdmWorkflowRow.Field<int>(PdmColumn.WorkflowId);
                filter = string.Format("{0} = {1}", PdmColumn.SourceWorkflowId, workflowId);
                pdmWorkflowRow[PdmColumn.HasTransition] = Transition.Select(filter).Length == 0 ? false : true;
            }
        }
        /// <summary>
        /// Marks states that are the source of at least one transition. State 0 is marked through
        /// the placeholder transition.
        /// </summary>
        private void FillStatusHasTransition()
        {
            int statusId;
            string filter;

            foreach (System.Data.DataRow pdmStatusRow in Status.Rows)
            {
                statusId = pdmStatusRow.Field<int>(PdmColumn.StatusId);
                filter = string.Format("{0} = {1}", PdmColumn.SourceStatusId, statusId);
                pdmStatusRow[PdmColumn.HasTransition] = Transition.Select(filter).Length == 0 ? false : true;
            }
        }
        /// <summary>
        /// Returns returnIdField from the first row Select finds with searchIdField equal to
        /// searchId, or 0 when none matches. Example: searchId 42 builds the filter
        /// "&lt;searchIdField&gt; = 42". The schema sets no primary key, so duplicate ids can
        /// exist, and the first row in Select order then wins.
        /// </summary>
        private int GetIdFromTable(int searchId, string searchIdTable, string searchIdField, string returnIdField)
        {
            int returnId = 0;

            string filter = string.Format("{0} = {1}", searchIdField, searchId);

            System.Data.DataRow[] destinationRows = m_workflowData.Tables[searchIdTable].Select(filter);

            if (destinationRows.Length != 0)
            {
                returnId = destinationRows[0].Field<int>(returnIdField);
            }

            return returnId;
        }
        /// <summary>
        /// Name counterpart of GetIdFromTable: returns the first match's returnNameField, or an
        /// empty string when no row matches.
        /// </summary>
        private string GetNameFromTable(int searchId, string searchIdTable, string searchIdField, string returnNameField)
        {
            string returnName = "";

            string filter = string.Format("{0} = {1}", searchIdField, searchId);

            System.Data.DataRow[] destinationRows = m_workflowData.Tables[searchIdTable].Select(filter);

            if (destinationRows.Length != 0)
            {
                returnName = destinationRows[0].Field<string>(returnNameField);
            }

            return returnName;
        }
        /// <summary>
        /// Any value whose text is not an integer becomes 0, which the lookups treat as the
        /// placeholder id. Examples: "15" gives 15; null gives an empty string and then 0; 12.7
        /// gives 0.
        /// </summary>
        private int ConvertToInt32(object value)
        {
            int result = 0;

            if (!int.TryParse(Convert.ToString(value), out result)) return 0;

            return result;
        }
        #endregion Private Methods

        #region Public Methods
        public int GetDestinationStatusId(object transitionId)
        {
            int transitionIdValue = ConvertToInt32(transitionId);

            return GetDestinationStatusId(transitionIdValue);
        }
        public int GetDestinationStatusId(int transitionId)
        {
            // An unknown transition gives 0.
            return GetIdFromTable(transitionId, mc_TransitionTableName, PdmColumn.TransitionId, PdmColumn.DestinationStatusId);
        }
        public string GetDestinationStatusName(object transitionId)
        {
            int transitionIdValue = ConvertToInt32(transitionId);

            return GetDestinationStatusName(transitionIdValue);
        }
        public string GetDestinationStatusName(int transitionId)
        {
            // Chains two lookups. An unknown transition resolves to state 0 and so to the
            // placeholder's empty name.
            int destinationStatusId = GetDestinationStatusId(transitionId);

            return GetNameFromTable(destinationStatusId, mc_StatusTableName, PdmColumn.StatusId, PdmColumn.StatusName);
        }
        public int GetFirstStatusIdOfWorkflow(object workflowId)
        {
            int workflowIdValue = ConvertToInt32(workflowId);

            return GetFirstStatusIdOfWorkflow(workflowIdValue);
        }
        /// <summary>
        /// Gets the initial status of the specify workflow.
        /// </summary>
        /// <param name="workflowId">The workflow Id.</param>
        public int GetFirstStatusIdOfWorkflow(int workflowId)
        {
            // Returns the first state row Select yields for this workflow, or 0 when the workflow
            // has no states in the table.
            return GetIdFromTable(workflowId, mc_StatusTableName, PdmColumn.WorkflowId, PdmColumn.StatusId);
        }
        /// <summary>
        /// Gets the first transition of the specify source state.
        /// </summary>
        /// <param name="sourceStatusId">The source state Id.</param>
        /// <returns>Value by default is 0 means there is no transition assigned to the specify status Id.</returns>
        public int GetFirstTransitionIdBasedOnSourceStatus(object sourceStatusId)
        {
            int sourceStatusIdValue = ConvertToInt32(sourceStatusId);

            return GetFirstTransitionIdBasedOnSourceStatus(sourceStatusIdValue);
        }
        /// <summary>
        /// Gets the first transition of the specify source state.
        /// </summary>
        /// <param name="sourceStatusId">The source state Id.</param>
        /// <returns>Value by default is 0 means there is no transition assigned to the specify status Id.</returns>
        public int GetFirstTransitionIdBasedOnSourceStatus(int sourceStatusId)
        {
            // Matches only on SourceStatusId. When a state has several outgoing transitions, the
            // first row in Select order is returned.
            return GetIdFromTable(sourceStatusId, mc_TransitionTableName, PdmColumn.SourceStatusId, PdmColumn.TransitionId);
        }
        /// <summary>
        /// Gets the status informations.
        /// </summary>
        /// <param name="statusId">The status Id.</param>
        /// <returns>A StatusData informations.</returns>
        public StatusData GetStatusData(object statusId)
        {
            int statusIdValue = ConvertToInt32(statusId);

            return GetStatusData(statusIdValue);
        }
        /// <summary>
        /// Gets the status informations.
        /// </summary>
        public StatusData GetStatusData(string workflowName, string statusName)
        {
            // An unknown workflow or state name resolves to id 0 and so to the placeholder status.
            int statusId = GetStatusId(workflowName, statusName);

            return GetStatusData(statusId);
        }
        /// <summary>
        /// Gets the status informations.
        /// </summary>
        /// <param name="statusId">The status Id.</param>
        /// <returns>A StatusData informations.</returns>
        public StatusData GetStatusData(int statusId)
        {
            string filter = string.Format("{0} = {1}", PdmColumn.StatusId, statusId);

            System.Data.DataRow[] statusRows = m_workflowData.Tables[mc_StatusTableName].Select(filter);

            // Requires exactly one matching row; no match or duplicates return new StatusData().
            // Id 0 matches the placeholder and yields a StatusData with id 0 and empty names.
            if (statusRows.Length != 1)
            {
                return new StatusData();
            }

            System.Data.DataRow statusRow = statusRows[0];

            string workflowName = GetWorkflowName(statusRow.Field<int>(PdmColumn.WorkflowId));

            return new StatusData(statusId, statusRow.Field<string>(PdmColumn.StatusName), statusRow.Field<int>(PdmColumn.WorkflowId), workflowName);
        }
        public int GetStatusId(string workflowName, string statusName)
        {
            int workflowId = GetWorkflowId(workflowName);

            return GetStatusId(workflowId, statusName);
        }
        public int GetStatusId(int workflowId, string statusName)
        {
            int statusId = 0;

            // Single quotes are doubled because the name sits inside a quoted filter literal:
            // Don't becomes 'Don''t'. The name comparison follows the table's CaseSensitive
            // setting, which this code leaves at the DataTable default, case-insensitive.
            statusName = statusName.Replace("'", "''");

            string filter = string.Format("{0} = {1} AND {2} = '{3}'", PdmColumn.WorkflowId, workflowId, PdmColumn.StatusName, statusName);

            System.Data.DataRow[] statusRows = m_workflowData.Tables[mc_StatusTableName].Select(filter);

            // If one workflow holds several states with this name, the first in Select order wins.
            if (statusRows.Length != 0)
            {
                statusId = statusRows[0].Field<int>(PdmColumn.StatusId);
            }

            return statusId;
        }
        /// <summary>
        /// Gets the status name of an specify status.
        /// </summary>
        /// <param name="statusId">The status Id.</param>
        public string GetStatusName(object statusId)
        {
            int statusIdValue = ConvertToInt32(statusId);

            return GetStatusName(statusIdValue);
        }
        /// <summary>
        /// Gets the status name of an specify status.
        /// </summary>
        /// <param name="statusId">The status Id.</param>
        public string GetStatusName(int statusId)
        {
            return GetNameFromTable(statusId, mc_StatusTableName, PdmColumn.StatusId, PdmColumn.StatusName);
        }
        public TransitionData GetTransitionData(object transitionId)
        {
            int transitionIdValue = ConvertToInt32(transitionId);

            return GetTransitionData(transitionIdValue);
        }
        public TransitionData GetTransitionData(int transitionId)
        {
            string filter = string.Format("{0} = {1}", PdmColumn.TransitionId, transitionId);

            System.Data.DataRow[] transitionRows = m_workflowData.Tables[mc_TransitionTableName].Select(filter);

            // As in GetStatusData, anything but exactly one matching row returns new
            // TransitionData().
            if (transitionRows.Length != 1)
            {
                return new TransitionData();
            }

            System.Data.DataRow transitionRow = transitionRows[0];

            // The names for both ends are looked up separately. An id missing from its table gives
            // an empty name.
            string transitionName = transitionRow.Field<string>(PdmColumn.TransitionName);
            string transitionDisplayName = transitionRow.Field<string>(PdmColumn.TransitionDisplayName);

            int sourceWorkflowId = transitionRow.Field<int>(PdmColumn.SourceWorkflowId);
            string sourceWorkflowName = GetWorkflowName(sourceWorkflowId);
            int sourceStatusId = transitionRow.Field<int>(PdmColumn.SourceStatusId);
            string sourceStatusName = GetStatusName(sourceStatusId);

            int destinationWorkflowId = transitionRow.Field<int>(PdmColumn.DestinationWorkflowId);
            string destinationWorkflowName = GetWorkflowName(destinationWorkflowId);
            int destinationStatusId = transitionRow.Field<int>(PdmColumn.DestinationStatusId);
            string destinationStatusName = GetStatusName(destinationStatusId);

            return new TransitionData(transitionId, transitionName, transitionDisplayName, sourceWorkflowId, sourceWorkflowName, sourceStatusId, sourceStatusName, destinationWorkflowId, destinationWorkflowName, destinationStatusId, destinationStatusName);
        }
        public List<int> GetTransitionIdList(string sourceWorkflowName, string sourceStatusName, string transitionName, string destinationWorkflowName, string destinationStatusName)
        {
            // Each name resolves to 0 when unknown, which narrows the search to placeholder ids.
            // Example: five empty strings resolve to state 0 at both ends and return a list
            // holding 0, the placeholder transition.
            int sourceWorkflowId = GetWorkflowId(sourceWorkflowName);
            int sourceStatusId = GetStatusId(sourceWorkflowId, sourceStatusName);
            int destinationWorkflowId = GetWorkflowId(destinationWorkflowName);
            int destinationStatusId = GetStatusId(destinationWorkflowId, destinationStatusName);
            return GetTransitionIdList(transitionName, sourceStatusId, destinationStatusId);
        }
        public List<int> GetTransitionIdList(string transitionName, int sourceStatusId, int destinationStatusId)
        {
            List<int> transitionIdList = new List<int>();

            int transitionId = 0;

            // Same quote doubling as in GetStatusId.
            transitionName = transitionName.Replace("'", "''");

            string filter = string.Format("{0} = '{1}' AND {2} = {3} AND {4} = {5}", PdmColumn.TransitionName, transitionName, PdmColumn.SourceStatusId, sourceStatusId, PdmColumn.DestinationStatusId, destinationStatusId);

            System.Data.DataRow[] transitionRows = m_workflowData.Tables[mc_TransitionTableName].Select(filter);

            foreach (System.Data.DataRow transitionRow in transitionRows)
            {
                transitionId = transitionRow.Field<int>(PdmColumn.TransitionId);

                // Rows that repeat a transition id add it only once.
                if (!transitionIdList.Contains(transitionId))
                {
                    transitionIdList.Add(transitionId);
                }
            }

            return transitionIdList;
        }
        public int GetWorkflowId(object workflowName)
        {
            int result = 0;

            // Convert.ToString turns null into an empty string, which matches the placeholder
            // workflow's name and yields 0.
            string name = Convert.ToString(workflowName);

            name = name.Replace("'", "''");

            string filter = string.Format("{0} = '{1}'", PdmColumn.WorkflowName, name);

            System.Data.DataRow[] workflowRows = m_workflowData.Tables[mc_WorkflowTableName].Select(filter);

            if (workflowRows.Length != 0)
            {
                result = workflowRows[0].Field<int>(PdmColumn.WorkflowId);
            }

            return result;
        }
        public int GetWorkflowIdBasedOnStatus(object statusId)
        {
            int statusIdValue = ConvertToInt32(statusId);

            return GetWorkflowIdBasedOnStatus(statusIdValue);
        }
        /// <summary>
        /// Gets the workflow Id of the specify status Id.
        /// </summary>
        /// <param name="statusId">The status Id.</param>
        public int GetWorkflowIdBasedOnStatus(int statusId)
        {
            // Returns the workflow of the state with this id, or 0 when the state is unknown.
            // FillDestinationWorkflowId also relies on it during construction.
            return GetIdFromTable(statusId, mc_StatusTableName, PdmColumn.StatusId, PdmColumn.WorkflowId);
        }
        public string GetWorkflowName(object workflowId)
        {
            int workflowIdValue = ConvertToInt32(workflowId);

            return GetWorkflowName(workflowIdValue);
        }
        public string GetWorkflowName(int workflowId)
        {
            return GetNameFromTable(workflowId, mc_WorkflowTableName, PdmColumn.WorkflowId, PdmColumn.WorkflowName);
        }
        public string GetWorkflowNameBasedOnStatus(object statusId)
        {
            int statusIdValue = ConvertToInt32(statusId);

            return GetWorkflowNameBasedOnStatus(statusIdValue);
        }
        public string GetWorkflowNameBasedOnStatus(int statusId)
        {
            // An unknown state gives workflow 0 and therefore the placeholder's empty name.
            int workflowId = GetWorkflowIdBasedOnStatus(statusId);

            return GetWorkflowName(workflowId);
        }
        #endregion Public Methods

        #region Public Properties
        /// <summary>
        /// Live table: rows added or edited through it change every later lookup.
        /// </summary>
        public System.Data.DataTable Status
        {
            get { return m_workflowData.Tables[mc_StatusTableName]; }
        }
        public System.Data.DataTable Transition
        {
            get { return m_workflowData.Tables[mc_TransitionTableName]; }
        }
        public System.Data.DataTable Workflow
        {
            get { return m_workflowData.Tables[mc_WorkflowTableName]; }
        }
        #endregion Public Properties
    }
}
