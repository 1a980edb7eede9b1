/*
 * Holds a status and its workflow, each as an ID and a name, and exposes them read-only. The
 * constructor defaults give zero IDs and empty names, but default(StatusData) leaves both names
 * null.
 */
using EdmLib;

namespace CylaNor.SDK.EPDM
{
    public struct StatusData
    {
        private int m_statusId;
        private string m_statusName;
        private int m_workflowId;
        private string m_workflowName;

        public StatusData(int statusId = 0, string statusName = "", int workflowId = 0, string workflowName = "")
        {
            m_statusId = statusId;
            m_statusName = statusName;
            m_workflowId = workflowId;
            m_workflowName = workflowName;
        }

        public int StatusId { get => m_statusId; }
        public string StatusName { get => m_statusName; }
        public int WorkflowId { get => m_workflowId; }
        public string WorkflowName { get => m_workflowName; }
    }
}
