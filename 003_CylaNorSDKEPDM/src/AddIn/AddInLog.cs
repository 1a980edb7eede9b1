using System;
using System.Reflection;
using EdmLib;
using CylaNor.SDK.Diagnostics;
using CylaNor.SDK.IO;

namespace CylaNor.SDK.EPDM.AddIn
{
    /// <summary>
    /// The add-in's log. It is active in a debug build or when the debug-log setting of the
    /// add-in's assembly (saved through the Debug log menu) is on, and then writes to that
    /// setting's log file. Calls while it is inactive or not yet initialised write nothing.
    /// </summary>
    public static class AddInLog
    {
        static readonly object m_lock = new object();
        static LogFileWriter m_logFileWriter;

        /// <summary>
        /// (Re)opens the log for the assembly; active forces it on, otherwise the saved debug-log
        /// setting decides. A log file that cannot be opened leaves the log off.
        /// </summary>
        public static void InitializeAddInLog(Assembly assembly, bool active)
        {
            lock (m_lock)
            {
                if (m_logFileWriter != null)
                {
                    m_logFileWriter.Dispose();
                    m_logFileWriter = null;
                }
                try
                {
                    DebugSettingParameter setting = new DebugSettingParameter(assembly);
                    if (active || setting.IsDebugLogActive)
                    {
                        m_logFileWriter = new LogFileWriter(setting.LogFolderPath, setting.LogFileName);
                    }
                }
                catch (Exception ex)
                {
                    ApplicationLog.WriteException(ex);
                }
            }
        }

        public static void WriteInfo(string message)
        {
            lock (m_lock) { m_logFileWriter?.WriteInfo(message); }
        }

        public static void WriteWarning(string message)
        {
            lock (m_lock) { m_logFileWriter?.WriteWarning(message); }
        }

        public static void WriteError(string message)
        {
            lock (m_lock) { m_logFileWriter?.WriteError(message); }
        }

        public static void WriteException(Exception ex)
        {
            WriteError(ex.ToString());
        }

        /// <summary>
        /// Writes the ids, numbers and texts of each command data entry.
        /// </summary>
        public static void WriteCallParameter(ref EdmCmdData[] ppoData)
        {
            if (m_logFileWriter == null || ppoData == null) return;
            for (int i = 0; i < ppoData.Length; i++)
            {
                EdmCmdData data = ppoData[i];
                WriteInfo(String.Format("ppoData[{0}]: ObjectID1={1}, ObjectID2={2}, ObjectID3={3}, LongData1={4}, LongData2={5}, StrData1={6}, StrData2={7}, StrData3={8}",
                    i, data.mlObjectID1, data.mlObjectID2, data.mlObjectID3, data.mlLongData1, data.mlLongData2, data.mbsStrData1, data.mbsStrData2, data.mbsStrData3));
            }
        }
    }
}
