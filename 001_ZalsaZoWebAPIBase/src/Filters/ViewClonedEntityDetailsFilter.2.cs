/*
 * Security filter whose only behavior is to report the ViewClonedEntityDetails call type to its
 * base.
 */
using Sage.Base.WebAPI.Security;
using VIP.Base.BaseBO.Document;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class ViewClonedEntityDetailsFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.ViewClonedEntityDetails;
        }
    }
}
