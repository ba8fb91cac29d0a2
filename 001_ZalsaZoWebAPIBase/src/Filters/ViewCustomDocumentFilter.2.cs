/*
 * Security filter whose only behavior is to report the ViewCustomDocument call type to its base.
 */
using Sage.Base.WebAPI.Security;
using VIP.Base.BaseBO.Document;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class ViewCustomDocumentFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.ViewCustomDocument;
        }
    }
}
