/*
 * Check-box grid column preset to bind to a data property named Activated, with a localized header
 * and a width of at least 60 pixels that the user can't resize.
 */
using System.Windows.Forms;

namespace CylaNor.SDK.Windows.Forms
{
    public class DataGridViewActivatedColumn : DataGridViewCheckBoxColumn
    {

        public DataGridViewActivatedColumn()
            : base()
        {
            this.Name = "Activated";
            this.HeaderText = Resources.UILocalization.GetString("CylaNor_SDK_ColumnTitle_Activated");
            this.DataPropertyName = "Activated";
            this.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.MinimumWidth = 60;
            this.Resizable = DataGridViewTriState.False;
        }
    }
}
