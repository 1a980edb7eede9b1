using System.Runtime.InteropServices;
using System;
#pragma warning disable IDE1006

namespace CylaNor.SDK.EPDM
{
    /// <summary>
    /// <para>Represents all document types that can have a SOLIDWORKS data card in SOLIDWORKS PDM.
    /// This enumerator is used in the filters for configuring your SOLIDWOKRS PDM Add-In, e.g.
    /// <see cref="AddIn.EpdmTreeContextMenu.RegisterMenu(EdmLib.IEdmVault21, int)"/>.</para>
    /// </summary>
    [Flags]
    public enum IEdmFile8Type_e
    {
        /// <summary>
        /// Each single type is one bit, so types combine with bitwise OR and are tested with a
        /// mask.
        /// </summary>
        SWxPart = 1,
        SWxAssembly = 2,
        SWxDrawing = 4,
        MSWordDocument = 8,
        MSWordTemplate = 16,
        MSExcelDocument = 32,
        MSExcelTemplate = 64,
        MSPowerPointDocument = 128,
        MSPowerPointTemplate = 256,
        MSOutlookMessage = 512,
        MSPublisher = 1024,
        PDF = 2048,
        InventorPart = 4096,
        InventorAssembly = 8192,
        InventorDrawing = 16384,
        InventorPresentation = 32768,
        InventorProject = 65536,
        DWG = 131072,
        /// <summary>
        /// Other sits at bit 27, leaving the bits in between free for further single types.
        /// </summary>
        Other = 134217728,
        /// <summary>
        /// The combined values are unions of single bits: 7 is part, assembly and drawing, and 3 is
        /// part and assembly.
        /// </summary>
        SWxFile = 7,
        SWxModel = 3,
        /// <summary>
        /// 61440 is 4096 + 8192 + 16384 + 32768, the four Inventor types without the project type,
        /// and 12288 is part and assembly.
        /// </summary>
        InventorFile = 61440,
        InventorModel = 12288,
        /// <summary>
        /// Any is 131071 (bits 0 to 16) plus 134217728 (Other), so a new single type must also be
        /// added here.
        /// </summary>
        Any = 134479871
    }
}
