/*
 * Exercises the SDK's data helpers: SQL Server connection settings and connection, the
 * SqlParameter builder, ODBC connection settings against a live PostgreSQL DSN, and two DataTable
 * extension methods. No SQL Server is reachable here, so the SqlClient tests check only what is
 * built or reported before and during a failed open. The ODBC tests rely on the static
 * constructor, which writes an odbc.ini and points ODBCINI at it before any of that class's tests
 * runs. The DataTable tests need no connection at all.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.IO;
using CylaNor.SDK.Data.Extensions;
using CylaNor.SDK.Data.Odbc;
using CylaNor.SDK.Data.SqlClient;
using CylaNor.SDK.Resources;
using Xunit;

namespace CylaNor.SDK.Tests
{
    public class SqlClientTests
    {
        // Nothing listens on port 1, so every open fails at once: SQL Server can't be had here.
        private const string ClosedServer = "127.0.0.1,1";

        [Fact]
        public void Settings_BuildTheConnectionStringAndReportAFailedOpen()
        {
            // Constructing the settings already tries to connect. With the closed server that
            // attempt fails, which is why IsConnectionInitialized is false and ErrorMessage is
            // filled in on the lines below.
            var settings = new SqlClientConnectionSettings(ClosedServer, "Sales", "sa", "secret", 1);
            // Contains rather than Equal: only this leading part of the string is pinned, so
            // further keywords may follow it.
            Assert.Contains("Data Source=127.0.0.1,1;Initial Catalog=Sales;Integrated Security=False;User ID=sa;Password=secret", settings.ConnectionString);
            Assert.False(settings.IsConnectionInitialized);
            // Any non-empty text passes; the wording comes from the failed open and is not fixed
            // here.
            Assert.NotEqual("", settings.ErrorMessage);
        }

        [Fact]
        public void Settings_RejectMissingServerOrUserBeforeConnecting()
        {
            // An empty server name is caught first and reported through the localised resource
            // text, not as an exception.
            Assert.Equal(UILocalization.GetString(UIErrorMessage.MissingParameterSqlServerName), new SqlClientConnectionSettings("", "Sales").ErrorMessage);
            var noUser = new SqlClientConnectionSettings(ClosedServer, "Sales", "", "secret");
            // With a SQL login, an empty user name stops the build, and the connection string is
            // left empty rather than half built.
            Assert.Equal(UILocalization.GetString(UIErrorMessage.MissingParameterSqlUserName), noUser.ErrorMessage);
            Assert.Equal("", noUser.ConnectionString);
            // The integratedSecurity argument of the short overloads is honoured.
            foreach (var sqlLogin in new[] { new SqlClientConnectionSettings(ClosedServer, "Sales", false), new SqlClientConnectionSettings(ClosedServer, false) })
            {
                // Both short overloads get false and supply no user name, so each must keep the
                // flag and then fail on the missing user.
                Assert.False(sqlLogin.IntegratedSecurity);
                Assert.Equal(UILocalization.GetString(UIErrorMessage.MissingParameterSqlUserName), sqlLogin.ErrorMessage);
            }
        }

        [Fact]
        public void Settings_TheServerAndUserOverloadHonoursIntegratedSecurity()
        {
            // Without a server the build stops before it connects, the arguments kept.
            Assert.True(new SqlClientConnectionSettings("", true, "sa").IntegratedSecurity);
        }

        [Fact]
        public void Connection_ValidateFailsWithoutSettingsAndOnAClosedServer()
        {
            // Validate with no settings throws ArgumentNullException instead of trying to connect.
            Assert.Throws<ArgumentNullException>(() => new SqlClientConnection().Validate());
            var connection = new SqlClientConnection(ClosedServer, "Sales", "sa", "secret") { ConnectionTimeout = 1 };
            // ThrowsAny accepts SqlException or any type derived from it.
            Assert.ThrowsAny<SqlException>(() => connection.Validate());
            // After the failed open, the underlying connection is left closed.
            Assert.Equal(ConnectionState.Closed, connection.Connection.State);
            // Round trip: the string built by one connection is parsed back by the string
            // constructor, which recovers the catalog as DatabaseName.
            Assert.Equal("Sales", new SqlClientConnection(connection.ConnectionString).DatabaseName);
        }

        [Fact]
        public void ParameterBuilder_NamesSizesAndVersions()
        {
            // The builder prefixes the name with @ for the parameter, keeps the bare name as
            // SourceColumn and stores the given length as Size.
            SqlParameter text = SqlParameterBuilder.GetSqlNVarCharParameter("Name", 50);
            Assert.Equal("@Name", text.ParameterName);
            Assert.Equal(50, text.Size);
            Assert.Equal("Name", text.SourceColumn);
            // The Original variants put "Original" after the @ and bind to the row's Original
            // version, so the value is the one the row held before it was edited.
            SqlParameter original = SqlParameterBuilder.GetSqlOriginalIntParameter("Id");
            Assert.Equal("@OriginalId", original.ParameterName);
            Assert.Equal(DataRowVersion.Original, original.SourceVersion);
            Assert.Equal(SqlDbType.Bit, SqlParameterBuilder.GetSqlBitParameter("Flag").SqlDbType);
        }
    }

    /// <summary>
    /// Runs against the PostgreSQL that .ci/postgres.sh starts on 127.0.0.1:5432, through
    /// unixODBC's PostgreSQL driver and a DSN in an odbc.ini named by ODBCINI.
    /// </summary>
    public class OdbcTests
    {
        /// <summary>
        /// Runs once, before the first test of the class. It writes two DSNs to a temp file and
        /// sets ODBCINI, so the driver manager reads that file. The nodb DSN names a database that
        /// does not exist.
        /// </summary>
        static OdbcTests()
        {
            string ini = Path.Combine(Path.GetTempPath(), "selbetia-odbc.ini");
            File.WriteAllText(ini, "[selbetia]\nDriver=PostgreSQL Unicode\nServername=127.0.0.1\nPort=5432\nDatabase=selbetia\n\n" +
                                   "[nodb]\nDriver=PostgreSQL Unicode\nServername=127.0.0.1\nPort=5432\nDatabase=no_such_db\n");
            Environment.SetEnvironmentVariable("ODBCINI", ini);
        }

        [Fact]
        public void Setting_ConnectsThroughTheDsnAndRunsAQuery()
        {
            // The arguments are DSN, user and password: current_user below confirms the second
            // one, and the nodb case confirms the first and third.
            var setting = new OdbcConnectionSetting("selbetia", "selbetia", "selbetia");
            // Validate reaches the server yet leaves the connection closed, so the test opens it
            // itself.
            setting.Validate();
            Assert.Equal(ConnectionState.Closed, setting.Connection.State);
            setting.Connection.Open();
            try
            {
                // ExecuteScalar returns the role the session logged in as, which shows that the
                // credentials in the settings were applied.
                Assert.Equal("selbetia", new OdbcCommand("SELECT current_user", setting.Connection).ExecuteScalar());
            }
            finally { setting.Connection.Close(); }
        }

        [Fact]
        public void Setting_ReadingTheOpenConnectionAgainKeepsItsSession()
        {
            var setting = new OdbcConnectionSetting("selbetia", "selbetia", "selbetia");
            setting.Connection.Open();
            try
            {
                // Temp tables live only in the session that made them. Reading setting.Connection
                // a second time must give back the same open connection, or the count below fails
                // on a missing table.
                new OdbcCommand("CREATE TEMP TABLE kept (i int)", setting.Connection).ExecuteNonQuery();
                Assert.Equal(0, Convert.ToInt32(new OdbcCommand("SELECT count(*) FROM kept", setting.Connection).ExecuteScalar()));
            }
            finally { setting.Connection.Close(); }
        }

        [Fact]
        public void Setting_KeepsLoginInTheStringAndValidateFails()
        {
            // Validate with no settings throws ArgumentNullException before any connect.
            Assert.Throws<ArgumentNullException>(() => new OdbcConnectionSetting().Validate());
            var setting = new OdbcConnectionSetting("nodb", "selbetia", "x");
            // Changing Password after construction must rewrite the connection string. The check
            // below ignores case because ODBC keywords are case-insensitive.
            setting.Password = "selbetia";
            Assert.Equal("selbetia", setting.Password);
            Assert.Contains("PWD=selbetia", setting.ConnectionString, StringComparison.OrdinalIgnoreCase);
            // Login and DSN are valid, but the database is missing, so the open throws an
            // OdbcException and the connection stays closed.
            Assert.ThrowsAny<OdbcException>(() => setting.Validate());
            Assert.Equal(ConnectionState.Closed, setting.Connection.State);
        }
    }

    public class DataTableTests
    {
        [Fact]
        public void MakeColumnCaptionsUnique_NumbersDuplicatesIgnoringCase()
        {
            var table = new DataTable();
            foreach (string name in new[] { "c1", "c2", "c3" }) { table.Columns.Add(name); }
            // A, a, A all clash because the comparison ignores case. The first keeps its caption,
            // and each later duplicate gets _ plus a running count while keeping its own casing,
            // giving a_1 and A_2.
            table.Columns[0].Caption = "A"; table.Columns[1].Caption = "a"; table.Columns[2].Caption = "A";
            table.MakeColumnCaptionsUnique();
            Assert.Equal(new[] { "A", "a_1", "A_2" }, new[] { table.Columns[0].Caption, table.Columns[1].Caption, table.Columns[2].Caption });
        }

        [Fact]
        public void ValidateRequiredColumns_NamesTheMissingColumns()
        {
            var table = new DataTable("Parts");
            table.Columns.Add("Id");
            // All required columns are present, so nothing is thrown.
            table.ValidateRequiredColumns(new List<string> { "Id" });
            var one = Assert.Throws<MissingFieldException>(() => table.ValidateRequiredColumns(new List<string> { "Id", "Name" }));
            // One missing column gives the singular wording with the column in brackets and the
            // table name in quotes.
            Assert.Equal("The required column [Name] does not exist in the table 'Parts'.", one.Message);
            var two = Assert.Throws<MissingFieldException>(() => table.ValidateRequiredColumns(new List<string> { "Name", "Qty" }));
            // Several missing names are joined by a comma and a space, in the order they were
            // given.
            Assert.Contains("[Name], [Qty]", two.Message);
            // On a null table the extension throws ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => ((DataTable)null).MakeColumnCaptionsUnique());
        }
    }
}
