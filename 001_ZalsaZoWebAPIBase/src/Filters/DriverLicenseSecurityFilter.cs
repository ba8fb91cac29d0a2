/*
 * A SecurityBaseActionFilter whose only override, GetCallType, returns
 * CallSecurityType.Driverlicense.
 */
using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class DriverLicenseSecurityFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.Driverlicense;
        }
    }
}
