using System.Linq;

namespace CylaNor.SDK.License
{
    /// <summary>The build in licenseCode secureType could be achieved from virtual table AVI_LIC function GetCodeWordDetails by reading the SecureType property.
    ///This should be the primary enum to interpret any secureType number and detect how a license is activated.</summary>
    /// 
    public enum LicenseSecureType_e
    {
        /// <summary>
        /// The numbers must stay fixed because they are matched against the numeric SecureType; an
        /// unset value reads as None.
        /// </summary>
        None=0,
        TimeLimitedLicense=1,
        SolidWorks16CharLicense=2,
        SolidWorks24CharLicense=3,
        HostIdLicense=4,
        CpuIdLicense=5,
        OpenLicense=6,
        VaultIdLicense=7
    }
}
