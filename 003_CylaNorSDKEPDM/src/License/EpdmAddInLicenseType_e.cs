/*
 * Lists the licence states an add-in can report; the licence wrapper only ever returns FreeLicense
 * or NoLicense.
 */
using System.Windows;
using Microsoft.Win32;
using CylaNor.SDK.EPDM.AddIn;
#pragma warning disable IDE1006

namespace CylaNor.SDK.EPDM.License
{
    /// <summary>
    /// License types.
    /// </summary>
    public enum EpdmAddInLicenseType_e
    {
        None,
        /// <summary>
        /// NoLicense shares the value zero with None, so an unset value reads as NoLicense and
        /// DemoLicense becomes one.
        /// </summary>
        NoLicense = None,
        DemoLicense,
        ExpiredLicense, 
        FreeLicense,
        ValidLicense,
        TrailLicense,
    }
}
