/*
 * Declares the contract for an SQL Server connection wrapper: its connection-string parts, the
 * SqlConnection it provides, and a Validate step that checks them.
 */
using CylaNor.SDK.Resources;
using System.Data.SqlClient;

namespace CylaNor.SDK.Data.SqlClient
{
    public interface ISqlClientConnection
    {
        SqlConnection Connection { get; }

        string ConnectionString { get; set; }

        int ConnectionTimeout { get; set; }

        string DatabaseName { get; set; }

        bool IntegratedSecurity { get; set; }

        string Password { get; set; }

        string ServerName { get; set; }

        string UserName { get; set; }

        void Validate();
    }
}
