// Stand-in for the ERP framework (VIP.Base.BaseBO.Security.Principle): the signed-in user's identity, written from its callers.
using System.Collections.Generic;
using VIP.Base.BaseCsla.Authentication;

namespace VIP.Base.BaseBO.Security.Principle
{
    public class VIPIdentity : IVIPIdentity
    {
        public int VIPUserID { get; set; }
        public int GenEntityID { get; set; }
        public int SecurityProfileID { get; set; }
        public string Name { get; set; }
        public List<string> Roles { get; set; } = new List<string>();

        /// <summary>The language the user reads; null when none is chosen.</summary>
        public int? LanguageTypeID { get; set; }

        public string AuthenticationType => "VIP";

        /// <summary>An identity is signed in once it names a VIP user.</summary>
        public bool IsAuthenticated => VIPUserID > 0;

        /// <summary>The user's roles, comma separated.</summary>
        public string GetRoleString()
        {
            return string.Join(",", Roles);
        }
    }
}
