using System.Drawing;

namespace CylaNor.SDK.Resources
{
    /// <summary>
    /// The icons of the SDK. CylaNorLogo.ico is a blank placeholder for the missing art.
    /// </summary>
    public static class Icons
    {
        public static Icon CylaNorLogo
        {
            get { return new Icon(typeof(Icons).Assembly.GetManifestResourceStream("CylaNor.SDK.Resources.CylaNorLogo.ico")); }
        }
    }
}
