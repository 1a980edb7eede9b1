using System.Drawing;

namespace CylaNor.SDK.Drawing
{
    /// <summary>
    /// The CylaNor brand colours.
    /// </summary>
    public static class CylaNor_Color
    {
        public static readonly Color Red = Color.FromArgb(185, 19, 55);
        public static readonly Color DarkGrey = Color.FromArgb(64, 64, 64);
    }

    /// <summary>
    /// Solid brushes in the CylaNor brand colours.
    /// </summary>
    public static class CylaNor_SolidBrush
    {
        public static readonly Brush Red = new SolidBrush(CylaNor_Color.Red);
    }
}
