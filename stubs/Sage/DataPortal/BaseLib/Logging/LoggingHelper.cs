// Stand-in for the maker's Web API base (Sage.DataPortal.BaseLib.Logging): request/response logging helpers, written
// from their callers.
using System;
using System.Linq;
using System.Net.Http;

namespace Sage.DataPortal.BaseLib.Logging
{
    public static class LoggingHelper
    {
        /// <summary>Switches the request/response logging filter off.</summary>
        public static bool DisableLoggingFilter { get; set; }

        /// <summary>Writes one log entry for a request and its response (none when the action threw).</summary>
        public static void Log(HttpRequestMessage request, HttpResponseMessage response, string message)
        {
            var status = response == null ? "no response" : (int)response.StatusCode + " " + response.StatusCode;
            var text = request.Method + " " + request.RequestUri + " -> " + status;
            Logger.Info(string.IsNullOrEmpty(message) ? text : text + " " + message);
        }

        /// <summary>
        /// The caller's address: the first X-Forwarded-For entry, else the remote endpoint a self host records.
        /// Throws when the host recorded none.
        /// </summary>
        public static string GetClientIp(HttpRequestMessage request)
        {
            if (request.Headers.TryGetValues("X-Forwarded-For", out var forwarded))
            {
                var first = forwarded.SelectMany(v => v.Split(',')).Select(v => v.Trim()).FirstOrDefault(v => v.Length > 0);
                if (first != null)
                {
                    return first;
                }
            }
            if (request.Properties.TryGetValue("System.ServiceModel.Channels.RemoteEndpointMessageProperty", out var endpoint) && endpoint != null)
            {
                var address = endpoint.GetType().GetProperty("Address")?.GetValue(endpoint) as string;
                if (!string.IsNullOrEmpty(address))
                {
                    return address;
                }
            }
            throw new InvalidOperationException("The host recorded no client address for this request.");
        }
    }
}
