/*
 * Extension methods that convert, default and JSON-serialize task-property variables, reading them
 * with GetValEx and writing them with SetValEx. An empty string is stored as a single space so it
 * differs from an unset variable. The Unique variants scope names to the task: setters write
 * name@TaskName, and getters fall back from name@TaskName to name@TaskGUID to the bare name. Here
 * the three-argument GetValEx treats an empty-string value as absent and does not catch lookup
 * exceptions, so a failing read during name resolution reaches the caller.
 */
using System;
using EdmLib;
using Newtonsoft.Json;

namespace CylaNor.SDK.EPDM.Extensions {
    public static class IEdmTaskProperties_Ext {
        #region Get***Val
        public static bool GetBoolValEx(this EdmLib.IEdmTaskProperties taskProperties, string variableName, bool defaultValue) {
            bool result = defaultValue;

            // Null and empty both return the default. Any other text that bool.TryParse rejects
            // yields false, since TryParse overwrites result.
            string workflowValue = taskProperties.GetValEx(variableName)?.ToString();
            if (!string.IsNullOrEmpty(workflowValue)) {
                bool.TryParse(workflowValue, out result);
            }
            return result;
        }

        public static T GetSerializedValEx<T>(this EdmLib.IEdmTaskProperties taskProperties, string variableName) {
            string serializedValue = "";
            // T must be a value type or have a public parameterless constructor; this instance is
            // kept when deserialization is skipped or fails.
            T result = (T)Activator.CreateInstance(typeof(T));

            serializedValue = taskProperties.GetValEx(variableName)?.ToString();
            // An empty value skips deserialization. A null value passes the check, and Json.NET's
            // rejection of it is caught, so both cases return the fresh instance.
            if (serializedValue != "") {
                try {
                    result = JsonConvert.DeserializeObject<T>(serializedValue);
                }
                catch (Exception) {

                }
            }
            return result;
        }

        public static string GetStringValue(this EdmLib.IEdmTaskProperties taskProperties, string variableName, string defaultValue) {
            object value = taskProperties.GetValEx(variableName);

            // Empty is checked before the single space, so "" falls back to defaultValue and only
            // " " becomes "".
            if (value == null || value.ToString().Equals("")) {
                return defaultValue;
            }

            if (value.ToString().Equals(" ")) {
                return "";
            }

            return value.ToString();
        }

        public static bool GetUniqueBooleanValue(this EdmLib.IEdmTaskProperties taskProperties, string variableName, bool defaultValue) {
            // For example, "Mode" in task "Export" is read from Mode@Export when that holds a
            // non-empty value; otherwise the GUID-suffixed name is tried.
            return taskProperties.GetBoolValEx(GetVariableNameForGet(taskProperties, variableName), defaultValue);
        }

        public static T GetUniqueSerializedValue<T>(this EdmLib.IEdmTaskProperties taskProperties, string variableName) {
            return taskProperties.GetSerializedValEx<T>(GetVariableNameForGet(taskProperties, variableName));
        }

        public static string GetUniqueStringValue(this EdmLib.IEdmTaskProperties taskProperties, string variableName) {
            return taskProperties.GetStringValue(GetVariableNameForGet(taskProperties, variableName), "");
        }

        public static string GetUniqueStringValue(this EdmLib.IEdmTaskProperties taskProperties, string variableName, string defaultValue) {
            return taskProperties.GetStringValue(GetVariableNameForGet(taskProperties, variableName), defaultValue);
        }

        public static object GetUniqueValue(this EdmLib.IEdmTaskProperties taskProperties, string variableName) {
            // This returns the raw value for the resolved name, which may be null or empty.
            return taskProperties.GetValEx(GetVariableNameForGet(taskProperties, variableName));
        }

        public static object GetUniqueValue(this EdmLib.IEdmTaskProperties taskProperties, string variableName, object defaultValue) {
            object value = null;

            value = taskProperties.GetValEx(GetVariableNameForGet(taskProperties, variableName));

            if (value != null) {
                return value;
            }

            return defaultValue;
        }

        public static object GetValEx(this EdmLib.IEdmTaskProperties taskProperties, string variableName, object defaultValue) {
            object result = defaultValue;

            object value;
            value = taskProperties.GetValEx(variableName);

            // A null value and an empty-string value both fall back to defaultValue.
            if (value != null && value.ToString() != "") {
                result = value;
            }

            return result;
        }
        #endregion

        #region Set***Val        
        public static void SetSerializedValEx(this EdmLib.IEdmTaskProperties taskProperties, string variableName, object value) {
            // Indented JSON goes under the exact name given, without the task suffix.
            taskProperties.SetValEx(variableName, JsonConvert.SerializeObject(value, Formatting.Indented));
        }

        public static void SetStringValue(this EdmLib.IEdmTaskProperties taskProperties, string variableName, string value) {
            // The value is stored as a single space so that GetStringValue returns "" rather than
            // the default.
            if (value.Equals("")) {
                taskProperties.SetValEx(variableName, " ");
                return;
            }

            taskProperties.SetValEx(variableName, value);
        }

        public static void SetUniqueSerializedValue(this EdmLib.IEdmTaskProperties taskProperties, string variableName, object value) {
            taskProperties.SetValEx(GetVariableNameForSet(taskProperties, variableName), JsonConvert.SerializeObject(value, Formatting.Indented));
        }

        public static void SetUniqueStringValue(this EdmLib.IEdmTaskProperties taskProperties, string variableName, string value) {
            if (value.Equals("")) {
                taskProperties.SetValEx(GetVariableNameForSet(taskProperties, variableName), " ");
                return;
            }

            taskProperties.SetValEx(GetVariableNameForSet(taskProperties, variableName), value);
        }

        public static void SetUniqueValue(this EdmLib.IEdmTaskProperties taskProperties, string variableName, object value) {
            // Only an empty string matches here; any other object is written as it is.
            if (value.Equals("")) {
                taskProperties.SetValEx(GetVariableNameForSet(taskProperties, variableName), " ");
                return;
            }

            taskProperties.SetValEx(GetVariableNameForSet(taskProperties, variableName), value);
        }

        #endregion

        private static string GetVariableNameForGet(EdmLib.IEdmTaskProperties taskProperties, string variableName) {
            string variable = string.Format("{0}@{1}", variableName, taskProperties.TaskName);

            // Because the three-argument GetValEx treats "" as absent, a candidate holding an
            // empty string is skipped and the next name is tried.
            if (taskProperties.GetValEx(variable, null) == null) {
                variable = string.Format("{0}@{1}", variableName, taskProperties.TaskGUID);

                if (taskProperties.GetValEx(variable, null) == null) {
                    variable = variableName;
                }
            }

            return variable;
        }

        private static string GetVariableNameForSet(EdmLib.IEdmTaskProperties taskProperties, string variableName) {
            // Setters never write the GUID-suffixed or bare name; after a set, name@TaskName takes
            // precedence on the next read.
            string variable = string.Format("{0}@{1}", variableName, taskProperties.TaskName);

            return variable;
        }
    }
}
