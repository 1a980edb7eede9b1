/*
 * Formats a transition label as Workflow.Transition (From -> To), for example "WF.Approve (Draft
 * -> Released)". When given a SqlConnection, it appends the transition's Description from the
 * Transitions table in brackets.
 */
using System.Data.SqlClient;
using EdmLib;

namespace CylaNor.SDK.EPDM.Extensions {
    public static class IEdmTransition9_Ext {
        public static string GetDisplayName(this IEdmTransition9 transition, SqlConnection sqlConnection = null) {
            string displayName = "";

            IEdmWorkflow6 workflow = (transition.Vault as EdmLib.IEdmVault11).GetObject(EdmObjectType.EdmObject_Workflow, transition.WorkflowID) as IEdmWorkflow6;

            if(sqlConnection == null) {
                displayName = workflow.Name + "." + transition.Name + " (" + transition.FromState.Name + " -> " + transition.ToState.Name + ")";
            }
            else {
                using SqlCommand cmd = new SqlCommand("SELECT Description FROM Transitions WHERE TransitionID = @TransitionID;", sqlConnection);
                // ExecuteScalar needs the connection to be open already. A missing row gives null,
                // which concatenates as an empty "[]" suffix.
                cmd.Parameters.AddWithValue("@TransitionID", transition.ID);
                displayName = workflow.Name + "." + transition.Name + " (" + transition.FromState.Name + " -> " + transition.ToState.Name + ") [" + cmd.ExecuteScalar()?.ToString() + "]";
            }

            return displayName;
        }
    }
}
