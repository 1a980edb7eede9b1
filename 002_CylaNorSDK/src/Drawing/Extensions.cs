using System.Drawing;

namespace CylaNor.SDK.Drawing.Extensions
{
    /// <summary>
    /// Extends the functionality of a font.
    /// </summary>
    public static class Font_Ext
    {
        /// <summary>
        /// Measures the size of a text drawn in this font.
        /// </summary>
        public static SizeF MeasureString(this Font font, string text)
        {
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                return graphics.MeasureString(text ?? "", font);
            }
        }
    }
}
