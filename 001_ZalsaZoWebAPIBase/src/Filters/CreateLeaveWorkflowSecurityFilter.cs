/*
 * A SecurityBaseActionFilter whose only override, GetCallType, always returns
 * CallSecurityType.LeaveCreate.
 */
using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class CreateLeaveWorkflowSecurityFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.LeaveCreate;
        }
    }
}
