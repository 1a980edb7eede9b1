using System.Drawing;

namespace CylaNor.SDK.EPDM.Resources
{
    /// <summary>
    /// The icons of the library. Group.ico and User.ico are blank placeholders for the missing art.
    /// </summary>
    public static class Icons
    {
        public static Icon Group
        {
            get { return new Icon(typeof(Icons).Assembly.GetManifestResourceStream("CylaNor.SDK.EPDM.Resources.Group.ico")); }
        }

        public static Icon User
        {
            get { return new Icon(typeof(Icons).Assembly.GetManifestResourceStream("CylaNor.SDK.EPDM.Resources.User.ico")); }
        }
    }
}
