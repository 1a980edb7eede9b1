using EdmLib;

namespace CylaNor.SDK.EPDM
{
    /// <summary>
    /// Contains the string constants of all supported SOLIDWORKS PDM columns.
    /// </summary>
    public static class PdmColumn
    {
        #region Variables

        /// <summary>Column <see cref="EdmLib.EdmColumn.EdmCol_DestinationStatusId"/> as string constant.</summary>
        public const string DestinationStatusId  = "DestinationStatusId";

        /// <summary>Column <see cref="EdmLib.EdmColumn.EdmCol_DestinationWorkflowId"/> as string constant.</summary>
        public const string DestinationWorkflowId  = "DestinationWorkflowId";

        /// <summary>Column <see cref="EdmLib.EdmColumn.EdmCol_DocumentID"/> as string constant.</summary>
        public const string DocumentId  = "DocumentId";

        /// <summary>Column <see cref="EdmLib.EdmColumn.EdmCol_Name"/> as string constant.</summary>
        public const string FileName  = "FileName"; 

        /// <summary>Column <see cref="EdmLib.EdmColumn.EdmCol_Path"/> as string constant.</summary>
        public const string FilePath  = "FilePath"; 

        /// <summary>Column <see cref="EdmLib.EdmColumn.EdmCol_FolderPath"/> as string constant.</summary>
        public const string FolderPath  = "FolderPath"; 

        /// <summary>Column <see cref="EdmLib.EdmColumn.EdmCol_HasStatus"/> as string constant.</summary>
        public const string HasStatus  = "HasStatus"; 

        /// <summary>Column <see cref="EdmLib.EdmColumn.EdmCol_HasTransition"/> as string constant.</summary>
        public const string HasTransition  = "HasTransition"; 

        /// <summary>Column <see cref="EdmLib.EdmColumn.EdmCol_SourceStatusId"/> as string constant.</summary>
        public const string SourceStatusId  = "SourceStatusId"; 

        /// <summary>Column <see cref="EdmLib.EdmColumn.EdmCol_SourceWorkflowId"/> as string constant.</summary>
        public const string SourceWorkflowId  = "SourceWorkflowId"; 

        /// <summary>Column <see cref="EdmLib.EdmColumn.EdmCol_StatusId"/> as string constant.</summary>
        public const string StatusId  = "StatusId"; 

        /// <summary>Column <see cref="EdmLib.EdmColumn.EdmCol_StatusName"/> as string constant.</summary>
        public const string StatusName  = "StatusName"; 

        /// <summary>Column <see cref="EdmLib.EdmColumn.EdmCol_TransitionDisplayName"/> as string constant.</summary>
        public const string TransitionDisplayName  = "TransitionDisplayName"; 

        /// <summary>Column <see cref="EdmLib.EdmColumn.EdmCol_TransitionID"/> as string constant.</summary>
        public const string TransitionId  = "TransitionId"; 

        /// <summary>Column <see cref="EdmLib.EdmColumn.EdmCol_TransitionName"/> as string constant.</summary>
        public const string TransitionName  = "TransitionName"; 

        /// <summary>Column <see cref="EdmLib.EdmColumn.EdmCol_WorkflowID"/> as string constant.</summary>
        public const string WorkflowId  = "WorkflowId"; 

        /// <summary>Column <see cref="EdmLib.EdmColumn.EdmCol_WorkflowName"/> as string constant.</summary>
        public const string WorkflowName  = "WorkflowName"; 

        #endregion

        #region columns based on an <see cref="EdmLib.EdmSelOwner"/>.

        /// <summary>Column name <see cref="EdmLib.EdmColumn.EdmCol_UserOrGroupKindAndName"/> as string constant.</summary>
        public const string UserOrGroupKindAndName = "UserOrGroupKindAndName";

        /// <summary>Column name <see cref="EdmLib.EdmColumn.EdmCol_UserOrGroupKind"/> as string constant.</summary>
        public const string UserOrGroupKind = "UserOrGroupKind";

        /// <summary>Column name <see cref="EdmLib.EdmColumn.EdmCol_UserOrGroupID"/> as string constant.</summary>
        public const string UserOrGroupId = "UserOrGroupId";

        /// <summary>Column name <see cref="EdmLib.EdmColumn.EdmCol_UserOrGroupName"/> as string constant.</summary>
        public const string UserOrGroupName = "UserOrGroupName";

        /// <summary>Column name <see cref="EdmLib.EdmColumn.EdmCol_UserOrGroupIcon"/> as string constant.</summary>
        public const string UserOrGroupIcon = "UserOrGroupIcon";

        #endregion
    }
}
