/*
 * Paints a read-only grid cell as a row of boxes, one for each user or group entry encoded in the
 * cell value. The cell takes its font and name lookup from its owning
 * DataGridViewColumnUserOrGroup. It widens that column whenever the boxes need more room than the
 * column has.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CylaNor.SDK.EPDM.Windows.DataSources;
using CylaNor.SDK.Drawing;
using CylaNor.SDK.Resources;

namespace CylaNor.SDK.EPDM.Windows.Forms
{
    public class DataGridViewCellUserOrGroup : DataGridViewTextBoxCell
    {
        #region Fields
        private const int mc_VerticalOffset = 3;
        private const int mc_HorizontalOffset = 1;
        private const int mc_SpaceBetweenElements = 4;
        #endregion Constants

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // Paint the base class.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, "", errorText, cellStyle, advancedBorderStyle, paintParts);

            // The base paint got an empty formatted value, so it drew background and border but no
            // text. A null value leaves just that.
            if (value == null) return;

            DataGridViewColumnUserOrGroup column = (DataGridViewColumnUserOrGroup)OwningColumn;

            // Get a brush.
            Color brushColor = Color.White;

            // Get the font.
            Font font = column.InheritedStyle.Font;

            int totalWidth = 0;

            float x = cellBounds.X + mc_HorizontalOffset;

            float y = cellBounds.Y + mc_VerticalOffset;

            // Leaves 3 px above the box (mc_VerticalOffset) and 3 px below it. Example: a 22 px
            // row gives 16 px boxes starting at y + 3.
            int height = cellBounds.Height - 6;

            UserOrGroupItem userOrGroupItem;

            string displayName;

            UserOrGroupItem.UserOrGroupKind userOrGroupKind;

            int userOrGroupId;

            // The value is a comma-separated list of Kind:Id pairs, where Kind is the name of a
            // UserOrGroupKind member. Enum.Parse and int.Parse throw on a malformed pair, and a
            // pair without ':' fails at splitKindId[1].
            string[] splitValues = value.ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string textValue in splitValues)
            {
                string[] splitKindId = textValue.Split(new char[] { ':' });

                userOrGroupKind = (UserOrGroupItem.UserOrGroupKind)Enum.Parse(typeof(UserOrGroupItem.UserOrGroupKind), splitKindId[0]);
                
                userOrGroupId = int.Parse(splitKindId[1]);

                userOrGroupItem = column.GetUserOrGroupItem(userOrGroupKind, userOrGroupId);

                // An id the column doesn't know, or an item with a null name, is shown with the
                // localized text of CylaNor_SDK_Label_Everybody.
                displayName = userOrGroupItem == null || userOrGroupItem.Name == null ? UILocalization.GetString("CylaNor_SDK_Label_Everybody") : userOrGroupItem.Name;

                // The trailing space pads the box on the right; the same string is measured and
                // drawn so box and text agree.
                float width = graphics.MeasureString(displayName + " ", font).Width;

                graphics.FillRectangle(CylaNor_SolidBrush.Red, x, y, width, height);

                graphics.DrawRectangle(Pens.Black, x, y, width, height);

                using (SolidBrush brush = new SolidBrush(brushColor)) graphics.DrawString(displayName + " ", font, brush, x, y);

                width += mc_SpaceBetweenElements;

                x += width;

                // Each box adds its width plus the 4 px gap, rounded. Example: 40.3 + 4 = 44.3,
                // plus 0.5 is 44.8, which converts to 45.
                totalWidth += Convert.ToInt32(width + 0.5);
            }

            // Only grows the column so every box fits; this code never shrinks it.
            if (column.Width < totalWidth)
            {
                column.Width = totalWidth;
            }
        }
    }
}
