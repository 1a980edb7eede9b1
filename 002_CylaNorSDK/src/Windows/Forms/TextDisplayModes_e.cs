/*
 * Flags selecting the displayed text; Both equals Percentage combined with Text.
 */
namespace CylaNor.SDK.Windows.Forms
{
    [System.Flags]
    public enum TextDisplayModes_e
    {
        None = 0x00, 
        Percentage = 0x01,
        Text = 0x02,
        Both = 0x03
    }
}
