/*
 * Security filter that supplies the NotificationView call type to its inherited action-filter
 * logic; it has no fields or checks of its own.
 */
using VIP.Base.BaseBO.Document;
using VIP.Base.BaseBO.Workflow;
using System.Net.Http;
using System.Web.Http.Filters;
using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class NotificationViewFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.NotificationView;
        }
    }
}
