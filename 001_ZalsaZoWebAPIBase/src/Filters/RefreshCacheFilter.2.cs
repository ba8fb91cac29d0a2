/*
 * Before each decorated action runs, asks the cache update routine to check and refresh caches.
 * Errors are logged and swallowed, so a failed refresh never blocks the action.
 */
using System;
using System.Web.Http.Filters;
using System.Web.Http.Controllers;
using VIP.Base.BaseBO.Common;
using Sage.DataPortal.BaseLib.Logging;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class RefreshCacheFilter : ActionFilterAttribute
    {
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            RefreshCacheList();
            base.OnActionExecuting(actionContext);
        }

        void RefreshCacheList()
        {
            try
            {
                CacheUpdate.CheckAndUpdateCache();
            }
            catch (Exception ex)
            {
                Logger.Error(@"Cache Refresh ERROR -- > ", ex);
            }
        }
    }
}
