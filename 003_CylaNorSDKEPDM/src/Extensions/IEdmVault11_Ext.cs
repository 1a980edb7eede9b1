/*
 * Adds extension methods to an IEdmVault11 PDM vault. They look up files, folders, BOMs, cards,
 * users, groups, variables, templates and workflow data, add files and folders, and read vault
 * metadata from Desktop.ini, the registry and the vault's SQL database. Nearly every public method
 * first calls ValidateVaultParameter, so a null vault is logged and raised as an
 * ArgumentNullException that names the calling method. Lookup failures are mostly wrapped in a
 * localized Exception that keeps the original as InnerException and is written to ApplicationLog
 * before it is thrown. Path-based lookups accept vault-relative paths and prefix them with
 * RootFolderPath, and AddFile relies on GetFileObject and CreateFolder to reuse existing items
 * before it adds anything. The SQL helpers need a SqlConnection that is already open, such as one
 * from GetSQLConnection.
 */
using EdmLib;
using Microsoft.Win32;
using Newtonsoft.Json;
using CylaNor.SDK.Diagnostics;
using CylaNor.SDK.IO;
using CylaNor.SDK.Resources;
using CylaNor.SDK.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace CylaNor.SDK.EPDM.Extensions
{
    public static class IEdmVault11_Ext
    {
        #region Private methods
        /// <summary>
        /// Works as an extension method so it can be called on a null reference. The message names
        /// the caller as IEdmVault11_Ext.&lt;methodName&gt;, for example IEdmVault11_Ext.AddFile,
        /// and the exception is logged before it is thrown.
        /// </summary>
        private static void ValidateVaultParameter(this IEdmVault11 vault, string methodName)
        {
            if (vault == null)
            {
                string currentClassName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                methodName = $"{currentClassName}.{methodName}";
                string errMsg = UILocalization.GetString("CylaNor_SDK_ErrorMsg_ExtensionObjectOfExtensionIsNull", methodName);
                ArgumentNullException e = new ArgumentNullException("vault", errMsg);
                ApplicationLog.WriteException(e);
                throw e;
            }
        }
        #endregion
        #region Public methods
        /// <summary>
        /// Turns the optional window wrapper into its handle id, using 0 when no wrapper is given,
        /// and hands off to the int overload.
        /// </summary>
        public static IEdmFile8 AddFile(this IEdmVault11 vault, string filePath, WindowHandleWrapper parentWindowHandle = null, int addFlags = 0)
        {
            int parentWindowHandlePointer = parentWindowHandle?.HandlePointerId ?? 0;
            return AddFile(vault, filePath, parentWindowHandlePointer, addFlags);
        }

        /// <summary>
        /// Returns the existing file when the path already resolves to one. Otherwise it makes sure
        /// the parent folder exists, adds the file and looks it up again by path. Any failure,
        /// including one raised inside the nested helpers, is rewrapped with the file path and
        /// vault name.
        /// </summary>
        public static IEdmFile8 AddFile(this IEdmVault11 vault, string filePath, int parentWindowHandle, int addFlags = 0)
        {
            vault.ValidateVaultParameter(MethodBase.GetCurrentMethod().Name);
            IEdmFile8 file = null;
            try
            {
                file = vault.GetFileObject(filePath);
                if (file != null)
                {
                    return file;
                }
                // Ensures the parent folder exists in the vault and on disk, then adds the file by
                // name with the caller's flags, passing an empty string before the name.
                IEdmFolder7 folder = vault.CreateFolder(Path.GetDirectoryName(filePath), parentWindowHandle);
                int fileId = folder.AddFile(parentWindowHandle, "", Path.GetFileName(filePath), addFlags);
                file = vault.GetFileObject(filePath);
                // When the path resolves to a different file ID than the one the folder's AddFile
                // just returned, the newly added entry is deleted and the file found by path is
                // returned instead.
                if (file.ID != fileId)
                {
                    folder.DeleteFile(parentWindowHandle, fileId, true);
                }
            }
            catch (Exception ex)
            {
                Exception e = new Exception(UILocalization.GetString("CylaNor_SDK_ErrorMsg_FailToAddFileToVault", filePath, vault.Name, ex.Message), ex);
                ApplicationLog.WriteException(e);
                throw e;
            }
            return file;
        }

        public static IEdmFolder7 CreateFolder(this IEdmVault11 vault, string folderPath, WindowHandleWrapper parentWindowHandle = null)
        {
            int parentWindowHandlePointer = parentWindowHandle?.HandlePointerId ?? 0;
            return CreateFolder(vault, folderPath, parentWindowHandlePointer);
        }

        /// <summary>
        /// Looks the folder up first and creates the missing path under the root folder only when
        /// that lookup returns null. In both cases the local directory is created afterwards if it
        /// does not exist.
        /// </summary>
        public static IEdmFolder7 CreateFolder(this IEdmVault11 vault, string folderPath, int parentWindowHandle)
        {
            vault.ValidateVaultParameter(MethodBase.GetCurrentMethod().Name);
            IEdmFolder7 folder = null;
            try
            {
                folder = vault.GetFolderObject(folderPath);
                if (folder == null)
                {
                    // CreateFolderPath gets a path relative to the root. With root C:\Vault and
                    // folderPath C:\Vault\A\B, the steps give C:\Vault\A\B\, then \A\B\, and any
                    // doubled backslashes are collapsed to one.
                    string subFolderPath = folderPath + @"\";
                    subFolderPath = subFolderPath.Replace(vault.RootFolderPath, "");
                    subFolderPath = subFolderPath.Replace(@"\\", @"\");
                    folder = vault.RootFolder.CreateFolderPath(subFolderPath, parentWindowHandle) as IEdmFolder7;
                }
                // Directory.CreateDirectory also creates any missing parent directories.
                if (Directory.Exists(folderPath) == false)
                {
                    Directory.CreateDirectory(folderPath);
                }
            }
            catch (Exception ex)
            {
                Exception e = new Exception(UILocalization.GetString("CylaNor_SDK_ErrorMsg_FailToCreateFolder", folderPath, ex.Message), ex);
                ApplicationLog.WriteException(e);
                throw e;
            }

            return folder;
        }

        /// <summary>
        /// Returns null rather than throwing when the object exists but does not implement IEdmBom.
        /// Exceptions from GetObject are wrapped with the id and vault name.
        /// </summary>
        public static IEdmBom GetBomObject(this IEdmVault11 vault, int bomId)
        {
            vault.ValidateVaultParameter(MethodBase.GetCurrentMethod().Name);
            IEdmBom bom = null;
            try
            {
                bom = vault.GetObject(EdmObjectType.EdmObject_BOM, bomId) as IEdmBom;
            }
            catch (Exception ex)
            {
                Exception e = new Exception(UILocalization.GetString("CylaNor_SDK_ErrorMsg_ErrorDeterminingObjectById", "IEdmBom", bomId, vault.Name, ex.Message), ex);
                ApplicationLog.WriteException(e);
                throw e;
            }

            return bom;
        }

        /// <summary>
        /// Reads every CardID from the Cards table and loads each card in reader order. The
        /// connection must already be open, because ExecuteReader requires it.
        /// </summary>
        public static List<IEdmCard6> GetCards(this IEdmVault11 vault, SqlConnection sqlConnection)
        {
            vault.ValidateVaultParameter(MethodBase.GetCurrentMethod().Name);
            List<IEdmCard6> cards = new List<IEdmCard6>();
            string sql = "SELECT CardID FROM Cards;";
            SqlCommand sqlCommand = new SqlCommand(sql, sqlConnection);
            SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
            while (sqlDataReader.Read())
            {
                // A card that fails to load is skipped without notice, so the result can be
                // shorter than the table. An object that is not an IEdmCard6 is still added, as
                // null.
                try
                {
                    IEdmCard6 card = vault.GetObject(EdmObjectType.EdmObject_Card, sqlDataReader.GetInt32(0)) as IEdmCard6;
                    cards.Add(card);
                }
                catch (Exception) { }
            }
            sqlDataReader.Close();
            return cards;
        }

        /// <summary>
        /// Unlike GetCards, a single card that fails to load aborts the whole call; the reader and
        /// the command are closed all the same. The enum's integer value is inlined into the SQL,
        /// so no user text reaches the query.
        /// </summary>
        public static List<IEdmCard6> GetCardsByType(this IEdmVault11 vault, SqlConnection sqlConnection, EdmCardType cardType)
        {
            vault.ValidateVaultParameter(MethodBase.GetCurrentMethod().Name);
            List<IEdmCard6> cards = new List<IEdmCard6>();
            string sql = "SELECT CardID FROM Cards WHERE CardType = " + ((int)cardType).ToString() + ";";
            using SqlCommand sqlCommand = new SqlCommand(sql, sqlConnection);
            using SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
            while (sqlDataReader.Read())
            {
                // There is no try here, so the first failing GetObject propagates to the caller. A
                // loaded object that is not an IEdmCard6 is added as null.
                IEdmCard6 card = vault.GetObject(EdmObjectType.EdmObject_Card, sqlDataReader.GetInt32(0)) as IEdmCard6;
                cards.Add(card);
            }
            sqlDataReader.Close();
            return cards;
        }

        /// <summary>
        /// Throws a logged exception when the vault has no local root path on this machine, or when
        /// Desktop.ini is missing from the root folder.
        /// </summary>
        public static string GetDesktopIniContent(this IEdmVault11 vault)
        {
            vault.ValidateVaultParameter(MethodBase.GetCurrentMethod().Name);
            if (string.IsNullOrWhiteSpace(vault.RootFolderPath))
            {
                var e = new Exception(UILocalization.GetString("CylaNor_SDK_ErrorMsg_NoLocalViewOnTheClient", Environment.MachineName, vault.Name));
                ApplicationLog.WriteException(e);
                throw e;
            }
            string filePath = Path.Combine(vault.RootFolderPath, "Desktop.ini");
            if (File.Exists(filePath) == false)
            {
                var e = new Exception(UILocalization.GetString("CylaNor_SDK_ErrorMsg_FileDoesNotExist", filePath));
                ApplicationLog.WriteException(e);
                throw e;
            }
            // Lines are rejoined with AppendLine, so the result uses Environment.NewLine and
            // always ends with one. An empty file gives an empty string.
            string[] lines = File.ReadAllLines(filePath);
            StringBuilder content = new StringBuilder();
            foreach (string line in lines)
            {
                content.AppendLine(line);
            }
            return content.ToString();
        }

        /// <summary>
        /// Returns the extension strings in reader order without removing duplicates. The WHERE
        /// clause drops '*', a lone '.', empty strings and NULLs, which also keeps GetString from
        /// meeting a NULL.
        /// </summary>
        public static List<string> GetFileExtensions(this IEdmVault11 vault, SqlConnection sqlConnection)
        {
            vault.ValidateVaultParameter(MethodBase.GetCurrentMethod().Name);
            List<string> extensions = new List<string>();
            string sql = "SELECT Extension FROM FileExtension WHERE Extension <> '*' AND Extension <> '.' AND Extension <> '' AND Extension IS NOT NULL;";
            SqlCommand sqlCommand = new SqlCommand(sql, sqlConnection);
            SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
            while (sqlDataReader.Read())
            {
                string extension = sqlDataReader.GetString(0);
                extensions.Add(extension);
            }
            sqlDataReader.Close();
            return extensions;
        }

        /// <summary>
        /// Resolves a file by its database id. A result that is not an IEdmFile8 becomes null, and
        /// GetObject failures are logged and rethrown wrapped.
        /// </summary>
        public static IEdmFile8 GetFileObject(this IEdmVault11 vault, int fileId)
        {
            vault.ValidateVaultParameter(MethodBase.GetCurrentMethod().Name);
            IEdmFile8 file = null;
            try
            {
                file = vault.GetObject(EdmObjectType.EdmObject_File, fileId) as IEdmFile8;
            }
            catch (Exception ex)
            {
                Exception e = new Exception(UILocalization.GetString("CylaNor_SDK_ErrorMsg_ErrorDeterminingObjectById", "IEdmFile8", fileId, vault.Name, ex.Message), ex);
                ApplicationLog.WriteException(e);
                throw e;
            }

            return file;
        }

        public static IEdmFile8 GetFileObject(this IEdmVault11 vault, string filePath)
        {
            vault.ValidateVaultParameter(MethodBase.GetCurrentMethod().Name);
            try
            {
                // A path that does not start with the root (compared ignoring case) is anchored
                // there. With root C:\Vault, \A\x.txt becomes C:\Vault\\A\x.txt, and the Replace
                // turns that into C:\Vault\A\x.txt.
                if (filePath.StartsWith(vault.RootFolderPath, StringComparison.InvariantCultureIgnoreCase) == false)
                {
                    filePath = vault.RootFolderPath + @"\" + filePath;
                    filePath = filePath.Replace(@"\\", @"\");
                }
                return _GetFileObject(vault, filePath);
            }
            catch (Exception ex)
            {
                Exception e = new Exception(UILocalization.GetString("CylaNor_SDK_ErrorMsg_ErrorDeterminingObjectByPath", "IEdmFile8", filePath, vault.Name, ex.Message), ex);
                ApplicationLog.WriteException(e);
                throw e;
            }
        }

        /// <summary>
        /// Skips validation and logging, because the public overload does both.
        /// </summary>
        private static IEdmFile8 _GetFileObject(this IEdmVault11 vault, string filePath)
        {
            IEdmFolder5 folder = null;
            try
            {
                return vault.GetFileFromPath(filePath, out folder) as IEdmFile8;
            }
            catch (COMException ex)
            {
                // For this one COM error code the lookup is retried once after a one-second pause,
                // and a second failure propagates. Every other exception is rethrown.
                if (ex.ErrorCode == -2147220989)
                {
                    Thread.Sleep(1000);
                    return vault.GetFileFromPath(filePath, out folder) as IEdmFile8;
                }
                else
                {
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same pattern as the file-by-id lookup: a result that is not an IEdmFolder7 becomes null,
        /// and failures are wrapped and logged.
        /// </summary>
        public static IEdmFolder7 GetFolderObject(this IEdmVault11 vault, int folderId)
        {
            vault.ValidateVaultParameter(MethodBase.GetCurrentMethod().Name);
            IEdmFolder7 folder = null;
            try
            {
                folder = vault.GetObject(EdmObjectType.EdmObject_Folder, folderId) as IEdmFolder7;
            }
            catch (Exception ex)
            {
                Exception e = new Exception(UILocalization.GetString("CylaNor_SDK_ErrorMsg_ErrorDeterminingObjectById", "IEdmFolder7", folderId, vault.Name, ex.Message), ex);
                ApplicationLog.WriteException(e);
                throw e;
            }

            return folder;
        }

        public static IEdmFolder7 GetFolderObject(this IEdmVault11 vault, string folderPath)
        {
            vault.ValidateVaultParameter(MethodBase.GetCurrentMethod().Name);
            IEdmFolder7 folder = null;
            try
            {
                // Unlike the file lookup, a trailing backslash is always added. With root
                // C:\Vault, A\B becomes C:\Vault\A\B\, and a path that already ended in a
                // backslash collapses from \\ back to one.
                if (folderPath.StartsWith(vault.RootFolderPath, StringComparison.InvariantCultureIgnoreCase) == false)
                {
                    folderPath = vault.RootFolderPath + @"\" + folderPath;
                }
                folderPath += @"\";
                folderPath = folderPath.Replace(@"\\", @"\");
                // The cast uses as, so an object that is not an IEdmFolder7 yields null, and
                // CreateFolder treats that as a missing folder.
                folder = vault.GetFolderFromPath(folderPath) as IEdmFolder7;
            }
            catch (Exception ex)
            {
                Exception e = new Exception(UILocalization.GetString("CylaNor_SDK_ErrorMsg_ErrorDeterminingObjectByPath", "IEdmFolder7", folderPath, vault.Name, ex.Message), ex);
                ApplicationLog.WriteException(e);
                throw e;
            }

            return folder;
        }

        /// <summary>
        /// Walks the folder tree depth first, listing each folder before its subfolders. folderId 0
        /// starts at the vault root and any other id starts at that folder. Each subfolder is
        /// handled by a recursive call with its own id, so the depth of the tree sets the depth of
        /// the recursion.
        /// </summary>
        public static List<IEdmFolder6> GetFolders(this IEdmVault11 vault, int folderId = 0)
        {
            vault.ValidateVaultParameter(MethodBase.GetCurrentMethod().Name);
            List<IEdmFolder6> folders = new List<IEdmFolder6>();
            if (folderId == 0)
            {
                folders.Add((IEdmFolder6)vault.RootFolder);
                IEdmPos5 pos = vault.RootFolder.GetFirstSubFolderPosition();
                // GetNextSubFolder advances pos, and the loop ends once the position reports
                // IsNull. The other enumerations in this class follow the same pattern.
                while (!pos.IsNull)
                {
                    IEdmFolder6 subFolder = (IEdmFolder6)vault.RootFolder.GetNextSubFolder(pos);
                    folders.AddRange(vault.GetFolders(subFolder.ID).ToArray());
                }
            }
            else
            {
                IEdmFolder6 folder = (IEdmFolder6)vault.GetObject(EdmObjectType.EdmObject_Folder, folderId);
                folders.Add(folder);
                IEdmPos5 pos = folder.GetFirstSubFolderPosition();
                while (!pos.IsNull)
                {
                    IEdmFolder6 subFolder = (IEdmFolder6)folder.GetNextSubFolder(pos);
                    folders.AddRange(vault.GetFolders(subFolder.ID).ToArray());
                }
            }
            return folders;
        }

        /// <summary>
        /// Lists every user group from the user manager utility in enumeration order.
        /// </summary>
        public static List<IEdmUserGroup7> GetGroups(this IEdmVault11 vault)
        {
            vault.ValidateVaultParameter(MethodBase.GetCurrentMethod().Name);
            List<IEdmUserGroup7> groups = new List<IEdmUserGroup7>();
            IEdmUserMgr7 userMgr = (IEdmUserMgr7)vault.CreateUtility(EdmUtility.EdmUtil_UserMgr);
            IEdmPos5 pos = userMgr.GetFirstUserGroupPosition();
            while (!pos.IsNull)
            {
                groups.Add((IEdmUserGroup7)userMgr.GetNextUserGroup(pos));
            }
            return groups;
        }

        /// <summary>
        /// Uses the same filter as GetFileExtensions but pairs each extension with its ExtensionID.
        /// Because the result is a list of pairs, duplicate extension strings are kept rather than
        /// rejected.
        /// </summary>
        public static List<KeyValuePair<string, int>> GetKVPFileExtensions(this IEdmVault11 vault, SqlConnection sqlConnection)
        {
            vault.ValidateVaultParameter(MethodBase.GetCurrentMethod().Name);
            List<KeyValuePair<string, int>> extensions = new List<KeyValuePair<string, int>>();
            string sql = "SELECT Extension, ExtensionID FROM FileExtension WHERE Extension <> '*' AND Extension <> '.' AND Extension <> '' AND Extension IS NOT NULL;";
            SqlCommand sqlCommand = new SqlCommand(sql, sqlConnection);
            SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
            while (sqlDataReader.Read())
            {
                string extension = sqlDataReader.GetString(0);
                int extensionId = sqlDataReader.GetInt32(1);
                extensions.Add(new KeyValuePair<string, int>(extension, extensionId));
            }
            sqlDataReader.Close();
            return extensions;
        }

        /// <summary>
        /// Keys each state by its workflow state name. The states come from GetWorkflowStates, so
        /// workflowId 0 covers every workflow and the same name can appear more than once.
        /// </summary>
        public static List<KeyValuePair<string, IEdmState6>> GetKVPWorkflowStates(this IEdmVault11 vault, int workflowId = 0)
        {
            vault.ValidateVaultParameter(MethodBase.GetCurrentMethod().Name);
            var kvpList = new List<KeyValuePair<string, IEdmState6>>();
            IEdmState6[] states = vault.GetWorkflowStates(workflowId).ToArray();
            foreach (IEdmState6 state in states)
            {
                var kvp = new KeyValuePair<string, IEdmState6>(state.GetWorkflowStateName(), state);
                kvpList.Add(kvp);
            }
            return kvpList;
        }

        /// <summary>
        /// Returns the view id of the first local view whose vault name matches this vault's name,
        /// ignoring case, or Guid.Empty when none matches.
        /// </summary>
        public static Guid GetLocalViewId(this IEdmVault11 vault)
        {
            vault.ValidateVaultParameter(MethodBase.GetCurrentMethod().Name);
            EdmViewInfo[] vaultViewInfo = null;
            vault.GetVaultViews(out vaultViewInfo, true);
            foreach (EdmViewInfo viewInfo in vaultViewInfo)
            {
                if (viewInfo.mbsVaultName.Equals(vault.Name, StringComparison.InvariantCultureIgnoreCase))
                {
                    return new Guid(viewInfo.mbsViewID);
                }
            }
            return new Guid();
        }

        /// <summary>
        /// Throws a logged exception when nobody is logged in. Otherwise the vault object itself is
        /// cast to IEdmUserMgr8 to fetch the current user.
        /// </summary>
        public static IEdmUser9 GetLoggedInUser(this IEdmVault11 vault)
        {
            vault.ValidateVaultParameter(MethodBase.GetCurrentMethod().Name);
            if (vault.IsLoggedIn == false)
            {
                var e = new Exception(UILocalization.GetString("CylaNor_SDK_ErrorMsg_NoUserLoggedInToVault", vault.Name));
                ApplicationLog.WriteException(e);
                throw e;
            }
            return (vault as IEdmUserMgr8).GetLoggedInUser() as IEdmUser9;
        }

        /// <summary>
        /// Passes both ref arguments straight through to EPDMSQLConnection.GetSQLConnection, so the
        /// caller sees any change that method makes to them.
        /// </summary>
        public static SqlConnection GetSQLConnection(this IEdmVault11 vault, ref string sqlUsername, ref string sqlPassword)
        {
            vault.ValidateVaultParameter(MethodBase.GetCurrentMethod().Name);
            return EPDMSQLConnection.GetSQLConnection(vault, ref sqlUsername, ref sqlPassword);
        }

        /// <summary>
        /// Lists every user from the user manager utility in enumeration order.
        /// </summary>
        public static List<IEdmUser7> GetUsers(this IEdmVault11 vault)
        {
            vault.ValidateVaultParameter(MethodBase.GetCurrentMethod().Name);
            List<IEdmUser7> users = new List<IEdmUser7>();
            IEdmUserMgr7 userMgr = (IEdmUserMgr7)vault.CreateUtility(EdmUtility.EdmUtil_UserMgr);
            IEdmPos5 pos = userMgr.GetFirstUserPosition();
            while (!pos.IsNull)
            {
                users.Add((IEdmUser7)userMgr.GetNextUser(pos));
            }
            return users;
        }

        /// <summary>
        /// Gets the variable manager through CreateUtility, whereas GetVariablesDictionary casts
        /// the vault itself to IEdmVariableMgr7.
        /// </summary>
        public static List<IEdmVariable5> GetVariables(this IEdmVault11 vault)
        {
            vault.ValidateVaultParameter(MethodBase.GetCurrentMethod().Name);
            List<IEdmVariable5> variables = new List<IEdmVariable5>();
            IEdmVariableMgr6 varMgr = (IEdmVariableMgr6)vault.CreateUtility(EdmUtility.EdmUtil_VariableMgr);
            IEdmPos5 pos = varMgr.GetFirstVariablePosition();
            while (!pos.IsNull)
            {
                variables.Add(varMgr.GetNextVariable(pos));
            }
            return variables;
        }

        /// <summary>
        /// Tries Desktop.ini first and the registry second. A failure in either source is swallowed
        /// so the next source can be tried, and a logged exception is thrown only when both leave
        /// vaultId empty.
        /// </summary>
        public static Guid GetVaultGuid(this IEdmVault11 vault)
        {
            vault.ValidateVaultParameter(MethodBase.GetCurrentMethod().Name);
            string vaultId = "";
            try
            {
                // Matches a line that starts with VaultID= followed by a hexadecimal GUID, with
                // optional hyphens and optional enclosing braces or parentheses. Multiline lets ^
                // match at the start of every line, and IgnoreCase covers both the key and the hex
                // digits.
                string pattern = @"^VaultID[=](?<VaultId>[{(]?[0-9A-F]{8}[-]?([0-9A-F]{4}[-]?){3}[0-9A-F]{12}[)}]?)";
                RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.CultureInvariant;
                Regex regex = new Regex(pattern, regexOptions);
                string desktopIniContent = vault.GetDesktopIniContent();
                Match match = regex.Match(desktopIniContent);
                if (match.Success)
                {
                    vaultId = match.Groups["VaultId"].Value;
                }
            }
            catch { }
            try
            {
                if (String.IsNullOrWhiteSpace(vaultId))
                {
                    // Reached when Desktop.ini could not be read or held no matching line.
                    vaultId = PdmRegistry.GetVaultGuid(vault.Name);
                }
            }
            catch { }
            if (String.IsNullOrWhiteSpace(vaultId))
            {
                var e = new Exception(UILocalization.GetString("CylaNor_SDK_ErrorMsg_VaultGuidCouldNotBeDetermined", vault.Name));
                ApplicationLog.WriteException(e);
                throw e;
            }
            // Guid's string constructor accepts the plain, hyphenated, braced and parenthesized
            // forms.
            return new Guid(vaultId);
        }

        /// <summary>
        /// Lists workflows in the order the workflow manager yields them.
        /// </summary>
        public static List<IEdmWorkflow6> GetWorkflows(this IEdmVault11 vault)
        {
            vault.ValidateVaultParameter(MethodBase.GetCurrentMethod().Name);
            IEdmWorkflowMgr6 workdflowMgr = (IEdmWorkflowMgr6)vault.CreateUtility(EdmUtility.EdmUtil_WfMgr);
            IEdmPos5 pos = workdflowMgr.GetFirstWorkflowPosition();
            List<IEdmWorkflow6> workflows = new List<IEdmWorkflow6>();
            while (!pos.IsNull)
            {
                IEdmWorkflow6 workflow = workdflowMgr.GetNextWorkflow(pos);
                workflows.Add(workflow);
            }
            return workflows;
        }

        /// <summary>
        /// workflowId 0 gathers the states of every workflow, one workflow after another. Any other
        /// id loads that single workflow through GetObject with a direct cast.
        /// </summary>
        public static List<IEdmState6> GetWorkflowStates(this IEdmVault11 vault, int workflowId = 0)
        {
            vault.ValidateVaultParameter(MethodBase.GetCurrentMethod().Name);
            List<IEdmState6> states = new List<IEdmState6>();
            if (workflowId == 0)
            {
                IEdmWorkflowMgr6 workdflowMgr = (IEdmWorkflowMgr6)vault.CreateUtility(EdmUtility.EdmUtil_WfMgr);
                IEdmPos5 workflowPos = workdflowMgr.GetFirstWorkflowPosition();
                while (!workflowPos.IsNull)
                {
                    IEdmWorkflow6 workflow = workdflowMgr.GetNextWorkflow(workflowPos);
                    IEdmPos5 statePos = workflow.GetFirstStatePosition();
                    while (!statePos.IsNull)
                    {
                        IEdmState6 state = workflow.GetNextState(statePos);
                        states.Add(state);
                    }
                }
            }
            else
            {
                IEdmWorkflow6 workflow = (IEdmWorkflow6)vault.GetObject(EdmObjectType.EdmObject_Workflow, workflowId);
                IEdmPos5 statePos = workflow.GetFirstStatePosition();
                while (!statePos.IsNull)
                {
                    IEdmState6 state = workflow.GetNextState(statePos);
                    states.Add(state);
                }
            }

            return states;
        }

        /// <summary>
        /// A null workflow means all workflows, and in that branch the parameter is reused as the
        /// loop variable. Each transition is cast with as, so one that does not implement
        /// IEdmTransition9 is added as null.
        /// </summary>
        public static List<IEdmTransition9> GetWorkflowTransitions(this IEdmVault11 vault, IEdmWorkflow6 workflow = null)
        {
            vault.ValidateVaultParameter(MethodBase.GetCurrentMethod().Name);
            List<IEdmTransition9> transitions = new List<IEdmTransition9>();
            if (workflow == null)
            {
                IEdmWorkflowMgr6 workdflowMgr = (IEdmWorkflowMgr6)vault.CreateUtility(EdmUtility.EdmUtil_WfMgr);
                IEdmPos5 workflowPos = workdflowMgr.GetFirstWorkflowPosition();
                while (!workflowPos.IsNull)
                {
                    workflow = workdflowMgr.GetNextWorkflow(workflowPos);
                    IEdmPos5 transitionPos = workflow.GetFirstTransitionPosition();
                    while (!transitionPos.IsNull)
                    {
                        IEdmTransition6 transition = workflow.GetNextTransition(transitionPos);
                        transitions.Add(transition as IEdmTransition9);
                    }
                }
            }
            else
            {
                IEdmPos5 transitionPos = workflow.GetFirstTransitionPosition();
                while (!transitionPos.IsNull)
                {
                    IEdmTransition6 transition = workflow.GetNextTransition(transitionPos);
                    transitions.Add(transition as IEdmTransition9);
                }
            }

            return transitions;
        }

        /// <summary>
        /// Runs a prefix test that ignores case, against the root path after
        /// PathUtilities.GetDirectoryPathWithBackslash has processed it.
        /// </summary>
        public static bool IsVaultPath(this IEdmVault11 vault, string path)
        {
            vault.ValidateVaultParameter(MethodBase.GetCurrentMethod().Name);
            string vaultRootPath = PathUtilities.GetDirectoryPathWithBackslash(vault.RootFolderPath);
            return path.StartsWith(vaultRootPath, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Returns false, with file set to null, when GetFileObject throws; that exception has
        /// already been logged. True only means nothing was thrown, so file can still be null when
        /// the object is not an IEdmFile8.
        /// </summary>
        public static bool TryToGetFileObject(this IEdmVault11 vault, int fileId, out IEdmFile8 file)
        {
            file = null;
            try
            {
                file = vault.GetFileObject(fileId);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Keys templates by their menu string, ignoring case. Two templates whose menu strings are
        /// equal, or differ only in case, make Dictionary.Add throw an ArgumentException.
        /// </summary>
        public static Dictionary<string, IEdmTemplate53> GetTemplates(this IEdmVault11 vault)
        {
            ApplicationLog.WriteTrace(MethodBase.GetCurrentMethod().Name);
            vault.ValidateVaultParameter(MethodBase.GetCurrentMethod().Name);
            var dicTemplates = new Dictionary<string, IEdmTemplate53>(StringComparer.InvariantCultureIgnoreCase);
            IEdmTemplateMgr5 templateMgr = vault.CreateUtility(EdmUtility.EdmUtil_TemplateMgr) as IEdmTemplateMgr5;
            IEdmPos5 pos = templateMgr.GetFirstTemplatePosition();
            while (!pos.IsNull)
            {
                IEdmTemplate53 template = (IEdmTemplate53)templateMgr.GetNextTemplate(pos);
                ApplicationLog.WriteTrace("Template {0}", template.GetMenuString());
                dicTemplates.Add(template.GetMenuString(), template);
            }
            return dicTemplates;
        }

        /// <summary>
        /// Unlike GetTemplates, the name comparison here is exact and case-sensitive. The first
        /// match is returned, and null with a logged warning when nothing matches.
        /// </summary>
        public static IEdmTemplate53 GetTemplate(this IEdmVault11 vault, string templateName)
        {
            ApplicationLog.WriteTrace("Searching template {0}", templateName);
            vault.ValidateVaultParameter(MethodBase.GetCurrentMethod().Name);
            IEdmTemplateMgr5 templateMgr = (IEdmTemplateMgr5)vault.CreateUtility(EdmUtility.EdmUtil_TemplateMgr);
            IEdmPos5 pos = templateMgr.GetFirstTemplatePosition();
            while (!pos.IsNull)
            {
                IEdmTemplate53 template = (IEdmTemplate53)templateMgr.GetNextTemplate(pos);
                ApplicationLog.WriteTrace("Template {0}", template.GetMenuString());
                if (template.GetMenuString() == templateName)
                    return template;
            }
            ApplicationLog.WriteWarning("Template \"{0}\" not found.", templateName);
            return null;
        }

        /// <summary>
        /// Keyed by variable name ignoring case, so duplicate names make Add throw. The vault
        /// itself is cast to IEdmVariableMgr7 rather than obtained through CreateUtility.
        /// </summary>
        public static Dictionary<string, IEdmVariable5> GetVariablesDictionary(this IEdmVault11 vault)
        {
            ApplicationLog.WriteTrace(MethodBase.GetCurrentMethod().Name);
            vault.ValidateVaultParameter(MethodBase.GetCurrentMethod().Name);
            Dictionary<string, IEdmVariable5> dicVariables = new Dictionary<string, IEdmVariable5>(StringComparer.InvariantCultureIgnoreCase);
            IEdmVariableMgr7 variableMgr = vault as IEdmVariableMgr7;
            IEdmVariable5 variable = null;
            IEdmPos5 pos = null;

            pos = variableMgr.GetFirstVariablePosition();
            while (!pos.IsNull)
            {
                variable = variableMgr.GetNextVariable(pos);
                dicVariables.Add(variable.Name, variable);
            }

            return dicVariables;
        }

        /// <summary>
        /// The vault is validated inside GetVariablesDictionary. Names are checked ignoring case,
        /// and the exceptions thrown here are not written to ApplicationLog.
        /// </summary>
        public static void CheckVariableExistence(this IEdmVault11 vault, List<string> variableNames)
        {
            ApplicationLog.WriteTrace(MethodBase.GetCurrentMethod().Name);
            Dictionary<string, IEdmVariable5> dicVariables = vault.GetVariablesDictionary();
            List<string> notExistVariables = new List<string>();
            foreach (var variableName in variableNames)
            {
                if (dicVariables.ContainsKey(variableName) == false)
                {
                    notExistVariables.Add(variableName);
                }
            }

            if (notExistVariables.Count == 0)
            {
                return;
            }
            else if (notExistVariables.Count == 1)
            {
                throw new Exception(UILocalization.GetString("CylaNor_SDK_ErrorMsg_VariableDoesNotExistInVault", notExistVariables[0], vault.Name));
            }
            else
            {
                // Splits off the last name so the message can place it separately. For missing A,
                // B and C, the joined part is A", "B and lastItem is C.
                int lastItemIndex = notExistVariables.Count - 1;
                string lastItem = notExistVariables[lastItemIndex];
                notExistVariables.RemoveAt(lastItemIndex);
                string notExistVariablesAsString = String.Join("\", \"", notExistVariables);
                throw new Exception(UILocalization.GetString("CylaNor_SDK_ErrorMsg_VariablesDoNotExistInVault", notExistVariablesAsString, lastItem, vault.Name));
            }
        }
        #endregion
    }
}
