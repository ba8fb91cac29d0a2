// Stand-in for the ERP framework (VIP.Base.BaseCsla.Authentication): the identity of a signed-in ERP user, written
// from its callers (they only test whether a principal's identity is one).
using System.Security.Principal;

namespace VIP.Base.BaseCsla.Authentication
{
    public interface IVIPIdentity : IIdentity
    {
    }
}
