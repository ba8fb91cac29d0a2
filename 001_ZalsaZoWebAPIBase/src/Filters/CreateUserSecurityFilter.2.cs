/*
 * Security filter that reports CreateUser as its call type; the checking itself is done by
 * SecurityBaseActionFilter.
 */
using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class CreateUserSecurityFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.CreateUser;
        }
    }
}
