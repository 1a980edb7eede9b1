/*
 * Extension methods that list the groups a vault user belongs to, either as group objects or as
 * their names. Both methods validate the user first, logging and throwing ArgumentNullException
 * for null, and GetUserGroupNames builds on GetUserGroups.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using EdmLib;
using CylaNor.SDK.Resources;
using CylaNor.SDK.Diagnostics;

namespace CylaNor.SDK.EPDM.Extensions {
    public static class IEdmUser9_Ext {
        private static void ValidateUserParameter(this IEdmUser9 user, string methodName) {
            if (user == null) {
                // The failure is reported as IEdmUser9_Ext.<method>, using the declaring type of
                // this helper.
                string className = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                methodName = string.Format("{0}.{1}", className, methodName);

                string errorMessage = UILocalization.GetString("CylaNor_SDK_ErrorMsg_ExtensionObjectOfExtensionIsNull", methodName);
                ArgumentNullException ex = new ArgumentNullException("user", errorMessage);
                ApplicationLog.WriteException(ex);
                throw ex;
            }
        }

        public static List<IEdmUserGroup8> GetUserGroups(this IEdmUser9 user) {
            ValidateUserParameter(user, System.Reflection.MethodBase.GetCurrentMethod().Name);

            List<IEdmUserGroup8> userGroups = new List<IEdmUserGroup8>();
            
            object[] arr = null; 
            user.GetGroupMemberships(out arr);

            // A null membership array yields an empty list rather than null.
            if (arr == null) {
                return userGroups;
            }

            // The foreach casts each element to IEdmUserGroup8 and throws InvalidCastException for
            // any other object.
            foreach (IEdmUserGroup8 group in arr) {
                userGroups.Add(group);
            }

            return userGroups;
        }

        public static List<string> GetUserGroupNames(this IEdmUser9 user) {
            ValidateUserParameter(user, System.Reflection.MethodBase.GetCurrentMethod().Name);
            List<string> groupNames = new List<string>();

            List<IEdmUserGroup8> userGroups = user.GetUserGroups();

            foreach (IEdmUserGroup8 grp in userGroups) {
                // The names keep the same order as the list from GetUserGroups.
                groupNames.Add(grp.Name);
            }

            return groupNames;

        }
    }
}
