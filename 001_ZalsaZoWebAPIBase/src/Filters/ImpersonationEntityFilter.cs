using Sage.Base.WebAPI.Security;
using System.Security.Claims;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using VIP.Base.BaseBO.Security;
using VIP.Base.BaseBO.Security.Principle;

namespace ZalsaZo.WebAPI.Base.Filters
{
    /// <summary>
    /// This Filter Is There To Ensure Not Impersonating Employee Entity Is Returned Only The Enities He Can Impersonate
    /// </summary>
    public class ImpersonationEntityFilter : SecurityBaseActionFilter
    {
        /// <summary>
        /// Only chooses the Impersonation call type. Which entities can be impersonated is decided
        /// wherever that type is evaluated.
        /// </summary>
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.Impersonation;
        }
    }
}
