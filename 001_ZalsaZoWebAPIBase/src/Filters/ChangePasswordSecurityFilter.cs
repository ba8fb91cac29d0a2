/*
 * A SecurityBaseActionFilter whose only override, GetCallType, returns
 * CallSecurityType.ChangePassword.
 */
using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class ChangePasswordSecurityFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.ChangePassword;
        }
    }
}
