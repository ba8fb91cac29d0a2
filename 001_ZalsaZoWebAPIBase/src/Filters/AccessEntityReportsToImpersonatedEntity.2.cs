/*
 * Security filter whose only behavior is to report the AccessEntityReportsTo call type to its
 * inherited action-filter logic.
 */
using Sage.Base.WebAPI.Security;
using VIP.Base.BaseBO.Workflow;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class AccessEntityReportsToImpersonatedEntity : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.AccessEntityReportsTo;
        }
    }
}
