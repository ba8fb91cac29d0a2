/*
 * Action filter whose GetCallType returns ApproveWorkflow, so the inherited security check treats
 * the call as a workflow approval.
 */
using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class ApproveWorkflowSecurityFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.ApproveWorkflow;
        }
    }
}
