// Stand-in for Microsoft.Owin (Microsoft.Owin): the OWIN context of a request, written from its callers.
using System.Security.Claims;
using Microsoft.Owin.Security;

namespace Microsoft.Owin
{
    public class OwinContext : IOwinContext
    {
        public OwinContext(ClaimsPrincipal user)
        {
            Authentication = new AuthenticationManager { User = user };
        }

        public IAuthenticationManager Authentication { get; }
    }
}
