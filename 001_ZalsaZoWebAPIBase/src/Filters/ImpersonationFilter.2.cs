/*
 * Overrides GetCallType to return ImpersonationEmployee for the inherited security check.
 */
using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class ImpersonationFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.ImpersonationEmployee;
        }
    }
}
