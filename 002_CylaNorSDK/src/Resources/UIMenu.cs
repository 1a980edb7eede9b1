/*
 * Holds the Menu-segment keys for menu captions. Add and Edit equal UIButton's members of those
 * names, and ConnectionSettings and License equal UILabel's, so each pair resolves to one key.
 */
using System;

namespace CylaNor.SDK.Resources
{
    public static class UIMenu
    {
        /// <summary>
        /// About, Configuration and Settings differ from the same-named UILabel members, which use
        /// the Label segment.
        /// </summary>
        public const String About = "CylaNor_SDK_Menu_About";
        public const String Add = "CylaNor_SDK_Menu_Add";
        public const String Configuration = "CylaNor_SDK_Menu_Configuration";
        public const String ConnectionSettings = "CylaNor_SDK_Menu_ConnectionSettings";
        public const String DebugLog = "CylaNor_SDK_Menu_DebugLog";
        public const String Delete = "CylaNor_SDK_Menu_Delete";
        public const String Edit = "CylaNor_SDK_Menu_Edit";
        public const String File = "CylaNor_SDK_Menu_File";
        public const String License = "CylaNor_SDK_Menu_License";
        public const String Settings = "CylaNor_SDK_Menu_Settings";
    }
}
