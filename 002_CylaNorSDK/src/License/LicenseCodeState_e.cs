using System.Linq;

namespace CylaNor.SDK.License
{
    /// <summary>The build in licenseCode state could be achieved from virtual table AVI_LIC function CheckCodeWord return.
    ///This should be the primary enum to interpret any state return to user:
    ///0	"Unknown Error or License is NULL, make sure the License is not NULL." V1.8
    ///1	"License Code is Valid."
    ///2	"License Code does not match this product.".
    ///3	"License Code is wrong length."
    ///4	"License Code Checksum is not valid."
    ///5	"License Code is expired.".</summary>
    /// 
    public enum LicenseCodeState_e
    {
        /// <summary>
        /// Zero is also the default of an unset value, so an uninitialised state reads as
        /// UnknownError rather than Valid.
        /// </summary>
        UnknownError=0,
        Valid=1,
        WrongLicense=2,
        WrongLength=3,
        WrongChecksum=4,
        Expired=5
    }
}
