/*
 * Extension methods on a vault folder that resolve its data card and collect its files or
 * subfolders, optionally through the whole subtree. Every public method first runs the shared null
 * check, which logs and throws ArgumentNullException naming the calling method. Enumeration walks
 * the folder's position cursors. Files come from GetFirstFilePosition/GetNextFile and subfolders
 * from GetFirstSubFolderPosition/GetNextSubFolder, and recursion calls the same method on each
 * subfolder. File listings produce either ExtSelItem_Obj entries or EdmSelItem records holding
 * document and folder IDs.
 */
using System;
using System.Collections.Generic;
using EdmLib;
using CylaNor.SDK.Resources;
using CylaNor.SDK.Diagnostics;

namespace CylaNor.SDK.EPDM.Extensions {
    public static class IEdmFolder6_Ext {
        private static void ValidateFolderParameter(this IEdmFolder6 folder, string methodName) {
            if (folder == null) {
                // The declaring type of this helper is IEdmFolder6_Ext, so a null folder passed to
                // GetFiles is reported as IEdmFolder6_Ext.GetFiles.
                string className = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                methodName = string.Format("{0}.{1}", className, methodName);

                string errorMessage = UILocalization.GetString("CylaNor_SDK_ErrorMsg_ExtensionObjectOfExtensionIsNull", methodName);
                ArgumentNullException ex = new ArgumentNullException("folder", errorMessage);
                // The exception is logged before it is thrown, so the record exists whatever the
                // caller then does with it.
                ApplicationLog.WriteException(ex);
                throw ex;
            }
        }

        public static IEdmCard6 GetCardObject(this IEdmFolder6 folder, string extension = null) {
            ValidateFolderParameter(folder, System.Reflection.MethodBase.GetCurrentMethod().Name);

            IEdmCard6 card = null;

            // Null or empty becomes ".", which the catch block treats as the folder's own card.
            // Any other value is trimmed and uppercased, and the next step drops a leading dot, so
            // " .sldprt " becomes "SLDPRT".
            string cardExt = string.IsNullOrEmpty(extension) ? "." : extension.Trim().ToUpper();

            if (!cardExt.Equals(".") && cardExt.StartsWith(".")) {
                cardExt = cardExt.Substring(1);
            }

            try {
                card = folder.GetCard(cardExt) as EdmLib.IEdmCard6;
            }
            catch (Exception ex) {
                string message = "";
                if (cardExt.Equals(".")) {
                    message = UILocalization.GetString("CylaNor_SDK_ErrorMsg_ErrorDeterminingIEdmCard6ObjectForFolder",
                                                                    folder.LocalPath, ex.Message);
                }
                else {
                    message = UILocalization.GetString("CylaNor_SDK_ErrorMsg_ErrorDeterminingIEdmCard6ObjectForExtension",
                                                                    cardExt, folder.LocalPath, ex.Message);
                }
                // The localized message wraps the original exception as InnerException, but it is
                // the original, not the wrapper, that gets logged.
                Exception myEx = new Exception(message, ex);
                ApplicationLog.WriteException(ex);
                throw myEx;
            }

            return card;
        }

        public static List<ExtSelItem_Obj> GetFiles(this IEdmFolder6 folder, bool recursive) {
            ValidateFolderParameter(folder, System.Reflection.MethodBase.GetCurrentMethod().Name);

            List<ExtSelItem_Obj> extSelItemList = new List<ExtSelItem_Obj>();
            EdmLib.IEdmPos5 filePosition = folder.GetFirstFilePosition();

            // The loop relies on GetNextFile moving filePosition on until IsNull turns true; an
            // empty folder adds no entries.
            while (!filePosition.IsNull) {
                IEdmFile8 file = (IEdmFile8)folder.GetNextFile(filePosition);
                extSelItemList.Add(new ExtSelItem_Obj(file, folder));
            }

            // The walk is depth-first: this folder's files come before those of its subfolders,
            // and subfolders are visited in cursor order.
            if (recursive) {
                EdmLib.IEdmPos5 fPos = folder.GetFirstSubFolderPosition();
                while (!fPos.IsNull) {
                    IEdmFolder6 subFolder = (IEdmFolder6)folder.GetNextSubFolder(fPos);
                    extSelItemList.AddRange(GetFiles(subFolder, recursive));
                }
            }

            return extSelItemList;

        }

        public static List<EdmSelItem> GetFiles_EdmSelItem(this IEdmFolder6 folder, bool recursive) {
            ValidateFolderParameter(folder, System.Reflection.MethodBase.GetCurrentMethod().Name);

            List<EdmSelItem> selItemList = new List<EdmSelItem>();
            EdmLib.IEdmPos5 filePosition = folder.GetFirstFilePosition();

            while (!filePosition.IsNull) {
                IEdmFile8 file = (IEdmFile8)folder.GetNextFile(filePosition);
                // Each record pairs the file ID with the ID of the folder it was found in, so
                // files reached by recursion carry their own subfolder's ID.
                EdmSelItem selItem = new EdmSelItem { mlDocID = file.ID, mlProjID = folder.ID };

                selItemList.Add(selItem);
            }

            if (recursive) {
                EdmLib.IEdmPos5 fPos = folder.GetFirstSubFolderPosition();
                while (!fPos.IsNull) {
                    IEdmFolder6 subFolder = (IEdmFolder6)folder.GetNextSubFolder(fPos);
                    selItemList.AddRange(GetFiles_EdmSelItem(subFolder, recursive));
                }
            }

            return selItemList;
        }

        public static List<IEdmFolder6> GetSubFolders(this IEdmFolder6 folder, bool recursive = false) {
            ValidateFolderParameter(folder, System.Reflection.MethodBase.GetCurrentMethod().Name);

            List<IEdmFolder6> subFolders = new List<IEdmFolder6>(); 
            EdmLib.IEdmPos5 fPos = folder.GetFirstSubFolderPosition();
            while (!fPos.IsNull) {
                // The list is built in pre-order: each subfolder is added and, when recursive is
                // set, is followed at once by all of its descendants.
                IEdmFolder6 subFolder = folder.GetNextSubFolder(fPos) as IEdmFolder6;
                subFolders.Add(subFolder);

                if (recursive) {
                    subFolders.AddRange(GetSubFolders(subFolder, true));
                }
            }

            return subFolders;
        }
    }
}
