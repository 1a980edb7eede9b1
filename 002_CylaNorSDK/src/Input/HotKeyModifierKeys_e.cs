using System;

namespace CylaNor.SDK.Input
{
    /// <summary>Defines the accepted modifier keys for global shortcut registration.</summary>
    /// 
    [Flags]
    public enum HotKeyModifierKeys_e : uint
    {   /// <summary>Default, no modifer key</summary>
        /// 
        None = 0,
        /// <summary>Alt modifier key</summary>
        /// 
        Alt = 1,
        /// <summary>Ctrl modifier key</summary>
        /// 
        Control = 2,
        /// <summary>Shift modifier key, this can also be achieved using upper case of keys</summary>
        /// 
        Shift = 4,
        /// <summary>Windows Logo key</summary>
        /// 
        Win = 8
    }
}
