/*
 * Gathers the keys for grid column headers. Only some values use the ColumnTitle segment; many
 * reuse a Label or Button key, so one key serves both a header and a label or button. Keys match
 * by string value, not by member name. UIColumnTitle.Enabled and UILabel.Enabled are the same key,
 * "CylaNor_SDK_Label_Enabled". UIColumnTitle.FileName ("CylaNor_SDK_ColumnTitle_FileName") and
 * UILabel.FileName ("CylaNor_SDK_Label_FileName") are different keys. As const fields, the values
 * are inlined into calling assemblies, which must be rebuilt after any change.
 */
using System;

namespace CylaNor.SDK.Resources
{
    public static class UIColumnTitle
    {
        public const String Activated = "CylaNor_SDK_ColumnTitle_Activated";
        public const String ColumnIndex = "CylaNor_SDK_ColumnTitle_ColumnIndex";
        /// <summary>
        /// This member shares its value with UILabel.ConfigurationName. Changing the string in only
        /// one class would split what is now a single key.
        /// </summary>
        public const String ConfigurationName = "CylaNor_SDK_Label_ConfigurationName";
        public const String ConnectionProvider = "CylaNor_SDK_ColumnTitle_ConnectionProvider";
        /// <summary>
        /// ConstantValue, and the Label-segment members further down (Enabled through MenuName,
        /// ShowInPreview, StructureLevel, TransferEmptyValues, TransferMasterBom, TransferOrderBom,
        /// Version and ViewForValueValidation), hold exactly the value of the same-named UILabel
        /// member.
        /// </summary>
        public const String ConstantValue = "CylaNor_SDK_Label_ConstantValue";
        public const String CurrentStatus = "CylaNor_SDK_ColumnTitle_CurrentStatus";
        public const String DataCard = "CylaNor_SDK_ColumnTitle_DataCard";
        /// <summary>
        /// DestinationStatus, DestinationWorkflow, DisplayName, SourceStatus, SourceWorkflow,
        /// Transition and VariableName are also declared in UILabel with these same ColumnTitle
        /// values.
        /// </summary>
        public const String DestinationStatus = "CylaNor_SDK_ColumnTitle_DestinationStatus";
        public const String DestinationWorkflow = "CylaNor_SDK_ColumnTitle_DestinationWorkflow";
        public const String DisplayName = "CylaNor_SDK_ColumnTitle_DisplayName";
        public const String Enabled = "CylaNor_SDK_Label_Enabled";
        public const String ErrorMessages = "CylaNor_SDK_Label_ErrorMessages";
        public const String FieldDefinition = "CylaNor_SDK_Label_FieldDefinition";
        public const String FieldName = "CylaNor_SDK_Label_FieldName";
        /// <summary>
        /// FileName keeps the ColumnTitle segment. Unlike FilePath and FileSize next to it, it does
        /// not equal the UILabel member of the same name.
        /// </summary>
        public const String FileName = "CylaNor_SDK_ColumnTitle_FileName";
        public const String FilePath = "CylaNor_SDK_Label_FilePath";
        public const String FileSize = "CylaNor_SDK_Label_FileSize";
        public const String FolderPath = "CylaNor_SDK_ColumnTitle_FolderPath";
        public const String GroupName = "CylaNor_SDK_Label_GroupName";
        public const String IsItemMasterField = "CylaNor_SDK_Label_IsItemMasterField";
        public const String IsMasterBomFieldHeader = "CylaNor_SDK_Label_IsMasterBomFieldHeader";
        public const String IsMasterBomFieldPosition = "CylaNor_SDK_Label_IsMasterBomFieldPosition";
        public const String IsOrderBomFieldHeader = "CylaNor_SDK_Label_IsOrderBomFieldHeader";
        public const String IsOrderBomFieldPosition = "CylaNor_SDK_Label_IsOrderBomFieldPosition";
        public const String MandatoryField = "CylaNor_SDK_Label_MandatoryField";
        public const String MenuCommandDisplayText = "CylaNor_SDK_Label_MenuCommandDisplayText";
        public const String MenuCommnad = "CylaNor_SDK_Label_MenuCommnad";
        public const String MenuName = "CylaNor_SDK_Label_MenuName";
        public const String Recursiv = "CylaNor_SDK_ColumnTitle_Recursiv";
        public const String Selected = "CylaNor_SDK_ColumnTitle_Selected";
        public const String ShowInPreview = "CylaNor_SDK_Label_ShowInPreview";
        public const String SourceStatus = "CylaNor_SDK_ColumnTitle_SourceStatus";
        public const String SourceWorkflow = "CylaNor_SDK_ColumnTitle_SourceWorkflow";
        public const String Status = "CylaNor_SDK_ColumnTitle_Status";
        public const String StructureLevel = "CylaNor_SDK_Label_StructureLevel";
        public const String TransferEmptyValues = "CylaNor_SDK_Label_TransferEmptyValues";
        /// <summary>
        /// TransferItemMaster takes the Button segment, so it equals UIButton.TransferItemMaster
        /// and UILabel.TransferItemMaster. All three names produce one key.
        /// </summary>
        public const String TransferItemMaster = "CylaNor_SDK_Button_TransferItemMaster";
        public const String TransferMasterBom = "CylaNor_SDK_Label_TransferMasterBom";
        public const String TransferOrderBom = "CylaNor_SDK_Label_TransferOrderBom";
        public const String Transition = "CylaNor_SDK_ColumnTitle_Transition";
        /// <summary>
        /// Variable and VariableName are two separate keys. Only VariableName has a counterpart in
        /// UILabel.
        /// </summary>
        public const String Variable = "CylaNor_SDK_ColumnTitle_Variable";
        public const String VariableName = "CylaNor_SDK_ColumnTitle_VariableName";
        public const String Version = "CylaNor_SDK_Label_Version";
        public const String ViewForValueValidation = "CylaNor_SDK_Label_ViewForValueValidation";
        public const String Visible = "CylaNor_SDK_ColumnTitle_Visible";
        public const String Workflow = "CylaNor_SDK_ColumnTitle_Workflow";
        public const String UserOrGroup = "CylaNor_SDK_ColumnTitle_UserOrGroup";
    }
}
