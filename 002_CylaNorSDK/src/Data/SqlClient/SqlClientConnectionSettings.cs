/*
 * Describes an SQL Server connection by server, database, login and timeout, and checks it once
 * while the object is built. Each constructor overload only picks defaults and hands its arguments
 * to BuildConnectionString. That method stores them, rejects missing required values, builds the
 * connection string and test-opens a throwaway connection. Missing values and failures while
 * opening are not thrown; the caller reads the inherited IsConnectionInitialized flag and
 * ErrorMessage afterwards. SqlParameterBuilder is a separate static helper that makes SqlParameter
 * objects bound to DataTable columns by name.
 */
using CylaNor.SDK.Resources;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace CylaNor.SDK.Data.SqlClient
{
    public class SqlClientConnectionSettings : ConnectionSettings
    {  
        /// <summary>
        /// These fields hold the last inputs as given. BuildConnectionString overwrites all of them
        /// on each call, even when its checks then fail.
        /// </summary>
        protected bool m_integratedSecurity;
        protected string m_serverName = "";
        protected string m_databaseName = "";
        protected string m_userName = "";
        protected string m_password = "";

        #region "Instance"

        /// <summary>
        /// Uses integrated security with no database. The timeout passed is the base field, which
        /// is already 30 seconds because base field initializers run before this body.
        /// </summary>
        public SqlClientConnectionSettings(string serverName)
        {
            BuildConnectionString(serverName, "", true, "", "", m_connectionTimeout);
        }

        public SqlClientConnectionSettings(string serverName, string databaseName)
        {
            BuildConnectionString(serverName, databaseName, true, "", "", m_connectionTimeout);
        }

        public SqlClientConnectionSettings(string serverName, string databaseName, bool integratedSecurity)
        {
            BuildConnectionString(serverName, databaseName, integratedSecurity, "", "", m_connectionTimeout);
        }

        public SqlClientConnectionSettings(string serverName, string databaseName, bool integratedSecurity, string userName)
        {
            BuildConnectionString(serverName, databaseName, integratedSecurity, userName, "", m_connectionTimeout);
        }

        public SqlClientConnectionSettings(string serverName, string databaseName, bool integratedSecurity, string userName, string password)
        {
            BuildConnectionString(serverName, databaseName, integratedSecurity, userName, password, m_connectionTimeout);
        }

        public SqlClientConnectionSettings(string serverName, string databaseName, bool integratedSecurity, string userName, string password, int connectionTimeout)
        {
            BuildConnectionString(serverName, databaseName, integratedSecurity, userName, password, connectionTimeout);
        }

        /// <summary>
        /// Overloads without a bool always mean an SQL login: integratedSecurity is false, so
        /// userName must not be empty.
        /// </summary>
        public SqlClientConnectionSettings(string serverName, string databaseName, string userName, string password)
        {
            BuildConnectionString(serverName, databaseName, false, userName, password, m_connectionTimeout);
        }

        public SqlClientConnectionSettings(string serverName, string databaseName, string userName, string password, int connectionTimeout)
        {
            BuildConnectionString(serverName, databaseName, false, userName, password, connectionTimeout);
        }

        /// <summary>
        /// When integratedSecurity is true, any userName or password passed by these overloads is
        /// stored but never put into the connection string.
        /// </summary>
        public SqlClientConnectionSettings(string serverName, bool integratedSecurity)
        {
            BuildConnectionString(serverName, "", integratedSecurity, "", "", m_connectionTimeout);
        }

        public SqlClientConnectionSettings(string serverName, bool integratedSecurity, string userName)
        {
            BuildConnectionString(serverName, "", integratedSecurity, userName, "", m_connectionTimeout);
        }

        public SqlClientConnectionSettings(string serverName, bool integratedSecurity, string userName, string password)
        {
            BuildConnectionString(serverName, "", integratedSecurity, userName, password, m_connectionTimeout);
        }

        public SqlClientConnectionSettings(string serverName, bool integratedSecurity, string userName, string password, int connectionTimeout)
        {
            BuildConnectionString(serverName, "", integratedSecurity, userName, password, connectionTimeout);
        }

        public SqlClientConnectionSettings(string serverName, string userName, string password)
        {
            BuildConnectionString(serverName, "", false, userName, password, m_connectionTimeout);
        }

        public SqlClientConnectionSettings(string serverName, string userName, string password, int connectionTimeout)
        {
            BuildConnectionString(serverName, "", false, userName, password, connectionTimeout);
        }

        /// <summary>
        /// The order matters: the inputs are stored first, then checked, then built into a string,
        /// then opened. Each early return leaves m_isConnectionInitialized false and explains the
        /// reason in m_errorMessage.
        /// </summary>
        protected void BuildConnectionString(string serverName, string databaseName, bool integratedSecurity,
                                             string userName, string password, int connectionTimeout)
        {
            // With any new connection info we have to open again the connection.
            // 
            m_isConnectionInitialized = false;

            // Store all inputs in the local variables.
            // 
            this.m_serverName = serverName;
            this.m_databaseName = databaseName;
            this.m_integratedSecurity = integratedSecurity;
            this.m_userName = userName;
            this.m_password = password;
            this.m_connectionTimeout = connectionTimeout;
            // The type is set before the checks, so it is recorded even for settings that fail.
            this.m_connectionType = ConnectionType_e.SqlClientConnection;

            // Check all inputs, if we have all required parameter together.
            // 
            if (String.IsNullOrEmpty(m_serverName)) { m_errorMessage = UILocalization.GetString("CylaNor_SDK_ErrorMsg_MissingParameterSqlServerName"); return; }
            // A user name is only required for an SQL login. An empty password is accepted here.
            if ((!m_integratedSecurity) && (String.IsNullOrEmpty(this.m_userName))) { m_errorMessage = UILocalization.GetString("CylaNor_SDK_ErrorMsg_MissingParameterSqlUserName"); return; }

            // Prepare a SqlConnectionStringBuilder object with all parameters.
            // 
            SqlConnectionStringBuilder mConnectionPrototyp = new SqlConnectionStringBuilder();
            mConnectionPrototyp.DataSource = m_serverName;
            // An empty database name leaves InitialCatalog unset, so the login's default database
            // on the server applies.
            if (!String.IsNullOrEmpty(m_databaseName)) { mConnectionPrototyp.InitialCatalog = m_databaseName; }
            if (integratedSecurity) { mConnectionPrototyp.IntegratedSecurity = true; }
            else { mConnectionPrototyp.IntegratedSecurity = false;mConnectionPrototyp.UserID = m_userName;  mConnectionPrototyp.Password = m_password; }
            mConnectionPrototyp.ConnectTimeout = m_connectionTimeout;
            // The string is kept before the test open, so ConnectionString holds it even when the
            // open below fails.
            m_connectionString = mConnectionPrototyp.ConnectionString;

            // Try to open the connection. 
            // If there is a ConnectionString issue, we have to fail.
            // 
            SqlConnection mConnection = new SqlConnection(m_connectionString);
            // The test connection is local and closed on every path. No open connection outlives
            // this method.
            try
            {
                mConnection.Open();
                if (!String.IsNullOrEmpty(m_databaseName))
                {   // Switch to the requested database catalog if the connection is not already on it.
                    // The compare ignores case, so "Sales" against a current "SALES" needs no
                    // switch. ChangeDatabase throws for a catalog that cannot be used, and the
                    // catch stores that message.
                    if (!mConnection.Database.Equals(m_databaseName, StringComparison.InvariantCultureIgnoreCase)) { mConnection.ChangeDatabase(m_databaseName); }
                }
            }
            catch (Exception ex) { this.m_errorMessage = ex.Message; mConnection.Close(); return; }
            mConnection.Close();
            // Everything works fine. 
            m_isConnectionInitialized = true;
            // Success replaces the base default text, which says the parameters are not
            // initialized, with an empty string.
            m_errorMessage = "";
        }

        #endregion "Instance"        

        #region "Public Interface"
        
        /// <summary>This property is used to fetch the SQL server name.
        ///   local for localhost, port numbers use format "host, port", named instances use format "host\instance"</summary>
        /// 
        public string ServerName
        {   get { return m_serverName; }
        }

        /// <summary>This property is used to fetch the database catalog name.</summary>
        /// 
        public string DatabaseName
        {
            get { return m_databaseName; }
        }

        /// <summary>This property returns the login information.</summary>
        /// 
        public bool IntegratedSecurity
        {
            // Reports the flag as passed, even when the checks stopped before a connection string
            // was built.
            get { return m_integratedSecurity; }
        }

        /// <summary>This property returns the user name of the login.</summary>
        /// 
        public string UserName
        {
            get { return m_userName;  }
        }

        /// <summary>This property returns the password of the login.</summary>
        /// 
        public string Password
        {
            // Returns the stored plain password, also when integrated security left it out of the
            // connection string.
            get { return m_password; }
        }

        #endregion "Public Interface"
    }

    /// <summary>
    /// Each parameter is named "@" plus the column and bound to that DataTable column through
    /// SourceColumn. This suits data adapter commands that read the row's current value.
    /// </summary>
    public static class SqlParameterBuilder
    {
        public static System.Data.SqlClient.SqlParameter GetSqlBitParameter(string columnName)
        {
            return new System.Data.SqlClient.SqlParameter(@"@" + columnName, System.Data.SqlDbType.Bit, 1, columnName);
        }

        public static System.Data.SqlClient.SqlParameter GetSqlIntParameter(string columnName)
        {
            // Size 4 is the byte width of an SQL int.
            return new System.Data.SqlClient.SqlParameter(@"@" + columnName, System.Data.SqlDbType.Int, 4, columnName);
        }

        public static System.Data.SqlClient.SqlParameter GetSqlOriginalIntParameter(string columnName)
        {
            // Named "@Original" plus the column, for example "@OriginalId". It reads the row's
            // Original version, the value before edits, rather than the current one.
            return new System.Data.SqlClient.SqlParameter(@"@Original" + columnName, System.Data.SqlDbType.Int, 4, columnName) { SourceVersion = System.Data.DataRowVersion.Original };
        }

        public static System.Data.SqlClient.SqlParameter GetSqlNTextParameter(string columnName)
        {
            // Size -1 makes the parameter nvarchar(max), so text of any length is not cut.
            return new System.Data.SqlClient.SqlParameter(@"@" + columnName, System.Data.SqlDbType.NVarChar, -1, columnName);
        }

        /// <summary>
        /// For example, columnSize 50 gives an nvarchar(50) parameter named "@" plus the column.
        /// </summary>
        public static System.Data.SqlClient.SqlParameter GetSqlNVarCharParameter(string columnName, int columnSize)
        {
            // The size of an nvarchar parameter counts characters, as the column's length does.
            return new System.Data.SqlClient.SqlParameter(@"@" + columnName, System.Data.SqlDbType.NVarChar, columnSize, columnName);
        }
    }
}
