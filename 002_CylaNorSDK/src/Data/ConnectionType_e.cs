/*
 * Enumerates the database connection kinds a settings object can record.
 */
namespace CylaNor.SDK.Data
{
    public enum ConnectionType_e
    {   None = 0,
        SqlClientConnection = 1,
        OdbcConnection=2,
        MySqlConnection=3
    }
}
