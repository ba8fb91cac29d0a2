// This filter should be added to all actions so that the cache gets refreshed
// for every request that comes in.

using Sage.DataPortal.BaseLib.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using VIP.Base.BaseBO.Common;

namespace ZalsaZo.WebAPI.Base.Filters
{
    /// <summary>
    /// Runs the cache check before the base OnActionExecuting, so the refresh finishes before the
    /// action itself runs.
    /// </summary>
    public class RefreshCacheFilter : ActionFilterAttribute
    {
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            RefreshCacheList(actionContext);
            base.OnActionExecuting(actionContext);
        }

        /// <summary>
        /// Times CacheUpdate.CheckAndUpdateCache and logs only when it reports that a refresh ran;
        /// any exception is logged and swallowed, so the request continues.
        /// </summary>
        private void RefreshCacheList(HttpActionContext actionContext)
        {
            try
            {
                var stopwatch = Stopwatch.StartNew();
                var refreshedList = new List<string>();
                // The out argument replaces the empty list with the one CheckAndUpdateCache
                // supplies.
                var refreshRun = CacheUpdate.CheckAndUpdateCache(out refreshedList);
                stopwatch.Stop();
                long i = stopwatch.ElapsedMilliseconds;

                // When no refresh ran, nothing is logged, not even the elapsed time.
                if (refreshRun == true)
                {
                    Logger.Info("Cache Refreshed on call - " + actionContext.Request.RequestUri?.ToString());
                    foreach (var item in refreshedList)
                    {
                        Logger.Debug("Refreshed List: " + item);
                    }
                    // The timing bands overlap: 3000 ms logs Info, 6000 ms logs Warn, and 70000 ms
                    // logs both Warn and Error.
                    if (i > 5000)
                    {
                        Logger.Warn("Cache Refresh took more than 5 seconds on call - Execution time :" + i.ToString() + "ms");
                    }
                    if (i > 60000)
                    {
                        Logger.Error("Cache Refresh took more than 60 seconds on call - Execution time :" + i.ToString() + "ms");
                    } else if (i <= 5000)
                    {
                        Logger.Info("Cache Refresh took less than 5 seconds on call - Execution time :" + i.ToString() + "ms");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Cache Refresh ERROR -- > ", ex);
            }
        }
    }
}
