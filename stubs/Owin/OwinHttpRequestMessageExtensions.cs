// Stand-in for Microsoft.AspNet.WebApi.Owin (System.Net.Http): GetOwinContext() on a request, written from its callers.
using System.Security.Claims;
using Microsoft.Owin;

namespace System.Net.Http
{
    public static class OwinHttpRequestMessageExtensions
    {
        /// <summary>
        /// The OWIN context of the request: its user is the principal the host set on the request
        /// (Web API's request context); without one, an anonymous, unauthenticated user.
        /// </summary>
        public static IOwinContext GetOwinContext(this HttpRequestMessage request)
        {
            var principal = request.GetRequestContext()?.Principal;
            var user = principal as ClaimsPrincipal
                       ?? (principal != null ? new ClaimsPrincipal(principal) : new ClaimsPrincipal(new ClaimsIdentity()));
            return new OwinContext(user);
        }
    }
}
