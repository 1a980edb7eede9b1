/*
 * Lists the keys for error messages under the ErrorMsg segment; for example, FileDoesNotExist maps
 * to "CylaNor_SDK_ErrorMsg_FileDoesNotExist". Members are declared roughly in alphabetical order.
 * The key text after the prefix follows the member name and keeps spellings such as Contstructor,
 * so searching for a member name also finds its key. Because the fields are const, they can serve
 * as case labels in a switch and are compiled into each caller. Rebuild the callers after changing
 * a value.
 */
using System;

namespace CylaNor.SDK.Resources
{
    public static class UIErrorMessage
    {
        /// <summary>
        /// CellIsNotOfTypeDataGridViewComboBoxCell, CellTemplatePropertyIsUndefined and, further
        /// down, WrongTypeForCellTemplateMustBeOfTypeDataGridViewMaskedTextCell are three separate
        /// keys that refer to DataGridView cells or cell templates.
        /// </summary>
        public const String CellIsNotOfTypeDataGridViewComboBoxCell = "CylaNor_SDK_ErrorMsg_CellIsNotOfTypeDataGridViewComboBoxCell";
        public const String CellTemplatePropertyIsUndefined = "CylaNor_SDK_ErrorMsg_CellTemplatePropertyIsUndefined";
        public const String ColumnDoesNotExistInTable = "CylaNor_SDK_ErrorMsg_ColumnDoesNotExistInTable";
        /// <summary>
        /// ConnectionParameterNotInitialized, ContstructorParameterNotInitialized and
        /// MethodParameterNotInitialized share an ending but are three different strings.
        /// </summary>
        public const String ConnectionParameterNotInitialized = "CylaNor_SDK_ErrorMsg_ConnectionParameterNotInitialized";
        public const String ContstructorParameterNotInitialized = "CylaNor_SDK_ErrorMsg_ContstructorParameterNotInitialized";
        public const String DoNotHaveRightToCheckOutFileInFolder = "CylaNor_SDK_ErrorMsg_DoNotHaveRightToCheckOutFileInFolder";
        public const String EdmCmdTypeIsNotOfType = "CylaNor_SDK_ErrorMsg_EdmCmdTypeIsNotOfType";
        /// <summary>
        /// The ForExtension and ForFolder keys differ only in their last word, as do ById and
        /// ByPath below. Using one in place of the other still compiles and only shows up in the
        /// resulting text.
        /// </summary>
        public const String ErrorDeterminingIEdmCard6ObjectForExtension = "CylaNor_SDK_ErrorMsg_ErrorDeterminingIEdmCard6ObjectForExtension";
        public const String ErrorDeterminingIEdmCard6ObjectForFolder = "CylaNor_SDK_ErrorMsg_ErrorDeterminingIEdmCard6ObjectForFolder";
        public const String ErrorDeterminingObjectById = "CylaNor_SDK_ErrorMsg_ErrorDeterminingObjectById";
        public const String ErrorDeterminingObjectByPath = "CylaNor_SDK_ErrorMsg_ErrorDeterminingObjectByPath";
        /// <summary>
        /// ErrorSavingDebugLogSetting, ErrorSavingFile and ErrorSavingSettings are three separate
        /// keys. ErrorSavingSettings is also a different string from
        /// RunConfigurationApplicationAsAdministratorToSaveSettings.
        /// </summary>
        public const String ErrorSavingDebugLogSetting = "CylaNor_SDK_ErrorMsg_ErrorSavingDebugLogSetting";
        public const String ErrorSavingFile = "CylaNor_SDK_ErrorMsg_ErrorSavingFile";
        public const String ErrorSavingSettings = "CylaNor_SDK_ErrorMsg_ErrorSavingSettings";
        public const String ErrorUpdatingDatabaseTable = "CylaNor_SDK_ErrorMsg_ErrorUpdatingDatabaseTable";
        /// <summary>
        /// ErrorValidatingXmlFile and ErrorValidatingXmlFileUsingXsdFile begin identically, but
        /// they are two distinct keys, and neither stands in for the other.
        /// </summary>
        public const String ErrorValidatingXmlFile = "CylaNor_SDK_ErrorMsg_ErrorValidatingXmlFile";
        public const String ErrorValidatingXmlFileUsingXsdFile = "CylaNor_SDK_ErrorMsg_ErrorValidatingXmlFileUsingXsdFile";
        public const String ExtensionObjectOfExtensionIsNull = "CylaNor_SDK_ErrorMsg_ExtensionObjectOfExtensionIsNull";
        public const String FailedToGetSqlServerAndOrDatabaseNameFromRegistry = "CylaNor_SDK_ErrorMsg_FailedToGetSqlServerAndOrDatabaseNameFromRegistry";
        public const String FailToAddFileToVault = "CylaNor_SDK_ErrorMsg_FailToAddFileToVault";
        /// <summary>
        /// The Attribute and XmlText conversion keys, together with
        /// ValueCannotBeConvertedIntoValueOfType and the three ValueCouldNotBeConvertedTo keys
        /// below, make six separate conversion keys.
        /// </summary>
        public const String FailToConvertAttributeValueToType = "CylaNor_SDK_ErrorMsg_FailToConvertAttributeValueToType";
        public const String FailToConvertXmlTextValueToType = "CylaNor_SDK_ErrorMsg_FailToConvertXmlTextValueToType";
        public const String FailToCreateFolder = "CylaNor_SDK_ErrorMsg_FailToCreateFolder";
        public const String FieldInputTooLong = "CylaNor_SDK_ErrorMsg_FieldInputTooLong";
        public const String FileDoesNotExist = "CylaNor_SDK_ErrorMsg_FileDoesNotExist";
        public const String FileExtensionIsNotSupported = "CylaNor_SDK_ErrorMsg_FileExtensionIsNotSupported";
        /// <summary>
        /// The four FileIsAlreadyCheckedOut keys (plain, ByUser, InFolder, OnClient) are distinct
        /// strings. So are FileIsNotCheckedOut and DoNotHaveRightToCheckOutFileInFolder, which lets
        /// each check-out case carry its own wording.
        /// </summary>
        public const String FileIsAlreadyCheckedOut = "CylaNor_SDK_ErrorMsg_FileIsAlreadyCheckedOut";
        public const String FileIsAlreadyCheckedOutByUser = "CylaNor_SDK_ErrorMsg_FileIsAlreadyCheckedOutByUser";
        public const String FileIsAlreadyCheckedOutInFolder = "CylaNor_SDK_ErrorMsg_FileIsAlreadyCheckedOutInFolder";
        public const String FileIsAlreadyCheckedOutOnClient = "CylaNor_SDK_ErrorMsg_FileIsAlreadyCheckedOutOnClient";
        public const String FileIsNotCheckedOut = "CylaNor_SDK_ErrorMsg_FileIsNotCheckedOut";
        /// <summary>
        /// The duplicate key, duplicate section and failed key-add cases for INI files each have
        /// their own key.
        /// </summary>
        public const String IniFileDuplicateKeyValue = "CylaNor_SDK_ErrorMsg_IniFileDuplicateKeyValue";
        public const String IniFileDuplicateSectionValue = "CylaNor_SDK_ErrorMsg_IniFileDuplicateSectionValue";
        public const String IniFileKeyAddFailed = "CylaNor_SDK_ErrorMsg_IniFileKeyAddFailed";
        public const String InputRequired = "CylaNor_SDK_ErrorMsg_InputRequired";
        /// <summary>
        /// InTableExistsMoreThanOneRecordForFilter and NoRecordExistsForFilterInTable further down
        /// are separate keys with their words in a different order. A name search for
        /// "RecordExistsForFilter" matches only the first of them.
        /// </summary>
        public const String InTableExistsMoreThanOneRecordForFilter = "CylaNor_SDK_ErrorMsg_InTableExistsMoreThanOneRecordForFilter";
        /// <summary>
        /// Column index, column name and row index each have their own DataGridView key.
        /// </summary>
        public const String InvalidColumnIndexOfDataGridView = "CylaNor_SDK_ErrorMsg_InvalidColumnIndexOfDataGridView";
        public const String InvalidColumnNameOfDataGridView = "CylaNor_SDK_ErrorMsg_InvalidColumnNameOfDataGridView";
        public const String InvalidRowIndexOfDataGridView = "CylaNor_SDK_ErrorMsg_InvalidRowIndexOfDataGridView";
        public const String InvalidSettingFileFormat = "CylaNor_SDK_ErrorMsg_InvalidSettingFileFormat";
        public const String LicensedAddInRequiresDictionaryNameParameter = "CylaNor_SDK_ErrorMsg_LicensedAddInRequiresDictionaryNameParameter";
        public const String LogFileMustBeSpecifiedIfDebugLogIsActivated = "CylaNor_SDK_ErrorMsg_LogFileMustBeSpecifiedIfDebugLogIsActivated";
        public const String LoginCredentialsInputCancelled = "CylaNor_SDK_ErrorMsg_LoginCredentialsInputCancelled";
        public const String MandatoryFieldNotFilled = "CylaNor_SDK_ErrorMsg_MandatoryFieldNotFilled";
        public const String MethodParameterNotInitialized = "CylaNor_SDK_ErrorMsg_MethodParameterNotInitialized";
        /// <summary>
        /// The four MissingParameter keys and MissingPdmConnectionData are distinct.
        /// MissingParameterSqlServerName and MissingParameterSqlUserName differ only in their
        /// middle word.
        /// </summary>
        public const String MissingParameterConnection = "CylaNor_SDK_ErrorMsg_MissingParameterConnection";
        public const String MissingParameterSelectCommandText = "CylaNor_SDK_ErrorMsg_MissingParameterSelectCommandText";
        public const String MissingParameterSqlServerName = "CylaNor_SDK_ErrorMsg_MissingParameterSqlServerName";
        public const String MissingParameterSqlUserName = "CylaNor_SDK_ErrorMsg_MissingParameterSqlUserName";
        public const String MissingPdmConnectionData = "CylaNor_SDK_ErrorMsg_MissingPdmConnectionData";
        public const String MissingPermission = "CylaNor_SDK_ErrorMsg_MissingPermission";
        public const String MonitorPathMustBeSpecified = "CylaNor_SDK_ErrorMsg_MonitorPathMustBeSpecified";
        /// <summary>
        /// MustBePositiveInteger and NotAPositiveIntegerInColumn are separate keys, and only the
        /// second name mentions a column.
        /// </summary>
        public const String MustBePositiveInteger = "CylaNor_SDK_ErrorMsg_MustBePositiveInteger";
        public const String NoConnectionSettingConfigured = "CylaNor_SDK_ErrorMsg_NoConnectionSettingConfigured";
        public const String NoLocalViewOnTheClient = "CylaNor_SDK_ErrorMsg_NoLocalViewOnTheClient";
        public const String NoRecordExistsForFilterInTable = "CylaNor_SDK_ErrorMsg_NoRecordExistsForFilterInTable";
        public const String NoSelectStatementConfigured = "CylaNor_SDK_ErrorMsg_NoSelectStatementConfigured";
        /// <summary>
        /// NotAPdmDatabase and WrongPdmDatabase further down are two different keys.
        /// </summary>
        public const String NotAPdmDatabase = "CylaNor_SDK_ErrorMsg_NotAPdmDatabase";
        public const String NotAPositiveIntegerInColumn = "CylaNor_SDK_ErrorMsg_NotAPositiveIntegerInColumn";
        public const String NotSupportedRevisionComponentType = "CylaNor_SDK_ErrorMsg_NotSupportedRevisionComponentType";
        public const String NoUserLoggedInToVault = "CylaNor_SDK_ErrorMsg_NoUserLoggedInToVault";
        /// <summary>
        /// The bounds 0 and 100 are fixed inside the key string itself, so a message for another
        /// range would need a new member.
        /// </summary>
        public const String PercentageMustBeValueBetween0And100 = "CylaNor_SDK_ErrorMsg_PercentageMustBeValueBetween0And100";
        /// <summary>
        /// These two keys differ only by the letter "s" in Column versus Columns. A slip in the
        /// member name picks the other key without a compile error.
        /// </summary>
        public const String RequiredColumnDoesNotExistInTable = "CylaNor_SDK_ErrorMsg_RequiredColumnDoesNotExistInTable";
        public const String RequiredColumnsDoesNotExistInTable = "CylaNor_SDK_ErrorMsg_RequiredColumnsDoesNotExistInTable";        
        public const String RunConfigurationApplicationAsAdministratorToSaveSettings = "CylaNor_SDK_ErrorMsg_RunConfigurationApplicationAsAdministratorToSaveSettings";
        public const String SpecifiedTypeIsNotOfTypeOrDerivedFromIt = "CylaNor_SDK_ErrorMsg_SpecifiedTypeIsNotOfTypeOrDerivedFromIt ";
        public const String StatusTransitionAlreadySelected = "CylaNor_SDK_ErrorMsg_StatusTransitionAlreadySelected";
        public const String StatusTransitionMustBeSelected = "CylaNor_SDK_ErrorMsg_StatusTransitionMustBeSelected";
        public const String TableHasNoColumns = "CylaNor_SDK_ErrorMsg_TableHasNoColumns";
        public const String UnknownErrorOccurredInMethod = "CylaNor_SDK_ErrorMsg_UnknownErrorOccurredInMethod";
        public const String UnknownRevisionComponent = "CylaNor_SDK_ErrorMsg_UnknownRevisionComponent";
        public const String ValueCannotBeConvertedIntoValueOfType = "CylaNor_SDK_ErrorMsg_ValueCannotBeConvertedIntoValueOfType";
        public const String ValueCouldNotBeConvertedToBoolean = "CylaNor_SDK_ErrorMsg_ValueCouldNotBeConvertedToBoolean";
        public const String ValueCouldNotBeConvertedToDouble = "CylaNor_SDK_ErrorMsg_ValueCouldNotBeConvertedToDouble";
        public const String ValueCouldNotBeConvertedToInteger = "CylaNor_SDK_ErrorMsg_ValueCouldNotBeConvertedToInteger";
        /// <summary>
        /// VariableDoesNotExistInVault and VariablesDoNotExistInVault differ in number and verb
        /// form, and each is its own key.
        /// </summary>
        public const String VariableDoesNotExistInVault = "CylaNor_SDK_ErrorMsg_VariableDoesNotExistInVault";
        public const String VariablesDoNotExistInVault = "CylaNor_SDK_ErrorMsg_VariablesDoNotExistInVault";
        /// <summary>
        /// The vault GUID, vault name and vault user name cases use three separate keys.
        /// </summary>
        public const String VaultGuidCouldNotBeDetermined = "CylaNor_SDK_ErrorMsg_VaultGuidCouldNotBeDetermined";
        public const String VaultNameMustBeSpecified = "CylaNor_SDK_ErrorMsg_VaultNameMustBeSpecified";
        public const String VaultUserNameMustBeSpecified = "CylaNor_SDK_ErrorMsg_VaultUserNameMustBeSpecified";
        public const String WrongPdmDatabase = "CylaNor_SDK_ErrorMsg_WrongPdmDatabase";
        public const String WrongTypeForCellTemplateMustBeOfTypeDataGridViewMaskedTextCell = "CylaNor_SDK_ErrorMsg_WrongTypeForCellTemplateMustBeOfTypeDataGridViewMaskedTextCell";
        /// <summary>
        /// XmlNodeDoesNotContainAttribute, XmlPathDoesNotExist and XmlPathDoesNotExistInFile are
        /// three keys. The last two share a prefix, so pick the longer name deliberately.
        /// </summary>
        public const String XmlNodeDoesNotContainAttribute = "CylaNor_SDK_ErrorMsg_XmlNodeDoesNotContainAttribute";
        public const String XmlPathDoesNotExist = "CylaNor_SDK_ErrorMsg_XmlPathDoesNotExist";
        public const String XmlPathDoesNotExistInFile = "CylaNor_SDK_ErrorMsg_XmlPathDoesNotExistInFile";
    }
}
