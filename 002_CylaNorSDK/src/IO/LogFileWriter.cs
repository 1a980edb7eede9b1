using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace CylaNor.SDK.IO
{
    /// <summary>
    /// Class for writing error messages, warnings and info messages to a log file.
    /// </summary>
    public class LogFileWriter : IDisposable
    {
        #region Attributes

        /// <summary>
        /// Opened in the constructor and closed only by DisposeManagedResources; nothing sets it
        /// back to null.
        /// </summary>
        private StreamWriter      m_logStream;
        /// <summary>
        /// Counts every WriteError call, including the directory fallback error logged by the
        /// constructor.
        /// </summary>
        private int               m_cntError;
        private int               m_cntWarning;
        private string            m_lastErrorMessage;
        /// <summary>
        /// Holds the folder first, then the full file path; after a fallback it holds the
        /// temp-folder path that was actually opened.
        /// </summary>
        private string            m_logFilePath;

        #endregion Attributes


        #region Construction and Destruction

        /// <summary>
        /// Creates a new instance of the log file writer and directly opens the log file for writing.
        /// </summary>
        public LogFileWriter()
        :this("", "")
        {
        }

        /// <summary>
        /// Creates a new instance of the log file writer and directly opens the log file for writing.
        /// </summary>
        /// <param name="logFolderPath">
        /// The folder where the log file should be written. If the folder path is
        /// empty, the log file will be created in a folder called "Log" in the
        /// folder in which this program is running. 
        /// If the folder does not exist, it will be created.
        /// </param>
        /// <exception cref="System.Exception">
        /// Thrown when the current work directory cannot be created.
        /// </exception>
        public LogFileWriter(string logFolderPath)
        :this(logFolderPath, "")
        {
        }


        /// <summary>
        /// Creates a new instance of the log file writer and directly opens the log file for writing.
        /// </summary>
        /// <param name="logFolderPath">
        /// The folder where the log file should be written. If the folder path is
        /// empty, the log file will be created in a folder called "Log" in the
        /// folder in which this program is running. 
        /// If the folder does not exist, it will be created.
        /// </param>
        /// <param name="logFileName">
        /// The name of the log file.
        /// </param>
        /// <exception cref="System.Exception">
        /// Thrown when the current work directory cannot be created. 
        /// </exception>
        public LogFileWriter(string logFolderPath, string logFileName)
        {
            // Log file name and log file path:
            // Build full log directory path.
            // A host without a managed entry assembly (an add-in's host) falls back to the caller.
            string programPath = (System.Reflection.Assembly.GetEntryAssembly() ?? System.Reflection.Assembly.GetCallingAssembly()).Location;
            // Passed as StreamWriter's append flag: false overwrites an existing file, true
            // appends to it.
            bool appendToFile = false;
            string directoryCreationFailedWarning = string.Empty;
            m_logFilePath = string.Empty;
            // Neither argument may be null, because Equals is called on it directly.
            if (logFolderPath.Equals(string.Empty))
            {
                // Take program log folder
                m_logFilePath = Path.GetDirectoryName(programPath);
                // The helper leaves an empty string unchanged, so the result is never a bare
                // "\Log".
                m_logFilePath = PathUtilities.GetDirectoryPathWithBackslash(m_logFilePath) + "Log";
            }
            else
            {
                m_logFilePath = logFolderPath;
            }
            // Build full log file path (log filename is program filename without path):
            // default file name.
            if (logFileName.Equals(string.Empty))
            {
                // Default file name
                m_logFilePath = Path.Combine(m_logFilePath, DateTime.Now.ToString("yyyy-MM-ddTHH-mm-ss") + "_" + Path.GetFileNameWithoutExtension(programPath) + ".log");
            }
            else
            {
                // Custom file name
                m_logFilePath = Path.Combine(m_logFilePath, logFileName);
                // A fixed custom name appends, so repeated runs add to the same log instead of
                // replacing it.
                appendToFile = true;
            }
            try
            {
                string logDirectoryPath = Path.GetDirectoryName(m_logFilePath);
                if (!Directory.Exists(logDirectoryPath))
                {
                    Directory.CreateDirectory(logDirectoryPath);
                }
            }
            // If the directory could not be created, write the log file in the temporary directory:
            catch (Exception ex)
            {
                // The message is kept and logged after the stream exists, since nothing can be
                // written before that.
                directoryCreationFailedWarning = ex.Message;
                // Only the folder changes; the file name, including a default timestamp name,
                // stays the same.
                m_logFilePath = Path.Combine(Path.GetTempPath(), Path.GetFileName(m_logFilePath));
            }
            // An exception here, for example when the temp folder cannot be written to, leaves the
            // constructor; there is no further fallback.
            m_logStream = new StreamWriter(m_logFilePath, appendToFile, Encoding.Default);
            // Every line reaches the file at once, so the log stays complete even if the process
            // ends without Dispose.
            m_logStream.AutoFlush = true;

            WriteInfo(Resources.UILocalization.GetString("CylaNor_SDK_Message_ProgramStarted", programPath));
            if (!(directoryCreationFailedWarning.Equals(string.Empty)))
            {
                // Logged as an error, so NumberOfErrors is 1 right after construction when the
                // fallback was used.
                WriteError(directoryCreationFailedWarning);
            }
        }


        /// <summary>
        /// Destructs the log file writer instance.
        /// </summary>
        ~LogFileWriter()
        {
            // The finalizer must not touch m_logStream, because that managed object may already
            // have been finalized.
            DisposeUnmanagedResources();
        }


        #endregion Construction and Destruction


        #region Methods

        /// <summary>
        /// Writes an error message into the current log file.
        /// </summary>
        /// <param name="message">The error message to write.</param>
        public void WriteError(string message)
        {
            m_cntError++;
            m_lastErrorMessage = message;
            this.WriteLog("ERROR", message);
        }


        /// <summary>
        /// Writes a warning into the current log file.
        /// </summary>
        /// <param name="message">The warning message to write.</param>
        public void WriteWarning(string message)
        {
            m_cntWarning++;
            this.WriteLog("WARNING", message);
        }


        /// <summary>
        /// Writes an info message into the current log file.
        /// </summary>
        /// <param name="message">The info message to write.</param>
        public void WriteInfo(string message)
        {
            this.WriteLog("INFO", message);
        }


        /// <summary>
        /// Writes the number of warnings and errors during the conversion.
        /// </summary>
        public void WriteStatics()
        {
            // Only errors decide the summary text; warnings are counted but never change it.
            if (m_cntError == 0)
            {
                WriteInfo(Resources.UILocalization.GetString("CylaNor_SDK_Message_ProgramFinishedWithoutErrors"));
            }
            else
            {
                WriteInfo(Resources.UILocalization.GetString("CylaNor_SDK_Message_ProgramFinishedWithErrors"));
            }
            
            WriteInfo(Resources.UILocalization.GetString("CylaNor_SDK_Message_Errors", m_cntError));
            WriteInfo(Resources.UILocalization.GetString("CylaNor_SDK_Message_Warnings", m_cntWarning));
        }


        /// <summary>
        /// Writes the log message to the console and to a file.
        /// </summary>
        /// <param name="messageType">
        /// The type of the message.
        /// </param>
        /// <param name="messageContent">
        /// The log message.
        /// </param>
        protected virtual void WriteLog(string messageType, string messageContent)
        {
            string currentDate = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            string message = messageContent;
            // "\n\r" is replaced before the single characters, so that pair becomes one space.
            // "\r\n" still becomes two spaces.
            message = message.Replace("\n\r", " ");
            message = message.Replace("\n", " ");
            message = message.Replace("\r", " ");
            // Tabs are removed because tabs separate the fields. Each line then has exactly three
            // fields: timestamp, type and text.
            message = message.Replace("\t", " ");
            message = currentDate + "\t" + messageType + "\t" + message;

            this.WriteLine(message);
        }

        /// <summary>
        /// Writes the text to console and to log file.
        /// </summary>
        /// <param name="message">
        /// The message to write.
        /// </param>
        protected virtual void WriteLine(string message)
        {
            // The line goes to the console before the file, so a file write failure still leaves
            // the console copy.
            Console.WriteLine(message);
            m_logStream.WriteLine(message);
        }

        #endregion Methods


        #region Properties

        /// <summary>
        /// Gets the total number of errors written into 
        /// the current log file.
        /// </summary>
        public int NumberOfErrors
        {
            get 
            {
                return m_cntError;
            }
        }
        /// <summary>
        /// Gets the total number of warnings written into 
        /// the current log file.
        /// </summary>
        public int NumberOfWarnings
        {
            get 
            { 
                return m_cntWarning; 
            }
        }


        /// <summary>
        /// Gets the message of the last error written into 
        /// the current log file.
        /// </summary>
        public string LastErrorMessage
        {
            get 
            { 
                return m_lastErrorMessage; 
            }
        }


        /// <summary>
        /// Gets the path of the current log file.
        /// </summary>
        public string LogFilePath
        {
            get 
            { 
                return m_logFilePath; 
            }
        }

        #endregion Properties


        #region IDisposable Members

        /// <summary>
        /// Performs tasks associated with freeing, releasing, or resetting 
        /// unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // After Dispose, any further Write call throws ObjectDisposedException from the closed
            // StreamWriter.
            DisposeManagedResources();
            DisposeUnmanagedResources();
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Disposes all managed resources if necessary.
        /// </summary>
        protected virtual void DisposeManagedResources()
        {
            // A closed writer has no BaseStream; a second Dispose then does nothing.
            if (m_logStream != null && m_logStream.BaseStream != null)
            {
                // Flush is redundant with AutoFlush on, but Close would also write out any
                // buffered text.
                m_logStream.Flush();
                m_logStream.Close();
                m_logStream.Dispose();
            }
        }

        /// <summary>
        /// Disposes all unmanaged resources if necessary.
        /// </summary>
        protected virtual void DisposeUnmanagedResources()
        {
            // NOT APPLICABLE
        }

        #endregion IDisposable Members
    }
}
