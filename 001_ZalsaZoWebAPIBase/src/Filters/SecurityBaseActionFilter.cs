/*
 * Action filter that asks an ICheckSecurityService, resolved from the request, whether the call
 * may proceed; subclasses choose the check by overriding GetCallType. When no service is available
 * the response becomes 501. When the check fails it becomes 404, carrying the service's error text
 * or an empty body.
 */
using Sage.Base.WebAPI.Security.Models;
using static Sage.Base.WebAPI.Security.SecurityCommon;
using Sage.Base.WebAPI.Security.Services;
using Sage.DataPortal.BaseLib.WebAPI.Extensions;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class SecurityBaseActionFilter : ActionFilterAttribute
    {
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            ICheckSecurityService checkSecurityService = actionContext.Request.GetService<ICheckSecurityService>();
            if (checkSecurityService == null)
            {
                actionContext.Response = new HttpResponseMessage(System.Net.HttpStatusCode.NotImplemented);
            }
            else
            {
                // The filter passes itself so the service can read SecurityCallType, along with
                // the arguments already bound for the action. The async check is waited on
                // synchronously through Result.
                var task = checkSecurityService.CheckSecurityPerType(actionContext.Request, this, actionContext.ActionArguments);
                if (!task.Result.Result)
                {
                    var content = "";
                    if (!string.IsNullOrEmpty(task.Result.ErrorContent))
                    {
                        content = task.Result.ErrorContent;
                    }
                    actionContext.Response = new HttpResponseMessage(System.Net.HttpStatusCode.NotFound)
                    {
                        Content = new StringContent(content)
                    };

                }
            }
            // The base call runs whether or not a response was set above.
            base.OnActionExecuting(actionContext);
        }

        /// <summary>
        /// Exposes the subclass's choice from GetCallType to the security service.
        /// </summary>
        public CallSecurityType SecurityCallType
        {
            get
            {
                return GetCallType();
            }
        }

        /// <summary>
        /// The base filter reports None; each subclass returns its own call type.
        /// </summary>
        protected virtual CallSecurityType GetCallType()
        {
            return CallSecurityType.None;
        }


    }
}
