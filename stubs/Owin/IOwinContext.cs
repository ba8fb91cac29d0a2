// Stand-in for Microsoft.Owin (Microsoft.Owin): the OWIN context of a request, written from its callers.
using Microsoft.Owin.Security;

namespace Microsoft.Owin
{
    public interface IOwinContext
    {
        IAuthenticationManager Authentication { get; }
    }
}
