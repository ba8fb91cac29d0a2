// Stand-in for the ERP framework (VIP.Base.BaseCsla.Authentication): StaticAuth, the signed-in identity and what its
// security profile lets it see, written from its callers.
using System;
using System.Linq;
using VIP.Base.BaseBO.Security.Principle;

namespace VIP.Base.BaseCsla.Authentication
{
    public static class StaticAuth
    {
        /// <summary>The signed-in identity; null when nobody is signed in.</summary>
        public static VIPIdentity Identity { get; set; }

        /// <summary>
        /// Whether the signed-in user's security profile may open a module: a SecurityProfileModule row
        /// (SecurityProfileID, ModuleName, CanView) grants it. An empty module name needs no right.
        /// </summary>
        public static bool CanViewModule(string moduleName)
        {
            if (string.IsNullOrEmpty(moduleName))
            {
                return true;
            }
            if (Identity == null)
            {
                return false;
            }
            return VIPStore.Rows("SecurityProfileModule", r => VIPStore.AreEqual(r.Value("SecurityProfileID"), Identity.SecurityProfileID)
                                                               && VIPStore.AreEqual(r.Value("ModuleName"), moduleName))
                .Any(r => r.Value("CanView") == null || VIPStore.AreEqual(r.Value("CanView"), true));
        }

        /// <summary>
        /// The employee security view: the table whose rows (EmployeeID, ImpersonatedGenEntityID,
        /// ImpersonatedVIPUserID) say which employees a signed-in entity and user may see.
        /// </summary>
        public static string GetSecurityView()
        {
            return "EmployeeSecurityView";
        }
    }
}
