/*
 * Overrides GetCallType to return CreateLeaveWorkflow, which the base filter passes to the
 * security service.
 */
using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class CreateLeaveWorkflowSecurityFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.CreateLeaveWorkflow;
        }
    }
}
