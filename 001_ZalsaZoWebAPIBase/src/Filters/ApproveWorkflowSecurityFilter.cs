/*
 * Supplies CallSecurityType.ApprovalTask from GetCallType, the only member this
 * SecurityBaseActionFilter subclass overrides; all other behaviour is inherited.
 */
using Sage.Base.WebAPI.Security;
using System.Security.Claims;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using VIP.Base.BaseBO.Security;
using VIP.Base.BaseBO.Security.Principle;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class ApproveWorkflowSecurityFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.ApprovalTask;
        }
    }
}
