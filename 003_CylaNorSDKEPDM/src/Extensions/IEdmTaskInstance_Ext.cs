/*
 * Extension methods that read and write task-instance variables with type conversion, defaults and
 * JSON serialization. An empty string is stored as a single space, which keeps it distinct from an
 * unset variable: SetStringValue writes " " and GetStringValue turns " " back into "". The Unique
 * variants scope a variable to the task. Setters always write name@TaskName, while getters try
 * name@TaskName, then name@TaskGUID, then the bare name. Existence checks go through the
 * three-argument GetValEx, which swallows lookup exceptions and returns the default.
 */
using System;
using EdmLib;
using Newtonsoft.Json;

namespace CylaNor.SDK.EPDM.Extensions {
    public static class IEdmTaskInstance_Ext {
        #region Get***Val
        public static bool GetBoolValEx(this EdmLib.IEdmTaskInstance taskInstance, string variableName, bool defaultValue) {
            bool result = defaultValue;

            // A null value returns the default. A non-null value that bool.TryParse rejects yields
            // false, because TryParse overwrites result.
            object workflowValue = taskInstance.GetValEx(variableName);
            if (workflowValue == null) {
                return defaultValue;
            }

            bool.TryParse(workflowValue.ToString(), out result);
            return result;
        }

        public static T GetSerializedValEx<T>(this EdmLib.IEdmTaskInstance taskInstance, string variableName) {
            string serializedValue = "";
            // T must be a value type or have a public parameterless constructor; this fresh
            // instance is what gets returned when deserialization is skipped or throws.
            T result = (T)Activator.CreateInstance(typeof(T));

            serializedValue = taskInstance.GetValEx(variableName)?.ToString();
            // A null value also passes this check; Json.NET then rejects the null and the catch
            // leaves the fresh instance in place.
            if (serializedValue != "") {
                try {
                    result = JsonConvert.DeserializeObject<T>(serializedValue);
                }
                catch (Exception) {

                }
            }
            return result;
        }

        public static string GetStringValue(this EdmLib.IEdmTaskInstance taskInstance, string variableName, string defaultValue) {
            object value = taskInstance.GetValEx(variableName);

            // The empty check comes first, so "" falls back to defaultValue and only " " reaches
            // the next branch.
            if (value == null || value.ToString().Equals("")) {
                return defaultValue;
            }

            if (value.ToString().Equals(" ")) {
                return "";
            }

            return value.ToString();
        }

        public static bool GetUniqueBooleanValue(this EdmLib.IEdmTaskInstance taskInstance, string variableName, bool defaultValue) {
            // The scoped name is resolved first; for example, "Mode" in task "Export" is read from
            // Mode@Export if that variable has a value.
            return taskInstance.GetBoolValEx(GetVariableNameForGet(taskInstance, variableName), defaultValue);
        }

        public static T GetUniqueSerializedValue<T>(this EdmLib.IEdmTaskInstance taskInstance, string variableName) {
            return taskInstance.GetSerializedValEx<T>(GetVariableNameForGet(taskInstance, variableName));
        }

        public static string GetUniqueStringValue(this EdmLib.IEdmTaskInstance taskInstance, string variableName) {
            return taskInstance.GetStringValue(GetVariableNameForGet(taskInstance, variableName), "");
        }

        public static string GetUniqueStringValue(this EdmLib.IEdmTaskInstance taskInstance, string variableName, string defaultValue) {
            return taskInstance.GetStringValue(GetVariableNameForGet(taskInstance, variableName), defaultValue);
        }

        public static object GetUniqueValue(this EdmLib.IEdmTaskInstance taskInstance, string variableName) {
            // Unlike the overload that takes a default, this returns whatever GetValEx gives for
            // the resolved name, null included.
            return taskInstance.GetValEx(GetVariableNameForGet(taskInstance, variableName));
        }

        public static object GetUniqueValue(this EdmLib.IEdmTaskInstance taskInstance, string variableName, object defaultValue) {
            object value = null;

            value = taskInstance.GetValEx(GetVariableNameForGet(taskInstance, variableName));

            if (value != null) {
                return value;
            }

            return defaultValue;
        }

        /// <summary>
        /// Any exception from the underlying lookup is swallowed, so a failing read and a null
        /// value both return defaultValue.
        /// </summary>
        public static object GetValEx(this EdmLib.IEdmTaskInstance taskInstance, string variableName, object defaultValue) {
            object result = defaultValue;

            object value = null;
            try {
                value = taskInstance.GetValEx(variableName);
            }
            catch (Exception) {

            }

            if (value != null) {
                result = value;
            }

            return result;
        }
        #endregion

        #region Set***Val        
        public static void SetSerializedValEx(this EdmLib.IEdmTaskInstance taskInstance, string variableName, object value) {
            // Indented JSON is stored under the exact name given, with no task suffix.
            taskInstance.SetValEx(variableName, JsonConvert.SerializeObject(value, Formatting.Indented));
        }

        public static void SetStringValue(this EdmLib.IEdmTaskInstance taskInstance, string variableName, string value) {
            // An empty string is stored as a single space, which GetStringValue maps back to "".
            if (value.Equals("")) {
                taskInstance.SetValEx(variableName, " ");
                return;
            }

            taskInstance.SetValEx(variableName, value);
        }

        public static void SetUniqueSerializedValue(this EdmLib.IEdmTaskInstance taskInstance, string variableName, object value) {
            taskInstance.SetValEx(GetVariableNameForSet(taskInstance, variableName), JsonConvert.SerializeObject(value, Formatting.Indented));
        }

        public static void SetUniqueStringValue(this EdmLib.IEdmTaskInstance taskInstance, string variableName, string value) {
            if (value.Equals("")) {
                taskInstance.SetValEx(GetVariableNameForSet(taskInstance, variableName), " ");
                return;
            }

            taskInstance.SetValEx(GetVariableNameForSet(taskInstance, variableName), value);
        }

        public static void SetUniqueValue(this EdmLib.IEdmTaskInstance taskInstance, string variableName, object value) {
            // value.Equals("") is true only for an empty string, so any other object is written
            // unchanged.
            if (value.Equals("")) {
                taskInstance.SetValEx(GetVariableNameForSet(taskInstance, variableName), " ");
                return;
            }

            taskInstance.SetValEx(GetVariableNameForSet(taskInstance, variableName), value);
        }

        #endregion

        private static string GetVariableNameForGet(EdmLib.IEdmTaskInstance taskInstance, string variableName) {
            // A candidate name counts as present when its value is non-null; otherwise the lookup
            // moves on to the GUID suffix and finally to the bare name.
            string variable = string.Format("{0}@{1}", variableName, taskInstance.TaskName);

            if (taskInstance.GetValEx(variable, null) == null) {
                variable = string.Format("{0}@{1}", variableName, taskInstance.TaskGUID);

                if (taskInstance.GetValEx(variable, null) == null) {
                    variable = variableName;
                }
            }

            return variable;
        }

        private static string GetVariableNameForSet(EdmLib.IEdmTaskInstance taskInstance, string variableName) {
            // Setters never write the GUID-suffixed or bare name; once a value is set,
            // name@TaskName shadows those fallbacks on the next read.
            string variable = string.Format("{0}@{1}", variableName, taskInstance.TaskName);

            return variable;
        }
    }
}
