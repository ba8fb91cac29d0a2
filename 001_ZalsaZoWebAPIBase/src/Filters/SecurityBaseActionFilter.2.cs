/*
 * Base action filter that asks a security service, resolved from the request, to approve each call
 * before the action runs. It passes itself, the request and the already-bound action arguments, so
 * subclasses choose the check through GetCallType and any public properties they add.
 */
using Sage.Base.WebAPI.Security;
using Sage.Base.WebAPI.Security.Models;
using Sage.DataPortal.BaseLib.WebAPI.Extensions;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class SecurityBaseActionFilter : ActionFilterAttribute
    {
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            var checkSecurityService = actionContext.Request.GetService<Sage.Base.WebAPI.Security.Services.ICheckSecurityService>();
            // When no service is registered, the filter answers 501 Not Implemented and returns
            // without calling the base method.
            if (checkSecurityService == null)
            {
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.NotImplemented);
                return;
            }

            Task<CheckSecurityResultModel> memberTask = checkSecurityService.CheckSecurityPerType(actionContext.Request, this, actionContext.ActionArguments);

            // .Result blocks until the check finishes. A failed check sets a 404 whose body is
            // ErrorContent, or an empty body when ErrorContent is null or empty.
            if (!memberTask.Result.Result)
            {
                string strException = "";
                if (!string.IsNullOrEmpty(memberTask.Result.ErrorContent))
                    strException = memberTask.Result.ErrorContent;

                actionContext.Response = new HttpResponseMessage(HttpStatusCode.NotFound) { Content = new StringContent(strException) };
            }
            base.OnActionExecuting(actionContext);
        }

        public SecurityCommon.CallSecurityType SecurityCallType
        {
            get { return GetCallType(); }
        }

        protected virtual SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.NoSecurityRequired;
        }
    }
}
