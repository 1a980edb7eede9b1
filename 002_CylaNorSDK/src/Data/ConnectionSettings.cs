using CylaNor.SDK.Resources;
using System.Data;
using System.Text;

namespace CylaNor.SDK.Data
{
    /// <summary>A simple base class for SqlClient and Odbc connection no matter which database is planned.</summary>
    ///
    public abstract class ConnectionSettings
    {
        /// <summary>Holds the type of the connection as enum value.</summary>
        protected ConnectionType_e m_connectionType;
        /// <summary>
        ///   Gets the type of the connection.
        /// </summary>
        /// <value>The type of the connection.</value>
        protected ConnectionType_e ConnectionType
        {
            // Stays None (0) until a derived class assigns m_connectionType.
            get { return m_connectionType; }
        }
        /// <summary>Holds the connection string which is the .net conform connection string for a database.</summary>
        protected string m_connectionString = "";
        /// <summary>
        ///   Gets the connection string of the database connection.
        /// </summary>
        /// <value>The connection string.</value>
        public string ConnectionString { get { return m_connectionString; } }
        /// <summary>Holds the parameter connection timeout, supported by the most of the sql database.
        /// <para>The connection timeout is used when establishing the connection to the database in seconds.</para> </summary>
        protected int m_connectionTimeout = 30;
        /// <summary>
        ///   Gets or sets the connection timeout of the database connection in seconds.
        /// </summary>
        /// <value>The connection timeout.</value>
        public int ConnectionTimeout
        {
            // The value is in seconds and defaults to 30.
            get { return m_connectionTimeout; }
            // This changes only the field. The shown derived class reads it while building the
            // connection string in its constructor, so setting it later does not change
            // ConnectionString.
            set { m_connectionTimeout = value; }
        }
        /// <summary>Holds the parameter command timeout, supported by the most of the sql database.
        /// <para>The command timeout is used when executing any database command in seconds.</para> </summary>
        protected int m_commandTimeout = 7200;
        /// <summary>
        ///   Gets the command timeout of the database connection in seconds.
        /// </summary>
        /// <value>The command timeout.</value>
        public int CommandTimeout{ get { return m_commandTimeout; } }
        /// <summary>Holds the last error information string if any error is occoured.
        /// </summary>
        protected string m_errorMessage = UILocalization.GetString("CylaNor_SDK_ErrorMsg_ConnectionParameterNotInitialized");
        /// <summary>
        ///   Gets error information string if any error is occoured.
        /// </summary>
        public string ErrorMessage { get { return m_errorMessage; } }
        /// <summary>Holds the connection initialized state which defines that all connection data are appended and the connection is working.
         /// <para>In many cases it menas that the connection was checked.</para></summary>
        protected bool m_isConnectionInitialized;
        /// <summary>
        ///   Gets connection initialized state which means that all connection data are appended and the connection is working.
        /// </summary>
        public bool IsConnectionInitialized{ get { return m_isConnectionInitialized; } }

        /// <summary>Creates an new instance of this class. Do not use it directly, only as base name.</summary>
        protected ConnectionSettings() { }
    }
}
