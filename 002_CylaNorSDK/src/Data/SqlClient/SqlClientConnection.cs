using CylaNor.SDK.Diagnostics;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace CylaNor.SDK.Data.SqlClient
{
    /// <summary>
    /// Wraps one SqlConnection and one builder. The properties edit only the builder, and the
    /// connection takes up the changes the next time Connection is read.
    /// </summary>
    public class SqlClientConnection : ISqlClientConnection
    {
        protected SqlConnection m_connection;
        protected SqlConnectionStringBuilder m_connectionBuilder;
        // The string last given to m_connection; once opened, the connection reports its string
        // without the password, so that one can't be compared with the builder.
        private string m_connectionString = "";

        #region "Instance"

        public SqlClientConnection()
        {
            m_connection = new SqlConnection();
            m_connectionBuilder = new SqlConnectionStringBuilder();
        }

        public SqlClientConnection(string connectionString) : this()
        {
            // The builder parses the string here, so an unknown keyword or malformed text throws
            // ArgumentException from this constructor.
            m_connectionBuilder.ConnectionString = connectionString;
        }

        /// <summary>
        /// A call with a single string binds to the connection-string constructor, not to this one,
        /// because C# prefers the overload that needs no default values.
        /// </summary>
        public SqlClientConnection(string serverName="", string databaseName="", string userName="", string password="") : this()
        {
            m_connectionBuilder.DataSource = serverName;
            m_connectionBuilder.InitialCatalog = databaseName;
            m_connectionBuilder.UserID = userName;
            // IntegratedSecurity is left at the builder default of false, so a SQL login with
            // these credentials is used.
            m_connectionBuilder.Password = password;
        }

        public SqlClientConnection(string serverName = "", string databaseName = "", bool integratedSecurity=true) : this()
        {
            m_connectionBuilder.DataSource = serverName;
            m_connectionBuilder.InitialCatalog = databaseName;
            // When this is true, SQL Server authenticates with the current Windows account, and
            // User ID and Password are ignored.
            m_connectionBuilder.IntegratedSecurity= integratedSecurity;
        }

        public void Validate()
        {
            // The builder is checked here, not the connection, because the connection is only
            // synchronised when Connection is read.
            if (string.IsNullOrWhiteSpace(m_connectionBuilder.ConnectionString))
            {   throw new System.ArgumentNullException(Resources.UILocalization.GetString("CylaNor_SDK_ErrorMsg_NoConnectionSettingConfigured")); }
            // The finally block closes the connection even on success, so Validate always leaves
            // it closed.
            try
            {
                // Reading Connection first copies the builder string into the connection; Open
                // then fails if the server or the login is wrong.
                Connection.Open();
                // This hook runs while the connection is open; derived classes can query the
                // schema and throw to make validation fail.
                ValidateDatabaseSchema();
            }catch(System.Exception ex)
            {   throw ex; 
            }finally
            {   if (m_connection.State == System.Data.ConnectionState.Open) { m_connection.Close(); } }
        }

        /// <summary>
        /// Empty by default, so the base Validate only proves that the connection opens.
        /// </summary>
        protected virtual void ValidateDatabaseSchema()
        {}
        #endregion "Instance"        

        #region "Public Interface"

        public SqlConnection Connection
        {
            // Every call returns the same SqlConnection instance, and this object keeps ownership
            // of it.
            get
            {
                // If the current connection string is synchron, we have to do nothing.
                //
                if (m_connectionString.Equals(m_connectionBuilder.ConnectionString)) { return m_connection; }
                // Otherwise the connection object have to be refreshed.
                //
                // If the connection was not opend before or was closed by the caller.
                // We simply can set the new connection string.
                //
                if (m_connection.State== System.Data.ConnectionState.Closed) { m_connection.ConnectionString = m_connectionString = m_connectionBuilder.ConnectionString; }
                // In other cases we have to close, set the new string and re-open the connection.
                //
                else 
                {   m_connection.Close();
                    // SqlConnection does not allow ConnectionString to change while it is open, so
                    // the connection is closed first. Reopening afterwards keeps a connection that
                    // was open still open under the new settings.
                    m_connection.ConnectionString = m_connectionString = m_connectionBuilder.ConnectionString;
                    m_connection.Open();
                } return m_connection;
            }
        }

        /// <summary>Gets or sets the connection string to be used by this connection.</summary>
        /// 
        public string ConnectionString
        {
            get { return m_connectionBuilder.ConnectionString; }
            set { m_connectionBuilder.ConnectionString = value; }
        }

        /// <summary>Gets or sets the amount of time to wait for a connection.</summary>
        /// 
        public int ConnectionTimeout
        {
            get { return m_connectionBuilder.ConnectTimeout; }
            // The value is in seconds and takes effect only at the next read of Connection.
            set { m_connectionBuilder.ConnectTimeout = value; }
        }

        /// <summary>Gets or sets the name of the database catalog.</summary>
        /// 
        public string DatabaseName
        {
            get { return m_connectionBuilder.InitialCatalog; }
            set { m_connectionBuilder.InitialCatalog = value; }
        }
        
        /// <summary>
        /// When true, indicates that User ID and Password are to be ignored, and that the
        /// current Windows account credentials are used for authentication. Recognized values
        /// are true, false, yes, no, and sspi (strongly recommended), which is equivalent to
        /// true.
        /// </summary>
        public bool IntegratedSecurity
        {
            get { return m_connectionBuilder.IntegratedSecurity; }
            set { m_connectionBuilder.IntegratedSecurity = value; }
        }

        /// <summary>
        /// Indicates the password to be used when connecting to the data source. The password
        /// must be 3 to 128 characters long. Consider using the PersistSecurityInfo keyword
        /// to prevent security information from being returned as part of the connection
        /// if the connection is open or has ever been in an open state. Resetting the connection
        /// string resets any security information that had previously been stored in the connection
        /// string.
        /// </summary>
        public string Password
        {
            get { return m_connectionBuilder.Password; }
            set { m_connectionBuilder.Password = value; }
        }

        /// <summary>Indicates the SQL server used when connecting to the data source.
        ///   local for localhost, port numbers use format "host, port", named instances use format "host\instance"</summary>
        /// 
        public string ServerName
        {
            get { return m_connectionBuilder.DataSource; }
            set { m_connectionBuilder.DataSource = value; }
        }

        /// <summary>Indicates the user ID to be used when connecting to the data source.</summary>
        /// 
        public string UserName
        {
            get { return m_connectionBuilder.UserID; }
            set { m_connectionBuilder.UserID = value; }
        }

        #endregion "Public Interface"
    }
}
