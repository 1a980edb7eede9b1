/*
 * Base for a vault task that turns each selected file into one or two output files; subclasses
 * supply the actual conversion by overriding StartConvertApplication, ConvertFile and
 * ExitConvertApplication. The constructor reads the task's variable mapping and output settings
 * and sets up a per-instance error log. Run calls the start hook, converts each entry, always
 * calls the exit hook, then reports progress and the final task status. For each output,
 * RunConvertFile prepares the target, converts, and for targets inside the vault adds the file,
 * writes mapped card variables, optionally references the source and checks it in. Failures are
 * appended to the log rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;

using EdmLib;

using CylaNor.SDK.Collections;
using CylaNor.SDK.EPDM.Extensions;
using CylaNor.SDK.EPDM.Windows.Forms;
using CylaNor.SDK.IO;
using CylaNor.SDK.Resources;

namespace CylaNor.SDK.EPDM
{
    public abstract class ConvertTaskBase
    {
        private IEdmVault12 m_vault;
        private IEdmTaskInstance m_taskInstance;
        /// <summary>
        /// Mapping rules that yield the card variable values written to each output file added to
        /// the vault.
        /// </summary>
        private SortedBindingList<FileCardPageVariableMapping> m_variableMapping;
        protected OutputFileDetailsPageSettings m_outputSettings;
        /// <summary>
        /// Comment used when checking in output files; the log file is checked in with "-" instead.
        /// </summary>
        private string m_checkInComment;
        /// <summary>
        /// Empty means no logging; otherwise the constructor turns it into a full path ending in
        /// the task instance GUID plus ".log".
        /// </summary>
        private string m_errorLogPath;
        private string m_sourceConfigurationName;
        /// <summary>
        /// When true the latest version is fetched instead of the version given in the command
        /// data.
        /// </summary>
        private bool m_convertLatestVersion;

        /// <summary>
        /// Registers the English and German resource sets before anything else so later
        /// UILocalization lookups resolve. mpoExtra is expected to be the task instance, since its
        /// settings are read right away.
        /// </summary>
        public ConvertTaskBase(ref EdmCmd poCmd)
        {
            UILocalization.Add(new System.Resources.ResourceManager("CylaNor.SDK.EPDM.Resources.Languages.Resources_en", typeof(ConvertTaskBase).Assembly), "en");
            UILocalization.Add(new System.Resources.ResourceManager("CylaNor.SDK.EPDM.Resources.Languages.Resources_de", typeof(ConvertTaskBase).Assembly), "de");

            m_vault = poCmd.mpoVault as IEdmVault12;
            m_taskInstance = poCmd.mpoExtra as IEdmTaskInstance;
            m_variableMapping = m_taskInstance.GetUniqueSerializedValue<SortedBindingList<FileCardPageVariableMapping>>(FileCardPageSettingNames.VariableMapping);
            m_outputSettings = new OutputFileDetailsPageSettings(m_taskInstance, m_vault.RootFolderPath, "");
            m_checkInComment = "";
            m_convertLatestVersion = false;
            m_sourceConfigurationName = "";

            m_errorLogPath = m_outputSettings.ErrorLogFolder;
            // An empty error-log folder returns early and leaves m_errorLogPath empty, which
            // WriteErrorLog and FinalizeErrorLog treat as no log.
            if (m_errorLogPath.Equals("")) return;
            // A path starting with one backslash, but not a UNC "\\", is taken as relative to the
            // vault root: the folder is created in the vault, then the root path is prefixed and
            // doubled separators collapsed. Example: a root of "C:\Vault\" and "\Logs" give
            // "C:\Vault\\Logs", which becomes "C:\Vault\Logs".
            if ((!m_errorLogPath.StartsWith("\\\\")) && (m_errorLogPath.StartsWith("\\")))
            {
                m_vault.RootFolder.CreateFolderPath(m_errorLogPath);
                m_errorLogPath = (m_vault.RootFolderPath + m_errorLogPath).Replace("\\\\", "\\");
                // The folder is also created on disk so the log file can be opened there by
                // WriteErrorLog.
                Directory.CreateDirectory(m_errorLogPath);
            }
            else if (!Directory.Exists(m_errorLogPath))
            {
                Directory.CreateDirectory(m_errorLogPath);
            }
            // One log per task instance, for example "C:\Vault\Logs\" plus the instance GUID plus
            // ".log".
            m_errorLogPath = Path.Combine(m_errorLogPath, m_taskInstance.InstanceGUID) + ".log";
        }

        /// <summary>
        /// Returns false if the start step, any file, or the exit step failed; a failure on one
        /// file is logged and the remaining files are still processed. The progress range is the
        /// entry count plus one, the last step being the wrap-up after the loop.
        /// </summary>
        public bool Run(ref EdmCmdData[] ppoData)
        {
            bool bReturn = true;
            int progressCounter = 0;
            string errorMessage = "";

            try
            {
                m_taskInstance.SetStatus(EdmTaskStatus.EdmTaskStat_Running, 0);
                m_taskInstance.SetProgressRange(ppoData.Length + 1, progressCounter, UILocalization.GetString("TaskExecution.TaskStarted"));

                // A failed start throws into the catch below, so no file is converted, but the
                // finally still runs ExitConvertApplication.
                if (!StartConvertApplication(out errorMessage)) throw new Exception(errorMessage);

                m_taskInstance.SetStatus(EdmTaskStatus.EdmTaskStat_Running, 0);
                foreach (EdmCmdData oData in ppoData)
                {
                    progressCounter++;
                    m_taskInstance.SetProgressPos(progressCounter, oData.mbsStrData1);
                    // Only entries whose mlLongData1 is 1 are converted; other entries just
                    // advance the progress bar.
                    if (oData.mlLongData1 == 1)
                    {
                        int fileID = oData.mlObjectID1;
                        int folderID = oData.mlObjectID2;
                        int configurationVersion = oData.mlLongData2;
                        string configurationName = oData.mbsStrData2;
                        IEdmFile8 selectedFile = m_vault.GetObject(EdmObjectType.EdmObject_File, fileID) as IEdmFile8;
                        if (selectedFile == null)
                        {
                            WriteErrorLog(UILocalization.GetString("TaskExecution.Error.SourceFileDoesNoLongerExistsInVault", oData.mbsStrData1, m_vault.Name));
                            bReturn = false;
                            continue;
                        }
                        // A source checked out on this computer in a version other than the
                        // requested one is logged and skipped.
                        if ((selectedFile.IsLocked) && (selectedFile.IsLockedOnCurrentComputer()) && (selectedFile.CurrentVersion != configurationVersion))
                        {
                            WriteErrorLog(UILocalization.GetString("TaskExecution.Error.SourceFileIsCheckedOutInWrongVersion", oData.mbsStrData1, configurationVersion.ToString()));
                            bReturn = false;
                            continue;
                        }
                        // DWG sources without a configuration name are converted with the "Model"
                        // configuration.
                        if (Path.GetExtension(selectedFile.Name).Equals(".DWG", StringComparison.InvariantCultureIgnoreCase) && (configurationName.Equals(""))) configurationName = "Model";

                        // Version 0 asks for the latest version; otherwise the version from the
                        // command data is copied into the local folder of folderID before
                        // converting.
                        if (m_convertLatestVersion)
                        {
                            selectedFile.GetFileCopy(0, 0, folderID, 0);
                        }
                        else
                        {
                            selectedFile.GetFileCopy(0, configurationVersion, folderID, 0);
                        }
                        // Either path may be empty, which means that output is not produced.
                        string primaryOutputPath = m_outputSettings.GetPrimaryOutputPath(selectedFile, folderID, configurationName);
                        string secondaryOutputPath = m_outputSettings.GetSecondaryOutputPath(selectedFile, folderID, configurationName);

                        // The two outputs are independent: a failed primary is logged and the
                        // secondary is still attempted.
                        if ((!primaryOutputPath.Equals("")) && (!RunConvertFile(selectedFile, folderID, primaryOutputPath, configurationName, out errorMessage)))
                        {
                            WriteErrorLog(errorMessage);
                            bReturn = false;
                        }
                        if ((!secondaryOutputPath.Equals("")) && (!RunConvertFile(selectedFile, folderID, secondaryOutputPath, configurationName, out errorMessage)))
                        {
                            WriteErrorLog(errorMessage);
                            bReturn = false;
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                WriteErrorLog(oEx.Message);
                bReturn = false;
            }
            finally
            {
                // Runs even after an exception, so a started converter is always asked to exit,
                // and an exit failure also makes the task fail.
                if (!ExitConvertApplication(out errorMessage))
                {
                    WriteErrorLog(errorMessage);
                    bReturn = false;
                }
            }

            // Progress completion, log check-in and final status happen after the try block,
            // whatever its outcome.
            m_taskInstance.SetProgressPos(ppoData.Length + 1);
            FinalizeErrorLog();
            if (bReturn)
            {
                m_taskInstance.SetStatus(EdmTaskStatus.EdmTaskStat_DoneOK, 0);
            }
            else
            {
                m_taskInstance.SetStatus(EdmTaskStatus.EdmTaskStat_DoneFailed, 0);
            }
            return bReturn;
        }

        public string CheckInComment
        {
            get { return m_checkInComment; }
            set { m_checkInComment = value; }
        }

        public bool ConvertLatestVersion
        {
            get { return m_convertLatestVersion; }
            set { m_convertLatestVersion = value; }
        }

        public string OutputFileExtension
        {
            get { return m_outputSettings.OutputFileExtension; }
            set { m_outputSettings.OutputFileExtension = value; }
        }

        public string SourceConfigurationName
        {
            get { return m_sourceConfigurationName; }
            set { m_sourceConfigurationName = value; }
        }

        /// <summary>
        /// The default hooks succeed without doing anything. An override that returns false should
        /// set errorMessage, because the caller writes it to the log.
        /// </summary>
        protected virtual bool StartConvertApplication(out string errorMessage)
        {
            errorMessage = "";
            return true;
        }

        protected virtual bool ConvertFile(string sourceFilePath, string outputFilePath, out string errorMessage)
        {
            errorMessage = "";
            return true;
        }

        protected virtual bool ExitConvertApplication(out string errorMessage)
        {
            errorMessage = "";
            return true;
        }

        /// <summary>
        /// Runs prepare, convert and finalize in order and stops at the first failing step, whose
        /// errorMessage is passed back. The converter reads the source from its local copy in
        /// folderId.
        /// </summary>
        protected virtual bool RunConvertFile(IEdmFile8 file, int folderId, string outputFilePath, string configurationName, out string errorMessage)
        {
            errorMessage = "";
            if (!PrepareOutputPath(outputFilePath, out errorMessage)) return false;
            if (!ConvertFile(file.GetLocalPath(folderId), outputFilePath, out errorMessage)) return false;
            if (!FinalizeOutputFile(file, folderId, outputFilePath, out errorMessage)) return false;
            return true;
        }

        /// <summary>
        /// If the log exists and lies in the vault, it is added to the vault when not yet there,
        /// and checked in with comment "-" when this user holds it on this computer. A log outside
        /// the vault stays a plain file.
        /// </summary>
        private void FinalizeErrorLog()
        {
            if (!File.Exists(m_errorLogPath)) return;
            if (!m_errorLogPath.StartsWith(m_vault.RootFolderPath, StringComparison.InvariantCultureIgnoreCase)) return;

            IEdmFolder5 parentFolder;
            IEdmFile8 logFile = m_vault.GetFileFromPath(m_errorLogPath, out parentFolder) as IEdmFile8;
            if (logFile == null)
            {
                int fileID;
                parentFolder = m_vault.GetFolderFromPath(Path.GetDirectoryName(m_errorLogPath));
                fileID = parentFolder.AddFile(0, m_errorLogPath, "", 1);
                logFile = m_vault.GetObject(EdmObjectType.EdmObject_File, fileID) as IEdmFile8;
            }
            if ((logFile.IsLocked) && (logFile.IsLockedByCurrentUser()) && (logFile.IsLockedOnCurrentComputer()))
            {
                logFile.UnlockFile(0, "-");
            }
        }

        /// <summary>
        /// Outputs outside the vault need nothing more. Inside, the file is added, mapped card
        /// variables are written, a custom reference to the source is made if configured, and the
        /// file is checked in with m_checkInComment.
        /// </summary>
        private bool FinalizeOutputFile(IEdmFile8 file, int folderId, string outputFilePath, out string errorMessage)
        {
            errorMessage = "";
            if (!outputFilePath.StartsWith(m_vault.RootFolderPath, StringComparison.InvariantCultureIgnoreCase)) return true;

            List<KeyValuePair<string, string>> outputFileVariableValues = GetDestinationVariableValues(file, folderId);
            IEdmFile8 outputFile = m_vault.AddFile(outputFilePath, null, 0);

            var variableEnumerator = (IEdmEnumeratorVariable8)outputFile.GetEnumeratorVariable();
            foreach (KeyValuePair<string, string> variableValues in outputFileVariableValues)
            {
                object oValue = variableValues.Value;

                variableEnumerator.SetVar(variableValues.Key, "", oValue, false);
            }
            // CloseFile(true) stores the variable changes in the file before it is checked in.
            variableEnumerator.CloseFile(true);

            if (m_outputSettings.CreateReference)
            {
                IEdmAddCustomRefs customReferences = (IEdmAddCustomRefs)m_vault.CreateUtility(EdmUtility.EdmUtil_AddCustomRefs);
                string[] customReferencesFilePaths = { file.GetLocalPath(folderId) };

                // The reference is added from the output file to the source's local path, after
                // which the reference tree is built and the references are created.
                customReferences.AddReferencesPath(outputFile.ID, ref customReferencesFilePaths);
                customReferences.CreateTree(0);
                customReferences.CreateReferences();
            }

            outputFile.UnlockFile(0, m_checkInComment);
            return true;
        }

        /// <summary>
        /// One key/value pair per mapping, in mapping order; values are read using
        /// m_sourceConfigurationName, not the configuration of the current command entry.
        /// </summary>
        private List<KeyValuePair<string, string>> GetDestinationVariableValues(IEdmFile8 file, int folderId)
        {
            List<KeyValuePair<string, string>> results = new List<KeyValuePair<string, string>>();

            foreach (FileCardPageVariableMapping variableMapping in m_variableMapping)
            {
                results.Add(variableMapping.GetResult(file, folderId, m_sourceConfigurationName));
            }

            return results;
        }

        /// <summary>
        /// A case-insensitive prefix test against the vault root decides which preparation applies.
        /// </summary>
        private bool PrepareOutputPath(string outputFilePath, out string errorMessage)
        {
            if (outputFilePath.StartsWith(m_vault.RootFolderPath, StringComparison.InvariantCultureIgnoreCase))
            {
                return PrepareOutputPathInsideTheVault(outputFilePath, out errorMessage);
            }
            else
            {
                return PrepareOutputPathOutsideTheVault(outputFilePath, out errorMessage);
            }
        }

        /// <summary>
        /// For an output not yet in the vault only its vault folder is ensured; the file itself is
        /// added later by FinalizeOutputFile. An existing output that is already checked out must
        /// be held by this user, on this computer and in the target folder, or an error is
        /// returned.
        /// </summary>
        private bool PrepareOutputPathInsideTheVault(string outputFilePath, out string errorMessage)
        {
            errorMessage = "";
            IEdmFolder5 parentFolder;
            IEdmFile8 outputFile = (IEdmFile8)m_vault.GetFileFromPath(outputFilePath, out parentFolder);

            if (outputFile == null)
            {
                parentFolder = m_vault.GetFolderFromPath(Path.GetDirectoryName(outputFilePath));
                if (parentFolder == null)
                {
                    try
                    {
                        m_vault.RootFolder.CreateFolderPath(Path.GetDirectoryName(outputFilePath).Replace(m_vault.RootFolderPath, ""));
                    }
                    catch (Exception ex)
                    {
                        errorMessage = UILocalization.GetString("TaskExecution.Error.FailToCreateOutputFolder", Path.GetDirectoryName(outputFilePath), ex.Message);
                        return false;
                    }
                }
                return true;
            }

            // The local folder is created on disk so the converter has somewhere to write.
            if (!Directory.Exists(Path.GetDirectoryName(outputFilePath)))
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(outputFilePath));
                }
                catch (Exception ex)
                {
                    errorMessage = UILocalization.GetString("TaskExecution.Error.FailToCreateOutputFolder", Path.GetDirectoryName(outputFilePath), ex.Message);
                    return false;
                }
            }
            if (outputFile.IsLocked)
            {
                if (!outputFile.IsLockedOnCurrentComputer())
                {
                    errorMessage = UILocalization.GetString("TaskExecution.Error.OutputFileIsCheckedOutOnDifferentComputer", outputFilePath);
                    return false;
                }
                if (outputFile.LockedInFolderID != parentFolder.ID)
                {
                    errorMessage = UILocalization.GetString("TaskExecution.Error.OutputFileIsCheckedOutInDifferentFolder", outputFilePath);
                    return false;
                }
                if (!outputFile.IsLockedByCurrentUser())
                {
                    errorMessage = UILocalization.GetString("TaskExecution.Error.OutputFileIsCheckedOutByDifferentUser", outputFilePath);
                    return false;
                }
            }
            // With CreateNewVersion the existing file is checked out if not already, so the
            // converted file is checked in as a new version; otherwise the file is deleted from
            // the vault and added again afterwards.
            if (m_outputSettings.CreateNewVersion)
            {
                if (outputFile.IsLocked) return true;

                try
                {
                    outputFile.LockFile(parentFolder.ID, 0);
                }
                catch (Exception ex)
                {
                    errorMessage = UILocalization.GetString("TaskExecution.Error.FailToCheckOutFile", outputFilePath, ex.Message);
                    return false;
                }
            }
            else
            {
                try
                {
                    parentFolder.DeleteFile(0, outputFile.ID, true);
                }
                catch (Exception ex)
                {
                    errorMessage = UILocalization.GetString("TaskExecution.Error.FailToDeleteFile", outputFilePath, ex.Message);
                    return false;
                }
            }
            return true;
        }

        private bool PrepareOutputPathOutsideTheVault(string outputFilePath, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                // Attributes are cleared first so read-only outputs can be deleted; only an existing
                // file is deleted, because File.Delete fails when the folder is missing.
                FileAttributeManager.RemoveAllAttributes(outputFilePath);
                if (File.Exists(outputFilePath)) File.Delete(outputFilePath);
            }
            catch (Exception ex)
            {
                errorMessage = UILocalization.GetString("TaskExecution.Error.FailToDeleteFile", outputFilePath, ex.Message);
                return false;
            }
            // The missing folder is created only after any old file has been removed.
            if (!Directory.Exists(Path.GetDirectoryName(outputFilePath)))
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(outputFilePath));
                }
                catch (Exception ex)
                {
                    errorMessage = UILocalization.GetString("TaskExecution.Error.FailToCreateOutputFolder", Path.GetDirectoryName(outputFilePath), ex.Message);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Appends one UTF-8 line per call, opening and closing the file each time. When the log
        /// lies in the vault and is already a vault file, it is checked out first if not already
        /// locked; FinalizeErrorLog checks it in again.
        /// </summary>
        private void WriteErrorLog(string errorMessage)
        {
            if (m_errorLogPath.Equals("")) return;

            if (m_errorLogPath.StartsWith(m_vault.RootFolderPath, StringComparison.InvariantCultureIgnoreCase))
            {
                IEdmFolder5 parentFolder;
                IEdmFile8 logFile = m_vault.GetFileFromPath(m_errorLogPath, out parentFolder) as IEdmFile8;
                if (logFile != null)
                {
                    if (!logFile.IsLocked) logFile.LockFile(parentFolder.ID, 0);
                }
            }
            var sw = new StreamWriter(m_errorLogPath, true, Encoding.UTF8);
            sw.WriteLine(errorMessage);
            sw.Flush();
            sw.Close();
        }
    }
}
