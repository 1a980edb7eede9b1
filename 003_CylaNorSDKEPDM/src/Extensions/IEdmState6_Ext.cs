/*
 * Builds a workflow-qualified state label; for example, workflow "Release" and state "Approved"
 * give "Release: Approved".
 */
using EdmLib;

namespace CylaNor.SDK.EPDM.Extensions {
    public static class IEdmState6_Ext {
        public static string GetWorkflowStateName(this IEdmState6 state) {
            EdmLib.IEdmWorkflow6 workflow = (EdmLib.IEdmWorkflow6)state.Vault.GetObject(EdmObjectType.EdmObject_Workflow, state.WorkflowID);
            return workflow.Name + ": " + state.Name;

        }
    }
}
