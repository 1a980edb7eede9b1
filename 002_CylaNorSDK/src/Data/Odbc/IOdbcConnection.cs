using System.Data.Odbc;

namespace CylaNor.SDK.Data.Odbc
{
    /// <summary>This interface is a specification of properties and methods to
    /// describe a ODBC connection supported by CylaNor.SDK library.</summary>
    /// 
    public interface IOdbcConnection
    {
        /// <summary>
        /// OdbcConnectionSetting implements this; there, Connection returns one reused connection
        /// kept in line with ConnectionString.
        /// </summary>
        OdbcConnection Connection { get; }

        string ConnectionString { get; set; }

        int ConnectionTimeout { get; set; }

        string Driver { get; set; }

        string Dsn{ get; set; }

        string Password { get; set; }

        string UserName { get; set; }

        void Validate();
    }
}
