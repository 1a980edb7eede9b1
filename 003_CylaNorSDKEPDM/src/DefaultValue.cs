using EdmLib;

namespace CylaNor.SDK.EPDM
{
    /// <summary>
    /// Centralization of commonly used default values in SOLIDWORKS PDM, e.g. as input types
    /// for the `SearchVaultItems` method.
    /// </summary>
    public static class DefaultValue
    {
        #region Variables
        /// <summary>Default value for IEdmVault5.GetObject.</summary>
        public const int FileId = 0;
        /// <summary>Default value for IEdmVault5.GetObject.</summary>
        public const int FolderId = 0;
        /// <summary>Default value for IEdmVault8.GetObject and related member (mbsStrData1).</summary>
        public const int IsNetworkSharingLink = 0;
        /// <summary>Default value for all version methods in IEdmVault21 and related member (mbsStrData1).</summary>
        public const int FileVersion = 0;
        /// <summary>Default value for IEdmVault24.SearchVaultItems and related member (mlLongData3).</summary>
        public const int AllHistoryTypes = -1;
        #endregion
    }
}
