using EdmLib;
using CylaNor.SDK.Diagnostics;
using CylaNor.SDK.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;

namespace CylaNor.SDK.EPDM.Extensions
{
    public static class IEdmFile8_Ext
    {
        #region Internal methods

        /// <summary>
        /// Shared guard for every extension method. A null file is logged and rethrown as
        /// ArgumentNullException, and the message carries "ClassName.MethodName" so the log shows
        /// which extension was called on null.
        /// </summary>
        private static void ValidateFileParameter(this IEdmFile8 file, string methodName)
        {
            if (file == null)
            {
                // The declaring type is read by reflection, so the message stays correct if the
                // class is renamed.
                string declaringType = System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name; //Nazov triedy tejto extenzie
                methodName = $"{declaringType}.{methodName}";

                string errorMsg = UILocalization.GetString("CylaNor_SDK_ErrorMsg_ExtensionObjectOfExtensionIsNull", methodName);
                ArgumentNullException ex = new ArgumentNullException("file", errorMsg);
                ApplicationLog.WriteException(ex);
                throw ex;
            }
        }

        #endregion Internal methods

        #region Public methods

        /// <summary>
        /// Determines whether the current user can check out the file
        /// </summary>
        /// <param name="folderId">folder in which to perform the check out</param>
        /// <param name="errorMessage">out: any error message describing why the check out can not be performed</param>
        /// <returns></returns>
        public static bool CanBeLockedByCurrentUser(this IEdmFile8 file, int folderId, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                // This runs inside the try, so a null file gives false and a message instead of an
                // exception. This differs from the methods that validate before their try.
                file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
                IEdmFolder7 folder = IEdmVault11_Ext.GetFolderObject(file.Vault as IEdmVault11, folderId);
                return file.CanBeLockedByCurrentUser(ref folder, out errorMessage);
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteException(ex);
                errorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Determines whether the current user can check out the file
        /// </summary>
        /// <param name="folder">folder in which to perform the check out</param>
        /// <param name="errorMessage">out: any error message describing why the check out can not be performed</param>
        /// <returns></returns>
        public static bool CanBeLockedByCurrentUser(this IEdmFile8 file, ref IEdmFolder7 folder, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
                string localFilePath = Path.Combine(folder.LocalPath, file.Name);
                // If the file is already locked, it can only be "locked again" when every part of
                // the existing lock matches this session. The order is user, then computer, then
                // folder, so the message names the broadest mismatch first.
                if (file.IsLocked)
                {
                    if (!file.IsLockedByCurrentUser())
                    {
                        throw new Exception(UILocalization.GetString("CylaNor_SDK_ErrorMsg_FileIsAlreadyCheckedOutByUser", localFilePath, file.LockedByUser.Name));
                    }
                    if (!file.IsLockedOnCurrentComputer())
                    {
                        throw new Exception(UILocalization.GetString("CylaNor_SDK_ErrorMsg_FileIsAlreadyCheckedOutOnClient", localFilePath, file.LockedOnComputer));
                    }
                    // A lock by this user on this computer but in another folder still fails,
                    // because the local copy lives under that other folder's path.
                    if (!file.IsLockedInFolder(folder.ID))
                    {
                        throw new Exception(UILocalization.GetString("CylaNor_SDK_ErrorMsg_FileIsAlreadyCheckedOutInFolder", file.Name, file.LockedInFolder.LocalPath));
                    }
                }
                else
                {
                    if (!folder.HasRightsEx((int)EdmRightFlags.EdmRight_Lock, file.ID))
                    {
                        throw new Exception(UILocalization.GetString("CylaNor_SDK_ErrorMsg_DoNotHaveRightToCheckOutFileInFolder", file.Name, folder.LocalPath));
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteException(ex);
                errorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        ///  Gets the revision number how it is displayed in Pending revision on user interface
        /// </summary>
        /// <param name="file"></param>
        public static int GetActiveRevisionNumber(this IEdmFile8 file)
        {
            // Validation is outside the try, so a null file throws instead of returning 0.
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            try
            {
                bool defaultExpired;
                IEdmRevisionMgr2 revMgr = (file.Vault as IEdmVault11).CreateUtility(EdmUtility.EdmUtil_RevisionMgr) as IEdmRevisionMgr2;
                return revMgr.GetRevisionNumberIDFromFile(file.ID, out defaultExpired);
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Gets childs of file
        /// </summary>
        /// <param name="file"></param>
        /// <param name="parentFolderId"></param>
        /// <param name="fileType">Type of childs to search for. Support multiple types, example IEdmFile8Type_e.Drawing | IEdmFile8Type_e.Part</param>
        /// <param name="recursive">whether to return all childs or just level down</param>
        /// <returns></returns>
        public static List<ExtSelItem_Obj> GetChilds(this IEdmFile8 file, int parentFolderId, IEdmFile8Type_e fileType, bool recursive = false)
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            List<ExtSelItem_Obj> childList = new List<ExtSelItem_Obj>();
            try
            {
                IEdmReference7 reference = (IEdmReference7)file.GetReferenceTree(parentFolderId);
                IEdmPos5 pos;
                string name = null;
                // The loop has no increment step. GetNextChild advances pos, and the loop ends
                // when the position becomes null.
                for (pos = reference.GetFirstChildPosition2(ref name, true, true, 1, 0); !pos.IsNull;)
                {
                    IEdmReference5 child = reference.GetNextChild(pos);
                    IEdmFile8 childFile = (IEdmFile8)child.File;
                    // Filtering happens before recursion. A child that does not match fileType is
                    // left out of the list, but its own children are still searched.
                    if (childFile.IsFileType(fileType))
                    {
                        childList.Add(new ExtSelItem_Obj(childFile, (IEdmFolder6)child.Folder));
                    }
                    if (recursive)
                    {
                        // Recursion uses the folder the child was found in. A child referenced
                        // from several places can therefore appear more than once.
                        childList.AddRange(childFile.GetChilds(child.Folder.ID, fileType, recursive));
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteException(ex);
            }
            return childList;
        }

        /// <summary>
        /// Gets childs of file
        /// </summary>
        /// <param name="file"></param>
        /// <param name="parentFolderId"></param>
        /// <param name="fileType">Type of childs to search for. Support multiple types, example IEdmFile8Type_e.Drawing | IEdmFile8Type_e.Part</param>
        /// <param name="recursive">whether to return all childs or just level down</param>
        /// <returns></returns>
        public static List<EdmSelItem> GetChilds_EdmSelItem(this IEdmFile8 file, int parentFolderId, IEdmFile8Type_e fileType, bool recursive = false)
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            List<EdmSelItem> edmSelItemList = new List<EdmSelItem>();
            try
            {
                List<ExtSelItem_Obj> childList = file.GetChilds(parentFolderId, fileType, recursive);
                foreach (ExtSelItem_Obj child in childList)
                {
                    edmSelItemList.Add(child.File.GetEdmSelItem(child.Folder.ID));
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteException(ex);
            }
            return edmSelItemList;
        }

        /// <summary>
        /// Gets count of childs of file
        /// </summary>
        /// <param name="file"></param>
        /// <param name="parentFolderId"></param>
        /// <param name="fileType">Type of childs to search for. Support multiple types, example IEdmFile8Type_e.Drawing | IEdmFile8Type_e.Part</param>
        /// <param name="childList">out: list of all childs found</param>
        /// <param name="recursive">whether to return all childs or just level down</param>
        /// <returns></returns>
        public static int GetChildsCount(this IEdmFile8 file, int parentFolderId, IEdmFile8Type_e fileType, out List<ExtSelItem_Obj> childList, bool recursive = false)
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            childList = new List<ExtSelItem_Obj>();
            try
            {
                childList = file.GetChilds(parentFolderId, fileType, recursive);
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteException(ex);
            }
            return childList.Count;
        }

        /// <summary>
        /// Gets count of childs of file
        /// </summary>
        /// <param name="file"></param>
        /// <param name="parentFolderId"></param>
        /// <param name="fileType">Type of childs to search for. Support multiple types, example IEdmFile8Type_e.Drawing | IEdmFile8Type_e.Part</param>
        /// <param name="childList">out: list of all childs found</param>
        /// <param name="recursive">whether to return all childs or just level down</param>
        /// <returns></returns>
        public static int GetChildsCount_EdmSelItem(this IEdmFile8 file, int parentFolderId, IEdmFile8Type_e fileType, out List<EdmSelItem> childList, bool recursive = false)
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            childList = file.GetChilds_EdmSelItem(parentFolderId, fileType, recursive);
            return childList.Count;
        }

        /// <summary>
        /// Gets configuration names of file
        /// </summary>
        /// <param name="file"></param>
        /// <param name="revisionTag">Revision tag, example A, B, C</param>
        /// <returns></returns>
        public static List<string> GetConfigurationNames(this IEdmFile8 file, string revisionTag)
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            object revTag = revisionTag;
            return file.GetConfigurationNames(revTag);
        }

        /// <summary>
        /// Gets configuration names of file
        /// </summary>
        /// <param name="file"></param>
        /// <param name="versionId">Version of file</param>
        /// <returns></returns>
        public static List<string> GetConfigurationNames(this IEdmFile8 file, int versionId)
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            object version = versionId;
            return file.GetConfigurationNames(version);
        }

        /// <summary>
        /// Gets configuration names of file
        /// </summary>
        /// <param name="file"></param>
        /// <param name="versionIdOrRevisionTag">Version of file or if revision tag is used its name</param>
        /// <returns></returns>
        public static List<string> GetConfigurationNames(this IEdmFile8 file, object versionIdOrRevisionTag = null)
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            List<string> configNames = new List<string>();
            if (versionIdOrRevisionTag == null)
            {
                versionIdOrRevisionTag = 0; // Vracia configuracie pre najnovsiu verziu
            }
            EdmStrLst5 configurations = null;
            try
            {
                // The API takes the selector by ref, so the boxed value must be stored in a
                // variable first.
                configurations = (EdmStrLst5)file.GetConfigurations(ref versionIdOrRevisionTag);
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteException(ex);
                return configNames;
            }
            IEdmPos5 cfgPos = null;
            string cfg = null;
            // The Add runs in the iterator part, after GetNext has filled cfg in the body. Each
            // name is therefore added once, in list order.
            for (cfgPos = configurations.GetHeadPosition(); !cfgPos.IsNull; configNames.Add(cfg))
            {
                cfg = configurations.GetNext(cfgPos);
            }
            return configNames;
        }

        /// <summary>
        /// Gets EDM selection item (file & folder identification)
        /// </summary>
        /// <param name="file"></param>
        /// <param name="parentFolderId"></param>
        /// <returns></returns>
        public static EdmSelItem GetEdmSelItem(this IEdmFile8 file, int parentFolderId)
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            return new EdmSelItem()
            {
                mlDocID = file.ID,
                mlProjID = parentFolderId,
            };
        }

        /// <summary>
        /// Gets extension of file without leading .
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static string GetExtension(this IEdmFile8 file)
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            return file.Name.Substring(file.Name.LastIndexOf(".") + 1);
        }

        /// <summary>
        /// Gets file type based on its extenstion
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static IEdmFile8Type_e GetFileType(this IEdmFile8 file)
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            return GetFileTypeFromExtension(file.GetExtension());
        }

        /// <summary>
        /// Gets file type based on extension
        /// </summary>
        /// <param name="extension">File extension without ., example SLDPRT</param>
        /// <returns></returns>
        public static IEdmFile8Type_e GetFileTypeFromExtension(string extension)
        {
            IEdmFile8Type_e fileType = IEdmFile8Type_e.Other;
            // Each case maps to one flag value so that results can be OR-combined in
            // GetSubparentsFileTypes and tested in IsFileType.
            switch (extension.ToUpper())
            {
                case "SLDPRT":
                    fileType = IEdmFile8Type_e.SWxPart;
                    break;

                case "SLDASM":
                    fileType = IEdmFile8Type_e.SWxAssembly;
                    break;

                case "SLDDRW":
                    fileType = IEdmFile8Type_e.SWxDrawing;
                    break;

                case "IPT":
                    fileType = IEdmFile8Type_e.InventorPart;
                    break;

                case "IAM":
                    fileType = IEdmFile8Type_e.InventorAssembly;
                    break;

                case "IDW":
                    fileType = IEdmFile8Type_e.InventorDrawing;
                    break;

                case "IPN":
                    fileType = IEdmFile8Type_e.InventorPresentation;
                    break;

                case "IPJ":
                    fileType = IEdmFile8Type_e.InventorProject;
                    break;

                case "DOC":
                case "DOCX":
                case "DOCM":
                    fileType = IEdmFile8Type_e.MSWordDocument;
                    break;

                case "DOT":
                case "DOTX":
                case "DOTM":
                    fileType = IEdmFile8Type_e.MSWordTemplate;
                    break;

                case "XLS":
                case "XLSX":
                case "XLSM":
                    fileType = IEdmFile8Type_e.MSExcelDocument;
                    break;

                case "XLT":
                case "XLTX":
                case "XLTM":
                    fileType = IEdmFile8Type_e.MSExcelTemplate;
                    break;

                case "PPT":
                case "PPTX":
                case "PPTM":
                    fileType = IEdmFile8Type_e.MSPowerPointDocument;
                    break;

                case "POT":
                case "POTX":
                case "POTM":
                    fileType = IEdmFile8Type_e.MSPowerPointTemplate;
                    break;

                case "MSG":
                    fileType = IEdmFile8Type_e.MSOutlookMessage;
                    break;

                case "PUB":
                    fileType = IEdmFile8Type_e.MSPublisher;
                    break;

                case "PDF":
                    fileType = IEdmFile8Type_e.PDF;
                    break;

                case "DWG":
                    fileType = IEdmFile8Type_e.DWG;
                    break;

                default:
                    fileType = IEdmFile8Type_e.Other;
                    break;
            }
            return fileType;
        }

        /// <summary>
        /// Gets id of first folder file is located in
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static int GetFirstFolderId(this IEdmFile8 file)
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            IEdmPos5 folderPos = file.GetFirstFolderPosition();
            // Both the position and the folder are checked for null.
            if (folderPos == null)
            {
                return 0;
            }

            IEdmFolder5 folder = file.GetNextFolder(folderPos);
            if (folder == null)
            {
                return 0;
            }

            return folder.ID;
        }

        /// <summary>
        /// Gets file history
        /// </summary>
        /// <returns></returns>
        /// <param name="file"></param>
        /// <param name="historyTypes">Type of events to return</param>
        public static List<EdmHistoryItem> GetHistory(this IEdmFile8 file, int historyTypes = DefaultValue.AllHistoryTypes)
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            IEdmHistory history = (file.Vault as IEdmVault11).CreateUtility(EdmUtility.EdmUtil_History) as IEdmHistory;
            history.AddFile(file.ID);
            EdmHistoryItem[] historyEvents = null;
            history.GetHistory(ref historyEvents, historyTypes);
            return historyEvents.ToList();
        }

        /// <summary>
        /// Gets version id for one of the last revision letters
        /// </summary>
        /// <param name="file"></param>
        /// <param name="revision">Single capital letter that is one of the latest revision letters</param>
        /// <returns></returns>
        public static int GetLastRevisionVersionId(this IEdmFile8 file, string revision)
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            IEdmEnumeratorVersion5 versionEnumerator = file as IEdmEnumeratorVersion5;
            if (versionEnumerator == null)
            {
                return 0;
            }

            IEdmPos5 revPos = versionEnumerator.GetFirstRevisionPosition();
            if (revPos.IsNull)
            {
                return 0;
            }

            IEdmRevision5 fileRevision = null;
            while (!revPos.IsNull)
            {
                // GetNextRevision advances revPos. Without it the loop would never end.
                fileRevision = versionEnumerator.GetNextRevision(revPos);
                // A null revision argument throws here.
                if (revision.Equals(fileRevision.Name))
                {
                    return fileRevision.VersionNo;
                }
            }
            return 0;
        }

        /// <summary>
        /// Gets name of the file without extension
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static string GetNameWOExtension(this IEdmFile8 file)
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            return Path.GetFileNameWithoutExtension(file.Name);
        }

        /// <summary>
        /// Returns a list of parent files for a specified file
        /// </summary>
        /// <param name="file"></param>
        /// <param name="parentFolderId">Location is used for determination of parents. Specify either folder id of parent or parent of parent.</param>
        /// <param name="fileType">Type of parents required. It is a flag therefore multiple types may be specified at the same time, example IEdmFile8Type_e.Drawing | IEdmFile8Type_e.Part</param>
        /// <returns></returns>
        public static List<ExtSelItem_Obj> GetParents(this IEdmFile8 file, int parentFolderId, IEdmFile8Type_e fileType)
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            List<ExtSelItem_Obj> parentsList = new List<ExtSelItem_Obj>();
            try
            {
                IEdmReference7 reference = (IEdmReference7)file.GetReferenceTree(parentFolderId);
                IEdmPos5 pos = reference.GetFirstParentPosition2(0, false, 1);
                // GetNextParent advances pos, which ends the loop.
                while (!pos.IsNull)
                {
                    IEdmReference5 parent = reference.GetNextParent(pos);
                    IEdmFile8 parentFile = (IEdmFile8)parent.File;
                    if (parentFile.IsFileType(fileType))
                    {
                        parentsList.Add(new ExtSelItem_Obj(parentFile, (IEdmFolder6)parent.Folder));
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteException(ex);
            }
            return parentsList;
        }

        /// <summary>
        /// Returns a list of parent files for a specified file
        /// </summary>
        /// <param name="file"></param>
        /// <param name="parentFolderId">Location is used for determination of parents. Specify either folder id of parent or parent of parent.</param>
        /// <param name="fileType">Type of parents required. It is a flag therefore multiple types may be specified at the same time, example IEdmFile8Type_e.Drawing | IEdmFile8Type_e.Part</param>
        /// <returns></returns>
        public static List<EdmSelItem> GetParents_EdmSelItem(this IEdmFile8 file, int parentFolderId, IEdmFile8Type_e fileType)
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            List<EdmSelItem> edmSelItemList = new List<EdmSelItem>();
            List<ExtSelItem_Obj> parentList = file.GetParents(parentFolderId, fileType);
            foreach (ExtSelItem_Obj parent in parentList)
            {
                edmSelItemList.Add(parent.File.GetEdmSelItem(parent.Folder.ID));
            }
            return edmSelItemList;
        }

        /// <summary>
        /// Gets count of parent files for a specified file
        /// </summary>
        /// <param name="file"></param>
        /// <param name="parentFolderId">Location is used for determination of parents. Specify either folder id of parent or parent of parent.</param>
        /// <param name="fileType">Type of parents required. It is a flag therefore multiple types may be specified at the same time, example IEdmFile8Type_e.Drawing | IEdmFile8Type_e.Part</param>
        /// <param name="parentsList">out: list of all parents found</param>
        /// <returns>Number of parents found</returns>
        public static int GetParentsCount(this IEdmFile8 file, int parentFolderId, IEdmFile8Type_e fileType, out List<ExtSelItem_Obj> parentsList)
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            parentsList = file.GetParents(parentFolderId, fileType);
            return parentsList.Count;
        }

        /// <summary>
        /// Gets count of parent files for a specified file
        /// </summary>
        /// <param name="file"></param>
        /// <param name="parentFolderId">Location is used for determination of parents. Specify either folder id of parent or parent of parent.</param>
        /// <param name="fileType">Type of parents required. It is a flag therefore multiple types may be specified at the same time, example IEdmFile8Type_e.Drawing | IEdmFile8Type_e.Part</param>
        /// <param name="parentsList">out: list of all parents found</param>
        /// <returns>Number of parents found</returns>
        public static int GetParentsCount_EdmSelItem(this IEdmFile8 file, int parentFolderId, IEdmFile8Type_e fileType, out List<EdmSelItem> parentsList)
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            parentsList = file.GetParents_EdmSelItem(parentFolderId, fileType);
            return parentsList.Count;
        }

        /// <summary>
        /// Returns a list of files that are subparents to the current file
        /// </summary>
        /// <param name="file"></param>
        /// <param name="parentFolderId">Location is used for determination of parents. Specify either folder id of parent or parent of parent.</param>
        public static List<ExtSelItem_Obj> GetSubparents(this IEdmFile8 file, int parentFolderId, SqlConnection sqlConnection)
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            IEdmFile8Type_e fileType = GetSubparentsFileTypes(file.GetExtension(), sqlConnection);
            return file.GetParents(parentFolderId, fileType);
        }

        /// <summary>
        /// Returns a list of files that are subparents to the current file
        /// </summary>
        /// <param name="file"></param>
        /// <param name="parentFolderId">Location is used for determination of parents. Specify either folder id of parent or parent of parent.</param>
        public static List<EdmSelItem> GetSubparents_EdmSelItem(this IEdmFile8 file, int parentFolderId, SqlConnection SQLConnection)
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            List<EdmSelItem> edmSelItemList = new List<EdmSelItem>();
            List<ExtSelItem_Obj> subparentList = file.GetSubparents(parentFolderId, SQLConnection);
            foreach (ExtSelItem_Obj subparent in subparentList)
            {
                edmSelItemList.Add(subparent.File.GetEdmSelItem(subparent.Folder.ID));
            }
            return edmSelItemList;
        }

        /// <summary>
        /// Gets count of parent files for a specified file
        /// </summary>
        /// <param name="file"></param>
        /// <param name="parentFolderId">Location is used for determination of parents. Specify either folder id of parent or parent of parent.</param>
        /// <returns>Number of subparents found</returns>
        public static int GetSubparentsCount(this IEdmFile8 file, int parentFolderId, SqlConnection SQLConnection, out List<ExtSelItem_Obj> subparentsList)
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            subparentsList = file.GetSubparents(parentFolderId, SQLConnection);
            return subparentsList.Count;
        }

        /// <summary>
        /// Gets count of parent files for a specified file
        /// </summary>
        /// <param name="file"></param>
        /// <param name="parentFolderId">Location is used for determination of parents. Specify either folder id of parent or parent of parent.</param>
        /// <returns>Number of subparents found</returns>
        public static int GetSubparentsCount_EdmSelItem(this IEdmFile8 file, int parentFolderId, SqlConnection SQLConnection, out List<EdmSelItem> subparentsList)
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            subparentsList = file.GetSubparents_EdmSelItem(parentFolderId, SQLConnection);
            return subparentsList.Count;
        }

        /// <summary>
        /// Returns list of file types that are acceptable subparents for selected file
        /// </summary>
        /// <param name="extension"></param>
        /// <param name="SQLConnection"></param>
        /// <returns></returns>
        public static IEdmFile8Type_e GetSubparentsFileTypes(string extension, SqlConnection SQLConnection)
        {
            IEdmFile8Type_e subparentsFileTypes = 0;
            DataTable dtSubparents = new DataTable("SubparentExtensions");
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                string getSubparentExtensions = Properties.Resources.Get_subparent_extensions_by_extension;
                // Single quotes are doubled because the extension is pasted into SQL text rather
                // than bound as a parameter.
                getSubparentExtensions = getSubparentExtensions.Replace("[[Extension]]", extension?.Replace("'", "''"));
                da.SelectCommand = new SqlCommand(getSubparentExtensions, SQLConnection);
                // Fill opens and closes the connection itself if it is closed. An open connection
                // is left open.
                da.Fill(dtSubparents); 
                foreach (DataRow row in dtSubparents.Rows)
                {
                    // Only the first column of each row is read, and it is treated as an extension
                    // without the dot.
                    subparentsFileTypes |= GetFileTypeFromExtension(row[0].ToString());
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteException(ex);
            }
            return subparentsFileTypes;
        }

        /// <summary>
        /// Get value of variable in selected file configuration
        /// Do not use on large amount of files - creates another connection to edm server on each execution
        /// </summary>
        /// <param name="file"></param>
        /// <param name="variableName"></param>
        /// <param name="configurationName"></param>
        /// <returns>Returns empty string or the value of variable converted to string</returns>
        public static string GetVariableValue(this IEdmFile8 file, string variableName, string configurationName, string defaultValue = "")
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);

            IEdmEnumeratorVariable8 oEnumVar = null;
            try
            {
                oEnumVar = file.GetEnumeratorVariable("") as IEdmEnumeratorVariable8;

                object o_Val;
                // A missing variable gives defaultValue, but a found variable with a null value
                // gives "". The int-version overload returns defaultValue in both cases.
                if (!oEnumVar.GetVar(variableName, configurationName, out o_Val))
                {
                    return defaultValue;
                }
                else if (o_Val == null)
                {
                    return "";
                }

                return o_Val.ToString();
            }
            catch (Exception ex)
            {
                // Errors are rethrown wrapped, with Source set to this method's name. Callers must
                // catch.
                Exception ex2 = new Exception(ex.Message, ex);
                ex2.Source = MethodInfo.GetCurrentMethod().Name;
                ApplicationLog.WriteException(ex2);
                throw ex2;
            }
            finally
            {
                if (oEnumVar != null)
                {
                    oEnumVar.CloseFile(false);
                    oEnumVar = null;
                }
            }
        }


        /// <summary>
        /// Gets value of variable in selected file configuration
        /// Can be used on large amount of files - variables are read from database
        /// </summary>
        /// <param name="file"></param>
        /// <param name="variableName">Name of variable of which we want the value</param>
        /// <param name="configurationName">Name of file's configuration in which we want to search for value</param>
        /// <param name="fileVersion">File version of which we want the variable</param>
        /// <param name="folderId">where the file is located. It is used when fileVersion is the same as file.CurrentVersion - there is small speed-up as we don't have to query database only get the values from file object.</param>
        /// <param name="defaultValue">If variable value would be empty string or the file, folder, version, configuration or variableName is not found then it returns this value.</param>
        /// <returns>Returns string. Any variable is returned as string.</returns>
        public static string GetVariableValue(this IEdmFile8 file, string variableName, string configurationName, int fileVersion, int folderId = 0, string defaultValue = "")
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            if (fileVersion == file.CurrentVersion || fileVersion == 0)
            {
                return file.GetVariableValue(variableName, configurationName, defaultValue);
            }
            else
            {
                // Both lookups are case-insensitive because GetVariableValues builds its
                // dictionaries with an ignore-case comparer.
                Dictionary<string, Dictionary<string, object>> variabledValues = file.GetVariableValues(fileVersion, folderId);
                if (!variabledValues.ContainsKey(configurationName))
                {
                    return defaultValue;
                }
                if (!variabledValues[configurationName].ContainsKey(variableName))
                {
                    return defaultValue;
                }
                object result = variabledValues[configurationName][variableName];
                if (result != null)
                {
                    return result.ToString();
                }
                return defaultValue;
            }
        }

        /// <summary>
        /// Gets value of variables in all file's configurations
        /// Can be used on large amount of files - variables are read from database
        /// 1. dictioary - file configurations
        /// 2. dictionary variable values for given configuration
        /// 3. object variable value
        /// </summary>
        /// <param name="version">File version. If 0 the CurrentVersion is used</param>
        /// <param name="folderId">where the file is located. It is used when version is the same as file.CurrentVersion - there is small speed-up as we don't have to query database only get the values from file object.
        /// If 0 a folder in which the the file is located is used. If file is locked by another user it is quaranteed that file is located in folder file.LockedInFolderId</param>
        public static Dictionary<string, Dictionary<string, object>> GetVariableValues(this IEdmFile8 file, int version = 0, int folderId = 0)
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            Dictionary<string, Dictionary<string, object>> result = new Dictionary<string, Dictionary<string, object>>(StringComparer.InvariantCultureIgnoreCase);
            IEdmEnumeratorVariable8 vars = null;
            try
            {
                // A locked file is read from its lock folder. Otherwise the first folder is used,
                // which may be 0 if none is found.
                if (folderId == 0)
                {
                    folderId = file.IsLocked ? file.LockedInFolderID : file.GetFirstFolderId();
                }
                vars = file.GetEnumeratorVariable("") as IEdmEnumeratorVariable8;
                object versionObject = version;
                object[] variableObjectList;
                string[] configurations;
                EdmGetVarData edmGetVarData = new EdmGetVarData();
                vars.GetVersionVars(versionObject, folderId, out variableObjectList, out configurations, ref edmGetVarData);
                // Every variable is added to every configuration. A value missing in a
                // configuration is stored as whatever GetValue returns for it.
                foreach (string configuration in configurations)
                {
                    Dictionary<string, object> variabledValues = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);
                    foreach (IEdmVariableValue6 variable in variableObjectList)
                    {
                        object value = variable.GetValue(configuration);
                        // Add throws if two variable names differ only in case, because the
                        // comparer treats them as the same key.
                        variabledValues.Add(variable.VariableName, value);
                    }
                    result.Add(configuration, variabledValues);
                }
                return result;
            }
            catch (Exception ex)
            {
                Exception ex2 = new Exception(ex.Message, ex);
                ex2.Source = MethodInfo.GetCurrentMethod().Name;
                ApplicationLog.WriteException(ex2);
                throw ex2;
            }
            finally
            {
                if (vars != null)
                {
                    vars.CloseFile(false);
                    vars = null;
                }
            }
        }

        /// <summary>
        /// Determines whether the current user has write access to the file
        /// </summary>
        /// <param name="folderId">folder in which to perform the check out</param>
        /// <param name="errorMessage">out: any error message describing why the check out can not be performed</param>
        /// <returns></returns>
        public static bool HasCurrentUserWriteAccess(this IEdmFile8 file, int folderId, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
                IEdmFolder7 folder = IEdmVault11_Ext.GetFolderObject(file.Vault as IEdmVault11, folderId);
                return file.HasCurrentUserWriteAccess(folder, out errorMessage);
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteException(ex);
                errorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Determines whether the current user has write access to the file
        /// </summary>
        /// <param name="folder">folder in which to perform the check out</param>
        /// <param name="errorMessage">out: any error message describing why the check out can not be performed</param>
        /// <returns></returns>
        public static bool HasCurrentUserWriteAccess(this IEdmFile8 file, IEdmFolder7 folder, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
                string localFilePath = Path.Combine(folder.LocalPath, file.Name);
                if (!file.IsLocked)
                {
                    throw new Exception(UILocalization.GetString("CylaNor_SDK_ErrorMsg_FileIsNotCheckedOut", localFilePath));
                }

                if (!file.IsLockedByCurrentUser())
                {
                    throw new Exception(UILocalization.GetString("CylaNor_SDK_ErrorMsg_FileIsAlreadyCheckedOutByUser", localFilePath, file.LockedByUser.Name));
                }
                if (!file.IsLockedOnCurrentComputer())
                {
                    throw new Exception(UILocalization.GetString("CylaNor_SDK_ErrorMsg_FileIsAlreadyCheckedOutOnClient", localFilePath, file.LockedOnComputer));
                }
                if (!file.IsLockedInFolder(folder.ID))
                {
                    throw new Exception(UILocalization.GetString("CylaNor_SDK_ErrorMsg_FileIsAlreadyCheckedOutInFolder", file.Name, file.LockedInFolder.LocalPath));
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// True only for an unlocked file whose current version has at least one revision. Any null
        /// along the chain gives false.
        /// </summary>
        public static bool HasCurrentVersionRevisionFlag(this IEdmFile8 file)
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            // A locked file is treated as having no revision on its current version.
            if (file.IsLocked)
            {
                return false;
            }
            IEdmPos5 revPos = (file as IEdmEnumeratorVersion5)?.GetVersion(file.CurrentVersion)?.GetFirstRevisionPosition();
            if (revPos == null)
            {
                return false;
            }
            return !revPos.IsNull;
        }

        /// <summary>
        /// Is file of given type?
        /// </summary>
        /// <param name="file"></param>
        /// <param name="fileType">fileType to check against</param>
        /// <returns></returns>
        public static bool IsFileType(this IEdmFile8 file, IEdmFile8Type_e fileType)
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            IEdmFile8Type_e ownFileType = file.GetFileType();
            return (ownFileType & fileType) == ownFileType;
        }

        /// <summary>
        /// Determines whether file is locked by the the current user
        /// </summary>
        /// <returns></returns>
        public static bool IsLockedByCurrentUser(this IEdmFile8 file)
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            if (!file.IsLocked)
            {
                return false;
            }
            else
            {
                // Compares user ids. The vault object must also implement IEdmUserMgr7.
                return (file.Vault as IEdmUserMgr7).GetLoggedInUser().ID == file.LockedByUserID;
            }
        }

        /// <summary>
        /// Determines whether file is locked in a specified folder
        /// </summary>
        /// <param name="folderId"></param>
        /// <returns></returns>
        public static bool IsLockedInFolder(this IEdmFile8 file, int folderId)
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            if (!file.IsLocked)
            {
                return false;
            }
            else if (file.LockedInFolderID != folderId)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Determines whether file is locked on the current computer
        /// </summary>
        /// <returns></returns>
        public static bool IsLockedOnCurrentComputer(this IEdmFile8 file)
        {
            file.ValidateFileParameter(MethodInfo.GetCurrentMethod().Name);
            if (!file.IsLocked)
            {
                return false;
            }
            else if (file.LockedOnComputer == null)
            {
                return false;
            }
            else
            {
                // The lock's computer name is compared with this machine's name, ignoring case.
                return file.LockedOnComputer.Equals(Environment.MachineName, StringComparison.InvariantCultureIgnoreCase);
            }
        }

        #endregion Public methods
    }
}
