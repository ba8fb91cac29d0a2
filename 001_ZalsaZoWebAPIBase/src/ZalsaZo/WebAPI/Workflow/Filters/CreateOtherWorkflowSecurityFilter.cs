/*
 * Makes a SecurityBaseActionFilter whose only change is that its GetCallType override returns
 * CallSecurityType.CreateOtherWorkflow as the call type.
 */
using static Sage.Base.WebAPI.Security.SecurityCommon;
using ZalsaZo.WebAPI.Base.Filters;

namespace ZalsaZo.WebAPI.Workflow.Filters
{
    public class CreateOtherWorkflowSecurityFilter : SecurityBaseActionFilter
    {
        protected override CallSecurityType GetCallType()
        {
            return CallSecurityType.CreateOtherWorkflow;
        }
    }
}
