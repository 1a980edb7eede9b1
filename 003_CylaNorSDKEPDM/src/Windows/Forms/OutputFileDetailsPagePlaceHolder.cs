namespace CylaNor.SDK.EPDM.Windows.Forms
{
    /// <summary>
    /// Placeholders used in the output file details page.
    /// </summary>
    public static class OutputFileDetailsPagePlaceHolder
    {
        /// <summary>
        /// File name without extension.
        /// </summary>
        public const string SourceFileName = "<Filename>";

        /// <summary>
        /// File extension.
        /// </summary>
        public const string SourceFileExtension = "<Extension>";

        /// <summary>
        /// Configuration name.
        /// </summary>
        public const string ConfigurationName = "<Configuration>";

        /// <summary>
        /// Local folder path.
        /// </summary>
        public const string SourceFolderPath = "<Path>";

        /// <summary>
        /// Root vault path.
        /// </summary>
        public const string VaultRootFolderPath = "<VaultPath>";

        /// <summary>
        /// File revision.
        /// </summary>
        public const string SourceFileRevision = "<Revision>";

        /// <summary>
        /// File version.
        /// </summary>
        public const string SourceFileVersion = "<Version>";

        /// <summary>
        /// Workflow state.
        /// </summary>
        public const string SourceWorkflowState = "<WorkflowState>";

        /// <summary>
        /// Today's date.
        /// </summary>
        public const string TodaysDate = "<Today>";

        /// <summary>
        /// Variable value.
        /// </summary>
        public const string VariableValue = "<Var:>";
    }
}
