/*
 * Holds the keys for check box captions, each formed as "CylaNor_SDK_CheckBox_" plus the member
 * name, for example "CylaNor_SDK_CheckBox_ActivateDebugLog".
 */
using System;

namespace CylaNor.SDK.Resources
{
    public static class UICheckBox
    {
        public const String ActivateDebugLog = "CylaNor_SDK_CheckBox_ActivateDebugLog";
        public const String DeleteSourceFileAfterSuccesfulImport = "CylaNor_SDK_CheckBox_DeleteSourceFileAfterSuccesfulImport";
        public const String LoginWithWindowsAuthentication = "CylaNor_SDK_CheckBox_LoginWithWindowsAuthentication";
        /// <summary>
        /// This singular key and the plural SendEmailNotificationsToUsers below are separate
        /// strings despite their similar names.
        /// </summary>
        public const String SendErrorNotificationToUser = "CylaNor_SDK_CheckBox_SendErrorNotificationToUser";
        public const String SendEmailNotificationsToUsers = "CylaNor_SDK_CheckBox_SendEmailNotificationsToUsers";
    }
}
