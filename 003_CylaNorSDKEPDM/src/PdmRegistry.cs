using Microsoft.Win32;
using CylaNor.SDK.Diagnostics;
using System;
using System.Collections.Generic;

namespace CylaNor.SDK.EPDM
{
    /// <summary>
    /// Contains methods that simplify accessing PDM related data in registry.
    /// </summary>
    public static class PdmRegistry
    {
        /// <summary>
        /// The SQL database name for given vault.
        /// </summary>
        /// <param name="vaultName"></param>
        /// <returns></returns>
        public static string GetDatabaseName(string vaultName) => GetDatabaseData(vaultName, PdmRegistryKey.DatabaseName);

        /// <summary>
        /// The SQL server IP/Hostname for given vault.
        /// </summary>
        /// <param name="vaultName"></param>
        /// <returns></returns>
        public static string GetDatabaseServer(string vaultName) => GetDatabaseData(vaultName, PdmRegistryKey.DatabaseServer);
        
        /// <summary>
        /// Gets a <see cref="Dictionary{String, String}"/> which represents the local vault 
        /// views/cache folders indexed by the vault name.
        /// </summary>
        /// <returns>
        /// A dictionary of vault view name and path e.g <br/>
        /// Key = "VaultName1" <br/>
        /// Value = "C:\\PdmSimple\VaultName1\\" <br/>
        /// </returns>
        public static Dictionary<string, string> GetLocalVaultViews()
        {
            // Vault names are matched ignoring case.
            Dictionary<string, string> vaultViews = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

            //Get the local views in the LocalMachine registry, if any
            Registry.LocalMachine.AddLocalVaultViews(ref vaultViews);
            //Simple search is done in CurrentUser, which may contain subset of vaults in LocalMachine
            Registry.CurrentUser.AddLocalVaultViews(ref vaultViews);

            return vaultViews;
        }
        /// <summary>
        /// Gets a <see cref="string"/> which represents the local vault identification guid.
        /// </summary>
        /// <param name="vaultName"></param>
        /// <returns>
        /// The vault guid e.g <br/>
        /// "{27214A00-B043-48D8-B808-BC60331240C8}" <br/>
        /// </returns>
        public static string GetVaultGuid(string vaultName) => GetStringFromConisioAdmin(vaultName, PdmRegistryKey.VaultId);

        /// <summary>
        /// Adds local vaults that are located on this machine. The search shall be done in "LocalMachine".
        /// </summary>
        /// <param name="key"></param>
        /// <param name="vaultViews"></param>
        private static void AddLocalVaultViews(this RegistryKey key, ref Dictionary<string, string> vaultViews)
        {
            string vaultsPath = BuildPath(PdmRegistryPath.Databases);
            using RegistryKey dbKey = key?.OpenSubKey(vaultsPath);
            string keyValue = "";
            if (dbKey == null) return;

            foreach (string vaultName in dbKey.GetSubKeyNames())
            {
                using RegistryKey vaultKey = dbKey.OpenSubKey(vaultName);
                // The value is read before vaultKey is checked for null, so a missing subkey throws
                // here.
                keyValue = vaultKey.GetString(PdmRegistryKey.LocalViewPath);
                if (vaultKey != null && !vaultViews.ContainsKey(vaultName)
                    && !string.IsNullOrWhiteSpace(keyValue))
                {
                    vaultViews.Add(vaultName, keyValue);
                }
            }
        }

        /// <summary>
        /// In most cases the vaults information is stored in "LocalMachine". If not, then search in "CurrentUser".
        /// </summary>
        /// <param name="vaultName"></param>
        /// <param name="valueName"></param>
        /// <returns></returns>
        private static string GetDatabaseData(string vaultName, string valueName)
        {
            // Order: LocalMachine, then CurrentUser, then the ConisioAdmin server entries; an
            // empty string means no source had a value.
            string keyPath = GetDatabasePath(vaultName);
            string value = GetString(Registry.LocalMachine, keyPath, valueName);
            if (!string.IsNullOrWhiteSpace(value))
            {
                return value;
            }
            value = GetString(Registry.CurrentUser, keyPath, valueName);
            if (!String.IsNullOrWhiteSpace(value))
            {
                return value;
            }

            value = GetStringFromConisioAdmin(vaultName, valueName);
            return value;
        }
        
        /// <summary>
        /// Gets a <see cref="string"/> value from the registry which must be stored on the CurrentUser key.
        /// </summary>
        /// <param name="vaultName"></param>
        /// <param name="keyName"></param>
        /// <returns></returns>
        private static string
            GetStringFromConisioAdmin(string vaultName, string keyName)
        {
            string serversPath =
                BuildPath(PdmRegistryPath.AdminServer);
            using RegistryKey serversKey = Registry.CurrentUser.OpenSubKey(serversPath);
            if (serversKey == null) return "";

            RegistryKey vaultKey;
            string vaultSubKeyPath;
            // Each server subkey is checked for the vault, and the first match returns its value
            // even if that value is empty.
            foreach (string subKeyName in serversKey.GetSubKeyNames())
            {
                vaultSubKeyPath = GetAdminServerPath(subKeyName, vaultName);
                vaultKey = Registry.CurrentUser.OpenSubKey(vaultSubKeyPath);
                if (vaultKey != null)
                {
                    using (vaultKey) return vaultKey.GetString(keyName);
                }
            }

            return "";
        }
        
        /// <summary>
        /// Gets the key path for database information related to vault which must be stored on the LocalMachine key.
        /// </summary>
        /// <param name="vaultName"></param>
        /// <returns></returns>
        private static string GetDatabasePath(string vaultName) => BuildPath(PdmRegistryPath.Databases, vaultName);

        /// <summary>
        /// Gets the key path related to the vault handled by Conisio Admin which must be stored on the CurrentUser key.
        /// </summary>
        /// <param name="subKeyName"></param>
        /// <param name="vaultName"></param>
        /// <returns></returns>
        private static string GetAdminServerPath(string subKeyName, string vaultName) => BuildPath(PdmRegistryPath.AdminServer, subKeyName, PdmRegistryPath.FileVaults, vaultName);

        /// <summary>
        /// Builds a path from subpaths with backslash planted in at appropriate positions.
        /// </summary>
        /// <param name="subPaths"></param>
        /// <returns></returns>
        private static string BuildPath(params string[] subPaths)
        {
            // Example: ("A\\", "B") first becomes "\A\\\B\", then duplicate backslashes collapse
            // to "\A\B\", and the leading one is removed to give "A\B\".
            string path = "";
            foreach (string subPath in subPaths)
            {
                path += string.Format("\\{0}\\", subPath);
            }
            // One Replace pass can still leave double backslashes behind, so the loop runs until
            // the length stops changing.
            while (path.Length != path.Replace(@"\\", @"\").Length)
            {
                path = path.Replace(@"\\", @"\");
            }

            if (path.StartsWith("\\")) path = path.Substring(1);
            return path;
        }
        /// <summary>
        /// Gets a <see cref="string"/> value from the registry.
        /// </summary>
        /// <returns></returns>
        private static string GetString(this RegistryKey key, string keyName)
        {
            try
            {
                // A missing value gives null, which Convert.ToString turns into an empty string.
                return Convert.ToString(key?.GetValue(keyName));
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteException(ex);
            }
            return "";
        }
        /// <summary>
        /// Gets a <see cref="string"/> value from the registry.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="keyPath"></param>
        /// <param name="keyName"></param>
        /// <returns></returns>
        private static string GetString(this RegistryKey key, string keyPath, string keyName)
        {
            try
            {
                // A missing subkey makes OpenSubKey return null; the exception that follows is
                // logged and the method returns an empty string.
                using RegistryKey subKey = key?.OpenSubKey(keyPath);
                return Convert.ToString(subKey.GetString(keyName));
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteException(ex);
            }
            return "";
        }
    }
}
