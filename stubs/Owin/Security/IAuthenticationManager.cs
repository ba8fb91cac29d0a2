// Stand-in for Microsoft.Owin (Microsoft.Owin.Security): the request's signed-in user, written from its callers.
using System.Security.Claims;

namespace Microsoft.Owin.Security
{
    public interface IAuthenticationManager
    {
        ClaimsPrincipal User { get; }
    }
}
