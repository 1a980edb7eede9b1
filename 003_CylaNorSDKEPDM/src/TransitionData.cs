/*
 * Holds one workflow transition: its ID, name and display name, plus the ID and name of the
 * workflow and status it starts from and ends in. All values are set once through the constructor
 * and exposed through read-only properties. Constructor defaults give zero IDs and empty names,
 * while default(TransitionData) leaves every string null.
 */
using EdmLib;

namespace CylaNor.SDK.EPDM
{
    /// <summary>
    /// TransitionData provides the infos per transition.
    /// </summary>
    public struct TransitionData
    {
        private int m_destinationStatusId;
        private string m_destinationStatusName;
        private int m_destinationWorkflowId;
        private string m_destinationWorkflowName;
        private int m_sourceStatusId;
        private string m_sourceStatusName;
        private int m_sourceWorkflowId;
        private string m_sourceWorkflowName;
        /// <summary>
        /// The display name is stored separately from the transition name; nothing here derives one
        /// from the other.
        /// </summary>
        private string m_transitionDisplayName;
        private int m_transitionId;
        private string m_transitionName;

        /// <summary>
        /// Parameters run in transition, source, destination order, whereas the fields are declared
        /// alphabetically. Every parameter has a default, and many adjacent parameters share the
        /// int or string type, so named arguments keep callers from swapping positions without a
        /// compile error.
        /// </summary>
        public TransitionData(int transitionId = 0, string transitionName = "", string transitionDisplayName = "", int sourceWorkflowId = 0, string sourceWorkflowName = "", int sourceStatusId = 0, string sourceStatusName = "", int destinationWorkflowId = 0, string destinationWorkflowName = "", int destinationStatusId = 0, string destinationStatusName = "")
        {
            m_destinationStatusId = destinationStatusId;
            m_destinationStatusName = destinationStatusName;
            m_destinationWorkflowId = destinationWorkflowId;
            m_destinationWorkflowName = destinationWorkflowName;
            m_sourceStatusId = sourceStatusId;
            m_sourceStatusName = sourceStatusName;
            m_sourceWorkflowId = sourceWorkflowId;
            m_sourceWorkflowName = sourceWorkflowName;
            m_transitionDisplayName = transitionDisplayName;
            m_transitionId = transitionId;
            m_transitionName = transitionName;
        }

        public int DestinationStatusId { get => m_destinationStatusId; }
        public string DestinationStatusName { get => m_destinationStatusName; }
        public int DestinationWorkflowId { get => m_destinationWorkflowId; }
        public string DestinationWorkflowName { get => m_destinationWorkflowName; }
        public int SourceStatusId { get => m_sourceStatusId; }
        public string SourceStatusName { get => m_sourceStatusName; }
        public int SourceWorkflowId { get => m_sourceWorkflowId; }
        public string SourceWorkflowName { get => m_sourceWorkflowName; }
        public int TransitionId { get => m_transitionId; }
        public string TransitionDisplayName { get => m_transitionDisplayName; }
        public string TransitionName { get => m_transitionName; }
    }
}
