using CylaNor.SDK.Diagnostics;
using System;
using System.Data.Odbc;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace CylaNor.SDK.Data.Odbc
{
    /// <summary>It provides basic properties and methods to describe a connection to a ODBC database.</summary>
    ///
    public class OdbcConnectionSetting : IOdbcConnection
    {
        /// <summary>
        /// The standard ODBC keywords for password and user ID in a connection string.
        /// </summary>
        private const string mc_PasswordProperty = "PWD";
        private const string mc_UserProperty = "UID";

        protected OdbcConnection m_connection;
        protected OdbcConnectionStringBuilder m_connectionBuilder;
        // The string last given to m_connection; once opened, the connection reports its string
        // without the password, so that one can't be compared with the builder.
        private string m_connectionString = "";


        #region "Instance"

        ///<summary>Creates an instance of this object. It is empthy for set by properties.</summary>
        public OdbcConnectionSetting()
        {
            m_connection = new OdbcConnection();
            m_connectionBuilder = new OdbcConnectionStringBuilder();
        }

        ///<summary>Creates an instance of this object.</summary>
        ///
        /// <param name="connectionString">This is the .net conform connectionstring.</param>
        ///<remarks>
        /// If the connectionString is broken, all public methods will fail.
        ///</remarks>
        public OdbcConnectionSetting(string connectionString) : this()
        {
            // The builder parses the string here, so malformed text throws from this constructor.
            m_connectionBuilder.ConnectionString = connectionString;
        }

        ///<summary>Creates an instance of this object and initiates the .net conform connection string!</summary>

        /// <param name="dsn">The data source name, essential.</param>
        /// <param name="userName">The user name for login.</param>
        /// <param name="password">The password for login.</param>
        public OdbcConnectionSetting(string dsn="", string userName="", string password="") : this()
        {
            // User and password go through SetPropertyValue because OdbcConnectionStringBuilder
            // has typed properties only for Driver and Dsn.
            m_connectionBuilder.Dsn = dsn;
            SetPropertyValue(mc_UserProperty, userName);
            SetPropertyValue(mc_PasswordProperty, password);
        }

        /// <summary>Validate the connection.</summary>
        ///
        public void Validate()
        {
            // The builder is checked here, not the connection, because the connection is only
            // synchronised when Connection is read.
            if (string.IsNullOrWhiteSpace(m_connectionBuilder.ConnectionString))
            { throw new System.ArgumentNullException(Resources.UILocalization.GetString("CylaNor_SDK_ErrorMsg_NoConnectionSettingConfigured")); }
            // The finally block closes the connection even on success, so Validate always leaves
            // it closed.
            try
            { Connection.Open();
                // This hook runs while the connection is open; derived classes can throw to make
                // validation fail.
                ValidateDatabaseSchema();
            }
            catch (System.Exception ex)
            { throw ex; }
            finally
            { if (m_connection.State == System.Data.ConnectionState.Open) { m_connection.Close(); } }
        }

        /// <summary>For own implementation, to be overwritten by the derived classes.</summary>
        ///
        protected virtual void ValidateDatabaseSchema()
        { }

        #endregion "Instance"  

        #region "Private"
        /// <summary>Fetch a existent property value from a given name.</summary>
        ///
        private string GetPropertyValue(string name)
        {
            // Guarded because reading an absent keyword from the builder throws; here an absent
            // key reads as an empty string.
            if (!m_connectionBuilder.ContainsKey(name)) { return string.Empty; }
            return Convert.ToString(m_connectionBuilder[name]);
        }

        /// <summary>Set a new property value from a given name.</summary>
        ///
        private void SetPropertyValue(string name, string value)
        {
            // New keys are added and existing ones overwritten. Keys match without regard to case,
            // so a parsed "uid" counts as UID.
            if (!m_connectionBuilder.ContainsKey(name)) { m_connectionBuilder.Add(name,value); return;  }
            m_connectionBuilder[name] = value;
        }

        #endregion "Private"

        #region "Public Interface"

        /// <summary>Fetch the odbc connection to a database.</summary>
        ///
        public OdbcConnection Connection
        {
            // Every call returns the same OdbcConnection, synchronised with the builder string.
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
                if (m_connection.State == System.Data.ConnectionState.Closed) { m_connection.ConnectionString = m_connectionString = m_connectionBuilder.ConnectionString; }
                // In other cases we have to close, set the new string and re-open the connection.
                //
                else
                {
                    // The connection is closed before the string changes and reopened afterwards,
                    // so a connection that was open stays open under the new settings.
                    m_connection.Close();
                    m_connection.ConnectionString = m_connectionString = m_connectionBuilder.ConnectionString;
                    m_connection.Open();
                }
                return m_connection;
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
            // This value lives on the connection object, not in the builder, so it never appears
            // in ConnectionString.
            get { return m_connection.ConnectionTimeout; }
            set { m_connection.ConnectionTimeout = value; }
        }

        /// <summary>Gets or sets the driver name as Unicode string.</summary>
        /// 
        public string Driver
        {
            get { return m_connectionBuilder.Driver; }
            set { m_connectionBuilder.Driver = value; }
        }

        /// <summary>Gets or sets the data source name as Unicode string.</summary>
        /// 
        public string Dsn
        {
            get { return m_connectionBuilder.Dsn; }
            set { m_connectionBuilder.Dsn = value; }
        }

        /// <summary>Gets or sets the user password as Unicode string stored in the database.</summary>
        /// 
        public string Password
        {
            get { return GetPropertyValue(mc_PasswordProperty); }
            // The value is stored under the PWD keyword of the builder string.
            set { SetPropertyValue(mc_PasswordProperty, value); }
        }
        /// <summary>Gets or sets the user name as Unicode string stored in the database.</summary>
        /// 
        public string UserName
        {
            get { return GetPropertyValue(mc_UserProperty); }
            set { SetPropertyValue(mc_UserProperty, value); }
        }

        #endregion "Public Interface"
    }
}
