/*
 * Security filter that supplies the ViewDocument call type to its inherited action-filter logic;
 * it overrides nothing else and keeps no state.
 */
using VIP.Base.BaseBO.Document;
using VIP.Base.BaseBO.Document.Exceptions;
using VIP.Base.BaseBO.Security.Exceptions;
using ZalsaZo.WebAPI.Base.Controllers;
using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class ViewDocumentFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.ViewDocument;
        }
    }
}
