namespace CylaNor.SDK.EPDM
{
    /// <summary>
    /// Centralization of commonly string constants in SOLIDWORKS PDM. The names are defined 
    /// conforming to the API naming conventions and configuration member of <see cref="EdmLib.IEdmUser11"/>.
    /// </summary>
    public static class PdmRegistryPath
    {
        /// <summary>
        /// Path to list all registered databases.
        /// </summary>
        public const string Databases = @"SOFTWARE\SolidWorks\Applications\PDMWorks Enterprise\Databases\";

        /// <summary>
        /// Path to list all available SOLIDWORKS PDM servers in SOLIDWORKS PDM Administration.
        /// </summary>
        public const string AdminServer = @"SOFTWARE\Solidworks\Applications\PDMWorks Enterprise\ConisioAdmin\Servers\";


        /// <summary>
        /// This is a relative segment with a backslash at each end, meant to be joined after a
        /// database name under the Databases path.
        /// </summary>
        public const string FileVaults = @"\FileVaults\";
    }
}
