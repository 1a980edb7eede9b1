using System;
using System.Diagnostics;
using System.Reflection;

namespace CylaNor.SDK.Reflection
{
    /// <summary>
    /// Reads information from an assembly's attributes.
    /// </summary>
    public static class AssemblyHelper
    {
        /// <summary>
        /// True when the assembly was built for debugging (JIT tracking on).
        /// </summary>
        public static bool IsAssemblyInDebugMode(Assembly assembly)
        {
            DebuggableAttribute attribute = (DebuggableAttribute)Attribute.GetCustomAttribute(assembly, typeof(DebuggableAttribute));
            return attribute != null && attribute.IsJITTrackingEnabled;
        }

        /// <summary>
        /// The assembly's title, or its name when it has none.
        /// </summary>
        public static string GetAssemblyTitle(Assembly assembly)
        {
            AssemblyTitleAttribute attribute = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyTitleAttribute));
            return (attribute != null && attribute.Title != "") ? attribute.Title : assembly.GetName().Name;
        }

        /// <summary>
        /// The assembly's description, or an empty string.
        /// </summary>
        public static string GetAssemblyDescription(Assembly assembly)
        {
            AssemblyDescriptionAttribute attribute = (AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyDescriptionAttribute));
            return attribute != null ? attribute.Description : "";
        }
    }
}
