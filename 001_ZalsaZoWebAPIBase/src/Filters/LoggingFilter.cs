using System.Web.Http.Filters;
using System.Threading;
using System.Threading.Tasks;
using Sage.DataPortal.BaseLib.Logging;
using Newtonsoft.Json;

namespace ZalsaZo.WebAPI.Base.Filters
{
    /// <summary>
    /// Logs each request and response after the action runs, unless
    /// LoggingHelper.DisableLoggingFilter is set.
    /// </summary>
    public class LoggingFilter : ActionFilterAttribute
    {
        public override Task OnActionExecutedAsync(HttpActionExecutedContext actionExecutedContext, CancellationToken cancellationToken)
        {
            //Error Comments: All Filters that pass in actionExecutedContext.Response cannot be callsed by a ContentNegotiatedResult 
            //This is probably due to the fact that OnActionExecutedAsync event is called before the serialization occurs
            //And I think MessageBodyTypeFormatters (logging) try to serialize the reponse
            //Link in more info why
            //https://docs.microsoft.com/en-us/aspnet/web-api/overview/formats-and-model-binding/perform-content-negotiation
            if (!LoggingHelper.DisableLoggingFilter)
            {
                // The response can be null here when the action threw.
                LoggingHelper.Log(actionExecutedContext.Request, actionExecutedContext.Response, "");
            }

            return base.OnActionExecutedAsync(actionExecutedContext, cancellationToken);
        }
    }
}
