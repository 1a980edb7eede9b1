/*
 * Holds the keys for labels and captions, most of them under the Label segment; for example, About
 * gives "CylaNor_SDK_Label_About". Several members reuse a key from another category.
 * ConnectionSettings and License carry the Menu segment, and TransferItemMaster carries the Button
 * segment. DestinationStatus, DestinationWorkflow, DisplayName, SourceStatus, SourceWorkflow,
 * Transition and VariableName carry the ColumnTitle segment. Members with equal values name the
 * same key whatever class they sit in, while same-named members in different classes can hold
 * different keys. The const values are inlined into callers at compile time.
 */
using System;

namespace CylaNor.SDK.Resources
{
    public static class UILabel
    {
        /// <summary>
        /// About here ("CylaNor_SDK_Label_About") is not the same string as UIMenu.About
        /// ("CylaNor_SDK_Menu_About").
        /// </summary>
        public const String About = "CylaNor_SDK_Label_About";
        public const String ActionProcessedForSelectedFiles = "CylaNor_SDK_Label_ActionProcessedForSelectedFiles";
        public const String Assembly = "CylaNor_SDK_Label_Assembly";
        public const String AssemblyDataCard = "CylaNor_SDK_Label_AssemblyDataCard";
        public const String Bom = "CylaNor_SDK_Label_Bom";
        public const String BomColumnName = "CylaNor_SDK_Label_BomColumnName";
        public const String BrowseForFile = "CylaNor_SDK_Label_BrowseForFile";
        public const String CalculatedValue = "CylaNor_SDK_Label_CalculatedValue";
        public const String ChangeNumber = "CylaNor_SDK_Label_ChangeNumber";
        /// <summary>
        /// CheckInComment and CheckInCommentToUse are two separate keys.
        /// </summary>
        public const String CheckInComment = "CylaNor_SDK_Label_CheckInComment";
        public const String CheckInCommentToUse = "CylaNor_SDK_Label_CheckInCommentToUse";
        public const String CommandTimeout = "CylaNor_SDK_Label_CommandTimeout";
        public const String CommonSettings = "CylaNor_SDK_Label_CommonSettings";
        public const String Company = "CylaNor_SDK_Label_Company";
        /// <summary>
        /// Configuration here differs from UIMenu.Configuration by its segment.
        /// ConfigurationDialogTitle and DebugLogSettingDialogTitle follow one naming scheme but are
        /// unrelated strings.
        /// </summary>
        public const String Configuration = "CylaNor_SDK_Label_Configuration";
        public const String ConfigurationDialogTitle = "CylaNor_SDK_Label_ConfigurationDialogTitle";
        /// <summary>
        /// ConfigurationName equals UIColumnTitle.ConfigurationName. ConfigurationNames differs
        /// from it only by a trailing "s", so a slip still compiles and picks the other key.
        /// </summary>
        public const String ConfigurationName = "CylaNor_SDK_Label_ConfigurationName";
        public const String ConfigurationNames = "CylaNor_SDK_Label_ConfigurationNames";
        /// <summary>
        /// ConnectionSettings uses the Menu segment, so it is the same key as
        /// UIMenu.ConnectionSettings.
        /// </summary>
        public const String ConnectionSettings = "CylaNor_SDK_Menu_ConnectionSettings";
        public const String ConstantValue = "CylaNor_SDK_Label_ConstantValue";
        public const String DatabaseName = "CylaNor_SDK_Label_DatabaseName";
        public const String DataSourceName = "CylaNor_SDK_Label_DataSourceName";
        public const String DateModified = "CylaNor_SDK_Label_DateModified";
        /// <summary>
        /// DebugLogSetting is a Label key and a different string from UIMenu.DebugLog.
        /// </summary>
        public const String DebugLogSetting = "CylaNor_SDK_Label_DebugLogSetting";
        public const String DebugLogSettingDialogTitle = "CylaNor_SDK_Label_DebugLogSettingDialogTitle";
        public const String DemoHint = "CylaNor_SDK_Label_DemoHint";
        public const String Description = "CylaNor_SDK_Label_Description";
        /// <summary>
        /// DestinationStatus, DestinationWorkflow and DisplayName keep the ColumnTitle segment and
        /// equal the UIColumnTitle members of the same names.
        /// </summary>
        public const String DestinationStatus = "CylaNor_SDK_ColumnTitle_DestinationStatus";
        public const String DestinationWorkflow = "CylaNor_SDK_ColumnTitle_DestinationWorkflow";
        public const String DirectoryToBeMonitored = "CylaNor_SDK_Label_DirectoryToBeMonitored";
        public const String DisplayName = "CylaNor_SDK_ColumnTitle_DisplayName";
        /// <summary>
        /// ECad here and MCad further down are separate keys whose names differ only in their first
        /// letter.
        /// </summary>
        public const String ECad = "CylaNor_SDK_Label_ECad";
        public const String EmailNotifications = "CylaNor_SDK_Label_EmailNotifications";
        public const String Enabled = "CylaNor_SDK_Label_Enabled";
        /// <summary>
        /// Error, Errors, ErrorMessages and ErrorNotifications are four different keys. Errors here
        /// also differs from UIMessage.Errors.
        /// </summary>
        public const String Error = "CylaNor_SDK_Label_Error";
        public const String ErrorMessages = "CylaNor_SDK_Label_ErrorMessages";
        public const String ErrorNotifications = "CylaNor_SDK_Label_ErrorNotifications";
        public const String Errors = "CylaNor_SDK_Label_Errors";
        public const String Everybody = "CylaNor_SDK_Label_Everybody"; 
        /// <summary>
        /// FieldDefinition, FieldName, FilePath and FileSize hold the same values as their
        /// UIColumnTitle counterparts. FileName does not: it is "CylaNor_SDK_Label_FileName" here
        /// against "CylaNor_SDK_ColumnTitle_FileName" there.
        /// </summary>
        public const String FieldDefinition = "CylaNor_SDK_Label_FieldDefinition";
        public const String FieldName = "CylaNor_SDK_Label_FieldName";
        /// <summary>
        /// FileCardType, FolderCardType, SearchCardType and TemplateCardType are spread through the
        /// list by alphabetical order, but they are four keys with a common ending.
        /// </summary>
        public const String FileCardType = "CylaNor_SDK_Label_FileCardType";
        /// <summary>
        /// FileFilter, FileFilterAllFiles and LogFileFilter are three separate keys.
        /// </summary>
        public const String FileFilter = "CylaNor_SDK_Label_FileFilter";
        public const String FileFilterAllFiles = "CylaNor_SDK_Label_FileFilterAllFiles";
        public const String FileName = "CylaNor_SDK_Label_FileName";
        public const String FilePath = "CylaNor_SDK_Label_FilePath";
        public const String FileSize = "CylaNor_SDK_Label_FileSize";
        public const String FileType = "CylaNor_SDK_Label_FileType";
        /// <summary>
        /// The two FileXofY keys differ only in their last verb, Checked against Processed.
        /// </summary>
        public const String FileXofYIsBeingChecked = "CylaNor_SDK_Label_FileXofYIsBeingChecked";
        public const String FileXofYIsBeingProcessed = "CylaNor_SDK_Label_FileXofYIsBeingProcessed";
        public const String Filter = "CylaNor_SDK_Label_Filter";
        /// <summary>
        /// FinishedRunningMandatoryChecks and RunningMandatoryChecks further down are separate
        /// keys.
        /// </summary>
        public const String FinishedRunningMandatoryChecks = "CylaNor_SDK_Label_FinishedRunningMandatoryChecks";
        public const String FolderCardType = "CylaNor_SDK_Label_FolderCardType";
        public const String GroupName = "CylaNor_SDK_Label_GroupName";
        public const String InputBox = "CylaNor_SDK_Label_InputBox";
        public const String IsItemMasterField = "CylaNor_SDK_Label_IsItemMasterField";
        public const String IsMasterBomFieldHeader = "CylaNor_SDK_Label_IsMasterBomFieldHeader";
        public const String IsMasterBomFieldPosition = "CylaNor_SDK_Label_IsMasterBomFieldPosition";
        public const String IsOrderBomFieldHeader = "CylaNor_SDK_Label_IsOrderBomFieldHeader";
        public const String IsOrderBomFieldPosition = "CylaNor_SDK_Label_IsOrderBomFieldPosition";
        public const String Language = "CylaNor_SDK_Label_Language"; 
        /// <summary>
        /// License uses the Menu segment and equals UIMenu.License, while LicenseCode and
        /// LicenseDialog keep the Label segment.
        /// </summary>
        public const String License = "CylaNor_SDK_Menu_License";
        public const String LicenseCode = "CylaNor_SDK_Label_LicenseCode";
        public const String LicenseDialog = "CylaNor_SDK_Label_LicenseDialog";
        public const String LockedBy = "CylaNor_SDK_Label_LockedBy";
        public const String LogFileFilter = "CylaNor_SDK_Label_LogFileFilter";
        public const String LogFilePath = "CylaNor_SDK_Label_LogFilePath";
        public const String LoginDatabaseAtServer = "CylaNor_SDK_Label_LoginDatabaseAtServer";
        public const String MandatoryField = "CylaNor_SDK_Label_MandatoryField";
        public const String ManualInput = "CylaNor_SDK_Label_ManualInput";
        public const String MCad = "CylaNor_SDK_Label_MCad";
        public const String MenuCommandDisplayText = "CylaNor_SDK_Label_MenuCommandDisplayText";
        /// <summary>
        /// MenuCommnad keeps this spelling in both name and value, and UIColumnTitle.MenuCommnad
        /// holds the same string. Changing the value in one class alone separates keys that now
        /// match.
        /// </summary>
        public const String MenuCommnad = "CylaNor_SDK_Label_MenuCommnad";
        public const String MenuName = "CylaNor_SDK_Label_MenuName";
        public const String Message = "CylaNor_SDK_Label_Message";
        public const String ModelData = "CylaNor_SDK_Label_ModelData";
        public const String MonitorPath = "CylaNor_SDK_Label_MonitorPath";
        public const String NumberOfRecords = "CylaNor_SDK_Label_NumberOfRecords";
        /// <summary>
        /// OrderData, PleaseSelectOrderData and UIButton.SelectOrderData are three distinct keys.
        /// </summary>
        public const String OrderData = "CylaNor_SDK_Label_OrderData";
        public const String OrderNumber = "CylaNor_SDK_Label_OrderNumber";
        public const String OrderPosition = "CylaNor_SDK_Label_OrderPosition";
        public const String OutputFileName = "CylaNor_SDK_Label_OutputFileName";
        public const String OutputFolderPath = "CylaNor_SDK_Label_OutputFolderPath";
        public const String Password = "CylaNor_SDK_Label_Password";
        public const String PdmDatabaseConnection = "CylaNor_SDK_Label_PdmDatabaseConnection";
        public const String PleaseEnterLicenseCode = "CylaNor_SDK_Label_PleaseEnterLicenseCode";
        public const String PleaseMakeAnEntry = "CylaNor_SDK_Label_PleaseMakeAnEntry";
        public const String PleaseSelectOrderData = "CylaNor_SDK_Label_PleaseSelectOrderData";
        public const String PleaseSelectTheMonitorFolder = "CylaNor_SDK_Label_PleaseSelectTheMonitorFolder";
        public const String PleaseWait = "CylaNor_SDK_Label_PleaseWait";
        public const String Port = "CylaNor_SDK_Label_Port";
        public const String ProcessingStatus = "CylaNor_SDK_Label_ProcessingStatus";
        public const String Product = "CylaNor_SDK_Label_Product";
        public const String QueryResults = "CylaNor_SDK_Label_QueryResults";
        public const String Report = "CylaNor_SDK_Label_Report";
        public const String Result = "CylaNor_SDK_Label_Result";
        public const String Row = "CylaNor_SDK_Label_Row";
        public const String RunningMandatoryChecks = "CylaNor_SDK_Label_RunningMandatoryChecks";
        public const String Search = "CylaNor_SDK_Label_Search";
        public const String SearchCardType = "CylaNor_SDK_Label_SearchCardType";
        public const String SelectionDialog = "CylaNor_SDK_Label_SelectionDialog";
        /// <summary>
        /// Settings here differs from UIMenu.Settings by its segment.
        /// </summary>
        public const String Settings = "CylaNor_SDK_Label_Settings";
        public const String ShowInPreview = "CylaNor_SDK_Label_ShowInPreview";
        public const String SmtpServer = "CylaNor_SDK_Label_SmtpServer";
        public const String SourceFileOptions = "CylaNor_SDK_Label_SourceFileOptions";
        /// <summary>
        /// SourceStatus and SourceWorkflow share their ColumnTitle values with the UIColumnTitle
        /// members of the same names.
        /// </summary>
        public const String SourceStatus = "CylaNor_SDK_ColumnTitle_SourceStatus";
        public const String SourceWorkflow = "CylaNor_SDK_ColumnTitle_SourceWorkflow";
        public const String SqlServerName = "CylaNor_SDK_Label_SqlServerName";
        public const String StructureLevel = "CylaNor_SDK_Label_StructureLevel";
        public const String TemplateCardType = "CylaNor_SDK_Label_TemplateCardType";
        public const String Transaction = "CylaNor_SDK_Label_Transaction";
        public const String TransferEmptyValues = "CylaNor_SDK_Label_TransferEmptyValues";
        /// <summary>
        /// TransferItemMaster has the Button segment, so it equals UIButton.TransferItemMaster and
        /// UIColumnTitle.TransferItemMaster. The neighbouring TransferMasterBom and
        /// TransferOrderBom use the Label segment.
        /// </summary>
        public const String TransferItemMaster = "CylaNor_SDK_Button_TransferItemMaster";
        public const String TransferMasterBom = "CylaNor_SDK_Label_TransferMasterBom";
        public const String TransferOrderBom = "CylaNor_SDK_Label_TransferOrderBom";
        /// <summary>
        /// Transition carries the ColumnTitle segment, whereas TransitionActions next to it is a
        /// Label key.
        /// </summary>
        public const String Transition = "CylaNor_SDK_ColumnTitle_Transition";
        public const String TransitionActions = "CylaNor_SDK_Label_TransitionActions";
        public const String TriggerName = "CylaNor_SDK_Label_TriggerName";
        public const String UserName = "CylaNor_SDK_Label_UserName";        
        /// <summary>
        /// VariableName equals UIColumnTitle.VariableName. This class has no member for
        /// UIColumnTitle.Variable.
        /// </summary>
        public const String VariableName = "CylaNor_SDK_ColumnTitle_VariableName";
        public const String VaultId = "CylaNor_SDK_Label_VaultId";
        public const String VaultName = "CylaNor_SDK_Label_VaultName";
        public const String VaultSettings = "CylaNor_SDK_Label_VaultSettings";
        public const String Version = "CylaNor_SDK_Label_Version";
        public const String ViewForValueValidation = "CylaNor_SDK_Label_ViewForValueValidation";
        /// <summary>
        /// Warnings here is the Label key and not the same string as UIMessage.Warnings.
        /// </summary>
        public const String Warnings = "CylaNor_SDK_Label_Warnings";
    }
}
