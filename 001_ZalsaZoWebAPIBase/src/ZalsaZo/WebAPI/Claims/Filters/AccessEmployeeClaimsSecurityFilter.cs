/*
 * Makes a SecurityBaseActionFilter whose only change is that its GetCallType override returns
 * CallSecurityType.AccessEmployeeClaims as the call type.
 */
using static Sage.Base.WebAPI.Security.SecurityCommon;
using ZalsaZo.WebAPI.Base.Filters;

namespace ZalsaZo.WebAPI.Claims.Filters
{
    public class AccessEmployeeClaimsSecurityFilter : SecurityBaseActionFilter
    {
        protected override CallSecurityType GetCallType()
        {
            return CallSecurityType.AccessEmployeeClaims;
        }
    }
}
