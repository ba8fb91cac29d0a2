// Stand-in for the ERP framework (VIP.Base.BaseCsla.Authentication): the identity of a signed-in ERP user, written
// from its callers.
using System.Security.Principal;

namespace VIP.Base.BaseCsla.Authentication
{
    public interface IVIPIdentity : IIdentity
    {
        /// <summary>The language the user reads; null when none is chosen.</summary>
        int? LanguageTypeID { get; }
    }
}
