namespace CylaNor.SDK.EPDM
{
    /// <summary>
    /// Centralization of commonly string constants in SOLIDWORKS PDM. The names are defined 
    /// conforming to the API naming conventions and configuration member of <see cref="EdmLib.IEdmUser11"/>.
    /// </summary>
    public static class PdmRegistryKey
    {
        /// <summary>
        /// Name to the <b>Database Name</b>, used for registration.
        /// </summary>
        public const string DatabaseName = "DbName";

        /// <summary>
        /// Name to the <b>Database Server</b>, used for registration.
        /// </summary>
        public const string DatabaseServer = "DbServer";

        /// <summary>
        /// Name to the <b>Local View</b>, used for registration.
        /// </summary>
        public const string LocalViewPath = "ShellRoot";

        /// <summary>
        /// Name to the <b>Vault ID</b>, used for registration.
        /// </summary>
        public const string VaultId = "VaultID";
    }
}
