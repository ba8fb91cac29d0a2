/*
 * Makes the inherited security check run as a ChangePassword call by overriding GetCallType.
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
