/*
 * After each decorated action runs, logs the request and its response through the logging helper,
 * unless the helper's DisableLoggingFilter switch is set. Either way, it then continues with the
 * base filter.
 */
using Sage.DataPortal.BaseLib.Logging;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Filters;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class LoggingFilter : ActionFilterAttribute
    {
        public override Task OnActionExecutedAsync(HttpActionExecutedContext actionExecutedContext, CancellationToken cancellationToken)
        {
            if (!LoggingHelper.DisableLoggingFilter)
                LoggingHelper.Log(actionExecutedContext.Request, actionExecutedContext.Response, "");

            return base.OnActionExecutedAsync(actionExecutedContext, cancellationToken);
        }
    }
}
