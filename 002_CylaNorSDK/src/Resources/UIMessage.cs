/*
 * Keeps the keys for message texts under the Message segment; for example, ProgramStarted gives
 * "CylaNor_SDK_Message_ProgramStarted". Like the other classes in this namespace, the fields are
 * const and are inlined into callers at compile time.
 */
using System;

namespace CylaNor.SDK.Resources
{
    public static class UIMessage
    {
        public const String ConnectionSettingsSuccessfullyVerified = "CylaNor_SDK_Message_ConnectionSettingsSuccessfullyVerified";
        /// <summary>
        /// Errors and Warnings here are not the same strings as UILabel.Errors and
        /// UILabel.Warnings, which use the Label segment, so choose the class whose key is
        /// intended.
        /// </summary>
        public const String Errors = "CylaNor_SDK_Message_Errors";
        public const String FunctionNotAvailableInDemoMode = "CylaNor_SDK_Message_FunctionNotAvailableInDemoMode";
        public const String NoFileSelected = "CylaNor_SDK_Message_NoFileSelected";
        public const String PleaseCheckOutFileToUseThisFeature = "CylaNor_SDK_Message_PleaseCheckOutFileToUseThisFeature";
        public const String PleaseSelectRecordFirst = "CylaNor_SDK_Message_PleaseSelectRecordFirst";
        public const String PleaseSwitchToEditValuesTabToUseThisFeature = "CylaNor_SDK_Message_PleaseSwitchToEditValuesTabToUseThisFeature";
        /// <summary>
        /// The expired, demo, valid and valid-until license keys are four distinct strings.
        /// </summary>
        public const String ProductLicenseHasExpired = "CylaNor_SDK_Message_ProductLicenseHasExpired";
        public const String ProductLicenseIsDemoLicense = "CylaNor_SDK_Message_ProductLicenseIsDemoLicense";
        public const String ProductLicenseIsValid = "CylaNor_SDK_Message_ProductLicenseIsValid";
        public const String ProductLicenseIsValidUntil = "CylaNor_SDK_Message_ProductLicenseIsValidUntil";
        /// <summary>
        /// The with-errors and without-errors keys are two separate strings.
        /// </summary>
        public const String ProgramFinishedWithErrors = "CylaNor_SDK_Message_ProgramFinishedWithErrors";
        public const String ProgramFinishedWithoutErrors = "CylaNor_SDK_Message_ProgramFinishedWithoutErrors";
        public const String ProgramStarted = "CylaNor_SDK_Message_ProgramStarted";
        public const String ReferencedDescriptionNotAvailable = "CylaNor_SDK_Message_ReferencedDescriptionNotAvailable";
        public const String Warnings = "CylaNor_SDK_Message_Warnings";
    }
}
