using System.Collections.Generic;
using System.Windows.Forms;
using CylaNor.SDK.EPDM.Windows.DataSources;

namespace CylaNor.SDK.EPDM.Windows.Forms
{
    /// <summary>
    /// Read-only column whose cells draw user or group badges, resolved through the list given to
    /// the constructor.
    /// </summary>
    public class DataGridViewColumnUserOrGroup : DataGridViewColumn
    {
        #region Fields
        private List<UserOrGroupItem> m_userOrGroupItems;
        #endregion Fields

        #region Constructors
        public DataGridViewColumnUserOrGroup(List<UserOrGroupItem> userOrGroupItems)
            : base()
        {
            // The caller's list is kept by reference, so later changes to it show up when cells
            // repaint.
            m_userOrGroupItems = userOrGroupItems;
            this.CellTemplate = new DataGridViewCellUserOrGroup();
            this.ReadOnly = true;
        }
        #endregion Constructors

        #region Public Methods
        /// <summary>
        /// Gets the UserOrGroupItem of the specify User or Group.
        /// </summary>
        /// <param name="kind">The kind of data.</param>
        /// <param name="id">The id.</param>
        /// <returns>The UserOrGroupItem if found; otherwise, null.</returns>
        public UserOrGroupItem GetUserOrGroupItem(UserOrGroupItem.UserOrGroupKind kind, int id)
        {
            // Returns the first item matching both kind and id, or null. The cell then shows the
            // localised "everybody" label.
            return m_userOrGroupItems.Find(item => { return item.Kind == kind && item.Id == id; });
        }
        #endregion Public Methods
    }
}
