using EdmLib;
using CylaNor.SDK.EPDM;
using CylaNor.SDK.Resources;
using CylaNor.SDK.Windows.Forms;
using System;
using System.Data.SqlClient;

namespace CylaNor.SDK.EPDM
{
    /// <summary>
    /// Provides functions to ease the handling of SQL connections for certain vaults.
    /// </summary>
    public static class EPDMSQLConnection
    {
        /// <summary>
        /// Builds the connection string to the database for <see cref="SqlConnection"/>.
        /// </summary>
        /// <param name="vault"></param>
        /// <param name="sqlUsername"></param>
        /// <param name="sqlPassword"></param>
        /// <returns></returns>
        public static SqlConnection GetSQLConnection(IEdmVault11 vault, ref string sqlUsername, ref string sqlPassword)
        {
            return GetSQLConnection(vault.Name, ref sqlUsername, ref sqlPassword);
        }

        /// <summary>
        /// Builds the connection string to the database for <see cref="SqlConnection"/>.
        /// </summary>
        public static SqlConnection GetSQLConnection(string vaultName, ref string sqlUsername, ref string sqlPassword)
        {
            // Empty or whitespace credentials become empty strings, so the first attempt uses
            // whatever login the server accepts with no user and password.
            SqlConnectionStringBuilder sqlCon = new SqlConnectionStringBuilder();
            sqlCon.UserID = string.IsNullOrWhiteSpace(sqlUsername) ? "" : sqlUsername;
            sqlCon.Password = string.IsNullOrWhiteSpace(sqlPassword) ? "" : sqlPassword;
            sqlCon.DataSource = PdmRegistry.GetDatabaseServer(vaultName);
            sqlCon.InitialCatalog = PdmRegistry.GetDatabaseName(vaultName);

            // Both values come from the registry, LocalMachine first, then CurrentUser, then the
            // ConisioAdmin server entries; without both there is nothing to connect to.
            if (string.IsNullOrWhiteSpace(sqlCon.DataSource) || string.IsNullOrWhiteSpace(sqlCon.InitialCatalog))
            {
                throw new InvalidOperationException(UILocalization.GetString("CylaNor_SDK_ErrorMsg_FailedToGetSqlServerAndOrDatabaseNameFromRegistry"));
            }


            SqlConnection sqlConnection = new SqlConnection(sqlCon.ConnectionString);
            
            // The dialog is built once and reused, so the user sees the same box on every retry.
            using LoginBox loginBox = new LoginBox(UILocalization.GetString("CylaNor_SDK_Label_LoginDatabaseAtServer", 
                                                                      sqlCon.InitialCatalog, sqlCon.DataSource));
                        
            loginBox.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

            // The loop repeats until Open succeeds; each new attempt uses a fresh connection built
            // from the last typed credentials.
            while (!ValidateSQLConnection(sqlConnection))
            {
                if (loginBox.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    // Cancel is the only way out of the loop other than a successful open.
                    throw new InvalidOperationException(UILocalization.GetString("CylaNor_SDK_ErrorMsg_LoginCredentialsInputCancelled"));
                }

                sqlCon.UserID = loginBox.Username;
                sqlCon.Password = loginBox.Password;

                sqlConnection = new SqlConnection(sqlCon.ConnectionString);
            }

            // The credentials that finally worked are written back through the ref parameters, so
            // a caller can pass them in next time and skip the prompt.
            sqlUsername = sqlCon.UserID;
            sqlPassword = sqlCon.Password;

            return sqlConnection;
        }

        /// <summary>
        /// Validates if the connection can be opened.
        /// </summary>
        /// <param name="SQLConnection"></param>
        /// <returns></returns>
        public static bool ValidateSQLConnection(SqlConnection SQLConnection)
        {
            // An already open connection is not opened again, because Open would throw on an open
            // connection.
            if (SQLConnection.State == System.Data.ConnectionState.Open) return true; // Assume connection is still valid, but throw exception later if wrong connection credentials should have been set by user
            try
            {
                SQLConnection.Open();
                return true;
            }
            catch(SqlException)
            {
                return false;
            }
        }
    }
}
