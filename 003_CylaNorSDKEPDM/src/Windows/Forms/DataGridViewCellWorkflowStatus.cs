/*
 * Paints a read-only grid cell as a row of boxes, one for each status id in a comma-separated cell
 * value. Each box shows the workflow name in bold followed by the status name. Status details come
 * from the owning DataGridViewColumnWorkflowStatus, and the column is widened when the boxes need
 * more room.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CylaNor.SDK.EPDM.Windows.DataSources;
using CylaNor.SDK.Drawing;
using CylaNor.SDK.Resources;

namespace CylaNor.SDK.EPDM.Windows.Forms
{
    public class DataGridViewCellWorkflowStatus : DataGridViewTextBoxCell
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

            // The base paint got an empty formatted value, so only background and border exist
            // before this return on null.
            if (value == null) return;

            DataGridViewColumnWorkflowStatus column = (DataGridViewColumnWorkflowStatus)OwningColumn;

            // Get a brush.
            Color brushColor = Color.White;

            // Get the font.
            Font font = column.InheritedStyle.Font;

            using Font workflowFont = new Font(font, FontStyle.Bold);

            int totalWidth = 0;

            float x = cellBounds.X + mc_HorizontalOffset;

            float y = cellBounds.Y + mc_VerticalOffset;

            // Keeps a 3 px margin above and below the box, matching mc_VerticalOffset.
            float height = cellBounds.Height - 6;

            float width = 0;

            StatusData statusData;

            float workflowWidth;

            float statusWidth;

            string[] splitValues = value.ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string textValue in splitValues)
            {
                // Each token goes to the column as text. A token that parses to 0, including any
                // non-numeric token, hits the placeholder status row and comes back with StatusId
                // 0, so it is skipped. An id that isn't held exactly once yields new StatusData().
                statusData = column.GetStatusData(textValue);

                if (statusData.StatusId != 0)
                {
                    workflowWidth = graphics.MeasureString(statusData.WorkflowName + " ", workflowFont).Width;
                    statusWidth = graphics.MeasureString(statusData.StatusName + " ", font).Width;

                    // One box spans both texts. The status name is drawn at x + workflowWidth,
                    // right after the bold workflow name and its trailing space.
                    width = workflowWidth + statusWidth;

                    graphics.FillRectangle(CylaNor_SolidBrush.Red, x, y, width, height);

                    graphics.DrawRectangle(Pens.Black, x, y, width, height);

                    using (SolidBrush brush = new SolidBrush(brushColor)) graphics.DrawString(statusData.WorkflowName + " ", workflowFont, brush, x, y);

                    using (SolidBrush brush = new SolidBrush(brushColor)) graphics.DrawString(statusData.StatusName + " ", font, brush, x + workflowWidth, y);

                    width += mc_SpaceBetweenElements;

                    x += width;

                    // Same rounding as in the user cell. Example: 52.2 + 4 = 56.2, plus 0.5 is
                    // 56.7, so 57 is added to totalWidth.
                    totalWidth += Convert.ToInt32(width + 0.5);
                }
            }

            // Only grows the column; this code never shrinks it.
            if (column.Width < totalWidth)
            {
                column.Width = totalWidth;
            }
        }
    }
}
