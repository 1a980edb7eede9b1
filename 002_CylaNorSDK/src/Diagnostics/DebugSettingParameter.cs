using Microsoft.Win32;
using CylaNor.SDK.Resources;
using System;
using System.Data;
using System.Reflection;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace CylaNor.SDK.Diagnostics
{
    /// <summary>
    /// Reads and writes the debug-log settings under SOFTWARE\CylaNor\&lt;assembly name&gt;\ in
    /// both HKCU and HKLM. The constructor loads them at once, and nothing is written until Save is
    /// called.
    /// </summary>
    public class DebugSettingParameter
    {
        const string mc_DebugFlag = "Debug";
        const string mc_DebugFile = "DebugFile";

        string m_assemblyBaseName;
        string m_registryBasePath;
        bool m_isDebugLogActive;
        bool m_isDebugLogActiveForCurrentUser;
        bool m_isDebugLogActiveOnLocalMachine;
        string m_logFileName;
        string m_logFilePath;
        string m_logFolderPath;

        #region "Instance"

        public DebugSettingParameter(Assembly assembly = null)
        {
            // GetCallingAssembly returns the assembly that called this constructor, so without an
            // argument the key and the default log name come from the caller, not from this SDK.
            if (assembly == null) { assembly = Assembly.GetCallingAssembly(); }
            // Example: C:\AddIns\Foo.dll gives "Foo", so the key is SOFTWARE\CylaNor\Foo\ and the
            // default log file is Foo.txt.
            m_assemblyBaseName = Path.GetFileNameWithoutExtension(assembly.Location);
            m_registryBasePath = String.Format(@"SOFTWARE\CylaNor\{0}\", m_assemblyBaseName);
            // Defaults come first because Load rebuilds the path only when a flag is set;
            // otherwise the path fields would stay null whenever logging is off.
            InitializeDefaultValues();
            this.Load();
        }

        void InitializeDefaultValues()
        {
            m_isDebugLogActive = false;
            m_isDebugLogActiveForCurrentUser = false;
            m_isDebugLogActiveOnLocalMachine = false;
            BuildLogPath();
        }

        void Load()
        {
            this.LoadFromCurrentUser();
            this.LoadFromLocalMachine();
            // Logging is active if either hive enables it. The user hive is read first, and if it
            // is enabled the machine hive is not read at all.
            m_isDebugLogActive = (m_isDebugLogActiveForCurrentUser || m_isDebugLogActiveOnLocalMachine);
        }

        void LoadFromCurrentUser()
        {
            if (!RegistryPathExists(Registry.CurrentUser)) { return; }
            m_isDebugLogActiveForCurrentUser = GetDebugFlagFromRegistry(Registry.CurrentUser);
            if (!m_isDebugLogActiveForCurrentUser) { return; }
            BuildLogPath(GetDebugFilePathFromRegistry(Registry.CurrentUser));
        }

        void LoadFromLocalMachine()
        {
            //   If the current user has a executation log activated with a specified file, then the machine log should not overwrite this.
            //   Typically, a user sets the execution log with a specific path which he can read.
            //
            if (m_isDebugLogActiveForCurrentUser) { return; }
            //   If the current user has no execution log configured, then we need to look at the loacl machine registry.
            //   A user who has no administrative rights can read the execution log settings on the machine registry and write it back to his user registry.
            //
            if (!RegistryPathExists(Registry.LocalMachine)) { return; }
            // Reached only when the user hive has no active flag, so a machine setting never
            // replaces a user's own log path.
            m_isDebugLogActiveOnLocalMachine = GetDebugFlagFromRegistry(Registry.LocalMachine);
            if (!m_isDebugLogActiveOnLocalMachine) { return; }
            BuildLogPath(GetDebugFilePathFromRegistry(Registry.LocalMachine));
        }

        bool RegistryPathExists(RegistryKey rootKey)
        {
            using (RegistryKey mKey = rootKey.OpenSubKey(m_registryBasePath, false)) { return (mKey != null); }
        }

        bool GetDebugFlagFromRegistry(RegistryKey rootKey)
        {
            try {
                // Convert.ToBoolean gives true for a DWORD 1, false for 0 and false for a missing
                // value (null). A string such as "1" throws FormatException, and the catch turns
                // that into false.
                using (RegistryKey mKey = rootKey.OpenSubKey(m_registryBasePath, false)) { return Convert.ToBoolean(mKey.GetValue(mc_DebugFlag)); }
            }
            catch { }
            return false;
        }

        string GetDebugFilePathFromRegistry(RegistryKey rootKey)
        {
            String mFilePath = "";
            try { 
                // A missing DebugFile value makes ToString throw on null; the catch turns that
                // into an empty path, which later falls back to the defaults.
                using (RegistryKey mKey = rootKey.OpenSubKey(m_registryBasePath, false)) { mFilePath = mKey.GetValue(mc_DebugFile).ToString(); }
            mFilePath = String.IsNullOrWhiteSpace(mFilePath) ? "" :mFilePath.Trim();
            } catch { mFilePath = ""; }
            return mFilePath;
        }

        void BuildLogPath(String filePath = "")
        {
            String fileName = Path.GetFileName(filePath);
            // Guarded because Path.GetDirectoryName rejects an empty string on .NET Framework.
            // Example: "D:\Logs\run.log" gives folder "D:\Logs" and file "run.log"; "D:\Logs\"
            // gives an empty file name, so the default name is used.
            String folderPath = (filePath == "") ? "" : Path.GetDirectoryName(filePath);
            BuildLogPath(folderPath, fileName);
        }

        /// <summary>
        /// Rules: an empty or nonexistent folder falls back to the temp folder, an empty name
        /// becomes &lt;assembly&gt;.txt, and a name without an extension gets ".txt". Example:
        /// folder "X:\gone" with file "trace" gives %TEMP%\trace.txt.
        /// </summary>
        void BuildLogPath(string folderPath, string fileName)
        {
            //   If no debug data exists, then the current Environment Temp folder will be used.
            //
            if ((folderPath == "") || (!Directory.Exists(folderPath))) { folderPath = Path.GetTempPath(); }
            //   If no debug data exists, then the log file have to be named by its assembly.
            //
            if (fileName == "") { fileName = m_assemblyBaseName + ".txt"; }
            //   If the DebugFile in the registry was incorrect, than the fileName can have no extension.
            //   In this way, a extension have to be added.
            //
            if (String.IsNullOrWhiteSpace(Path.GetExtension(fileName))) { fileName += ".txt"; }
            //   Now the data should be ok and consistent. 
            m_logFileName = fileName;
            m_logFilePath = Path.Combine(folderPath, fileName);
            // The folder is re-derived from the combined path, so LogFolderPath always matches
            // LogFilePath, even when a LogFileName set through the property carries a folder part.
            m_logFolderPath = Path.GetDirectoryName(m_logFilePath);
        }

        void SaveToCurrentUser()
        {
            //   We must save to the current user only when any debug data is in the registry or a activation is planed.
            //   In this way we write not always a new registry entry.
            //
            if ((!m_isDebugLogActiveForCurrentUser) && (!RegistryPathExists(Registry.CurrentUser))) { return; }
            // Both setters go through GetRegistryKey, which creates the key on the first write.
            SetDebugFilePathInRegistry(Registry.CurrentUser);
            SetDebugFlagInRegistry(Registry.CurrentUser, m_isDebugLogActiveForCurrentUser);
        }
        
        void SaveToLocalMachine()
        {
            //   We must save to the machine only when any debug data is in the registry or a activation is planed.
            //   In this way we write not always a new registry entry.
            //   A log active for the current user alone leaves the machine key as it is: its flag was not loaded.
            //
            if ((!m_isDebugLogActiveOnLocalMachine) && (m_isDebugLogActiveForCurrentUser || !RegistryPathExists(Registry.LocalMachine))) { return; }
            // Writing to HKLM normally needs administrative rights; a failure here throws and is
            // wrapped by Save.
            SetDebugFilePathInRegistry(Registry.LocalMachine);
            SetDebugFlagInRegistry(Registry.LocalMachine, m_isDebugLogActiveOnLocalMachine);
        }

        void SetDebugFilePathInRegistry(RegistryKey rootKey)
        {
            using (RegistryKey mKey = GetRegistryKey(rootKey)) { mKey.SetValue(mc_DebugFile, m_logFilePath); }
        }

        void SetDebugFlagInRegistry(RegistryKey rootKey, bool flagValue)
        {
            using (RegistryKey mKey = GetRegistryKey(rootKey))
            {
                // The flag is written as 1 only when both the hive flag and IsDebugLogActive are true,
                // so clearing IsDebugLogActive writes 0 to every hive that gets saved.
                if ((flagValue) && (m_isDebugLogActive)) { mKey.SetValue(mc_DebugFlag, 1); }
                else { mKey.SetValue(mc_DebugFlag, 0); }            
            }
        }

        RegistryKey GetRegistryKey(RegistryKey rootKey)
        {
            // CreateSubKey opens the new key writable. The existing key is opened with write
            // access so that SetValue can succeed.
            if (!RegistryPathExists(rootKey)) { return rootKey.CreateSubKey(m_registryBasePath); }
            return rootKey.OpenSubKey(m_registryBasePath, true);
        }

        #endregion "Instance"

        #region "Public Interface"

        /// <summary>
        /// Folder and name are recombined first, so a value set directly on LogFilePath is
        /// replaced. The user hive is saved before the machine hive; if the user save throws, the
        /// machine hive is not written. Any failure is rethrown with a localized message and the
        /// original exception as the inner one.
        /// </summary>
        public void Save()
        {   //   We always set again the log path based on the current saved records.
            //   This ensures that we can not have any wrong names in the registry.
            BuildLogPath(m_logFolderPath, m_logFileName);
            try{
                SaveToCurrentUser();
                SaveToLocalMachine();
            }catch (Exception ex)
            {
                throw new Exception(UILocalization.GetString("CylaNor_SDK_ErrorMsg_ErrorSavingDebugLogSetting", ex.Message), ex);
            }
        }

        public bool IsDebugLogActive
        {
            get { return m_isDebugLogActive; }
            // The setters change only the in-memory state; the registry is touched only by Save.
            set { m_isDebugLogActive = value; }
        }

        public bool IsDebugLogActiveForCurrentUser
        {
            get { return m_isDebugLogActiveForCurrentUser; }
            set { m_isDebugLogActiveForCurrentUser = value; }
        }

        public bool IsDebugLogActiveOnLocalMachine
        {
            get { return m_isDebugLogActiveOnLocalMachine; }
            set { m_isDebugLogActiveOnLocalMachine = value; }
        }

        public string LogFileName
        {
            get { return m_logFileName; }
            set { m_logFileName = value; }
        }

        public string LogFilePath
        {
            get { return m_logFilePath; }
            // Save recomputes this from LogFolderPath and LogFileName, so a value set here is not
            // the one that gets stored.
            set { m_logFilePath = value; }
        }

        public string LogFolderPath
        {
            get { return m_logFolderPath; }
            set { m_logFolderPath = value; }
        }
        #endregion "Public Interface"
    }

}
