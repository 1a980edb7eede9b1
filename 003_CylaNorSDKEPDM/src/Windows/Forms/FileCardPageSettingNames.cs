namespace CylaNor.SDK.EPDM.Windows.Forms
{
    /// <summary>
    /// Names of the file card page settings.
    /// </summary>
    public static class FileCardPageSettingNames
    {
        /// <summary>
        /// The file card page settings are stored and read under this name.
        /// </summary>
        public const string VariableMapping = "VariableMapping";
    }
}
