/*
 * Supplies CallSecurityType.AccessReportsToEntity through GetCallType, the only member it
 * overrides; every other behaviour comes unchanged from SecurityBaseActionFilter.
 */
using Sage.Base.WebAPI.Security;
using System.Security.Claims;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using VIP.Base.BaseBO.Security;
using VIP.Base.BaseBO.Security.Principle;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class AccessEntityReportsToImpersonatedEntity : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.AccessReportsToEntity;
        }
    }
}
