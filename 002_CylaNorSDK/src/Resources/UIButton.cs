/*
 * Collects the keys for button captions as compile-time string constants, so callers can write
 * UIButton.Save instead of typing the key. Each key is "CylaNor_SDK_" plus a category segment plus
 * the member name; for example, Abort gives "CylaNor_SDK_Button_Abort". Because these are const
 * fields, the C# compiler copies each value into every assembly that uses it. After a value
 * changes here, those assemblies must be rebuilt, or they keep the old string.
 */
using System;

namespace CylaNor.SDK.Resources
{
    public static class UIButton
    {
        public const String Abort = "CylaNor_SDK_Button_Abort";
        public const String Accept = "CylaNor_SDK_Button_Accept";
        /// <summary>
        /// Add and Edit carry the Menu segment rather than Button. Their values therefore equal
        /// UIMenu.Add and UIMenu.Edit, and both names yield the same key.
        /// </summary>
        public const String Add = "CylaNor_SDK_Menu_Add";
        public const String Apply = "CylaNor_SDK_Button_Apply";
        public const String Cancel = "CylaNor_SDK_Button_Cancel";
        public const String Close = "CylaNor_SDK_Button_Close";
        public const String Copy = "CylaNor_SDK_Button_Copy";
        public const String CopyToClipboard = "CylaNor_SDK_Button_CopyToClipboard";
        public const String DeleteRecord = "CylaNor_SDK_Button_DeleteRecord";
        public const String DeselectAll = "CylaNor_SDK_Button_DeselectAll";
        public const String Edit = "CylaNor_SDK_Menu_Edit";
        public const String Exit = "CylaNor_SDK_Button_Exit";
        public const String Export = "CylaNor_SDK_Button_Export";
        public const String ExportBom = "CylaNor_SDK_Button_ExportBom";
        public const String ExportSettings = "CylaNor_SDK_Button_ExportSettings";
        public const String ExportToExcel = "CylaNor_SDK_Button_ExportToExcel";
        public const String Import = "CylaNor_SDK_Button_Import";
        public const String ImportSettings = "CylaNor_SDK_Button_ImportSettings";
        public const String Ok = "CylaNor_SDK_Button_OK";
        public const String Preview = "CylaNor_SDK_Button_Preview";
        public const String Remove = "CylaNor_SDK_Button_Remove";
        public const String RemoveAll = "CylaNor_SDK_Button_RemoveAll";
        public const String Save = "CylaNor_SDK_Button_Save";
        public const String SaveAndClose = "CylaNor_SDK_Button_SaveAndClose";
        public const String SelectAll = "CylaNor_SDK_Button_SelectAll";
        public const String SelectOrderData = "CylaNor_SDK_Button_SelectOrderData";
        public const String TestConnection = "CylaNor_SDK_Button_TestConnection";
        public const String TransferItemMaster = "CylaNor_SDK_Button_TransferItemMaster";
    }
}
