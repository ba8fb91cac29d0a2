/*
 * Makes a SecurityBaseActionFilter whose only change is that its GetCallType override returns
 * CallSecurityType.CreateClaims as the call type.
 */
using static Sage.Base.WebAPI.Security.SecurityCommon;
using ZalsaZo.WebAPI.Base.Filters;

namespace ZalsaZo.WebAPI.Claims.Filters
{
    public class CreateClaimsSecurityFilter : SecurityBaseActionFilter
    {
        protected override CallSecurityType GetCallType()
        {
            return CallSecurityType.CreateClaims;
        }
    }
}
