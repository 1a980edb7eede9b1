using CylaNor.SDK.Resources;

namespace CylaNor.SDK.IO
{
    /// <summary>This enumeration defines the Ini file item types.</summary>
    ///
    internal enum IniFileSectionItemType_e
    {   Comment,
        /// <summary>
        /// With no explicit values, Comment is 0 and Item is 1.
        /// </summary>
        Item
    }
}
