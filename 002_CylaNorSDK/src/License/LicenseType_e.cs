using System;

namespace CylaNor.SDK.License
{
    /// <summary>CylaNor.Net defines an Add-In protection based on License Code Editor, this file belongs to in and decodes a license file.
    /// This file includes a license type information which first enum value to be followed.</summary>
    /// 
    /// <remarks>CylaNor_SDK defines standard license types, if it is needed, this should be part of the SDK library.
    /// <para>A License file can be generated using License Code Editors functions on any supported Add-In.</para>
    ///<para>All CylaNor.NET node based classes could add this enum in a fixed point to initially set it with the 1. Byte a the AVI license.
    ///The CylaNor.Net libary should also support this license specification as well.</para></remarks>
    public enum LicenseType_e
    {   
        /// <summary>
        /// The summary says this is set from the first byte of the license, so the numbers 0 to 3
        /// must stay fixed; an unset value reads as None.
        /// </summary>
        None = 0,
        SingleClientLicense = 1,
        CompanyLicense = 2,
        FloatingLicense = 3
    }
}
