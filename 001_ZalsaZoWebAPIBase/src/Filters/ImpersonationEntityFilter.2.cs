/*
 * Security filter whose call type is ImpersonationEntity; the base class runs the check with this
 * value.
 */
using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class ImpersonationEntityFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.ImpersonationEntity;
        }
    }
}
