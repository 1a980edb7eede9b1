/*
 * A combo box grid column listing data cards loaded from the vault's SQL database, showing
 * CardNameDisplay and storing CardID in the bound DataCardID property. One constructor lists all
 * cards; the other only cards of a given type. Both fill their table once, while the column is
 * constructed, so later changes to the cards are not picked up.
 */
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using EdmLib;

using CylaNor.SDK.EPDM.Properties;

namespace CylaNor.SDK.EPDM
{
    public class DataGridViewDataCardColumn : DataGridViewComboBoxColumn
    {
        public DataGridViewDataCardColumn(IEdmVault11 vault, SqlConnection sqlConnection)
        {
            DataTable oDataTable = new DataTable("DataCards");
            SqlDataAdapter dataAdapter = new SqlDataAdapter();

            string SqlString_SelectDataCards = Properties.Resources.Get_all_cards_with_extensions_paths_and_display_name;
            dataAdapter.SelectCommand = new SqlCommand(SqlString_SelectDataCards, sqlConnection);
            // If the connection is closed, the adapter opens it for the query and closes it again.
            dataAdapter.Fill(oDataTable);

            this.Name = "Data card";
            this.HeaderText = "Data card";
            this.DataSource = oDataTable;
            this.DisplayMember = "CardNameDisplay";
            this.ValueMember = "CardID";
            this.DataPropertyName = "DataCardID";
            this.MinimumWidth = 200;
            this.FillWeight = 200;
        }

        /// <summary>
        /// Same column as the first constructor, but built from a query restricted to one card
        /// type.
        /// </summary>
        public DataGridViewDataCardColumn(IEdmVault11 vault, SqlConnection sqlConnection, EdmCardType cardType)
        {
            DataTable oDataTable = new DataTable("DataCards");
            SqlDataAdapter dataAdapter = new SqlDataAdapter();

            string SqlString_SelectDataCards = Properties.Resources.Get_cards_by_card_type_with_extensions_paths_and_display_name;
            // The "[[CardType]]" placeholder in the query text is replaced with the card type's
            // integer value before the command is built.
            SqlString_SelectDataCards = SqlString_SelectDataCards.Replace("[[CardType]]", ((int)cardType).ToString());
            dataAdapter.SelectCommand = new SqlCommand(SqlString_SelectDataCards, sqlConnection);
            dataAdapter.Fill(oDataTable);

            this.Name = "Data card";
            this.HeaderText = "Data card";
            this.DataSource = oDataTable;
            this.DisplayMember = "CardNameDisplay";
            this.ValueMember = "CardID";
            this.DataPropertyName = "DataCardID";
            this.MinimumWidth = 200;
            this.FillWeight = 200;
        }
    }
}
