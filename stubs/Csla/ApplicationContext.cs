// Stand-in for CSLA .NET (Csla): the application context, written from its callers.
using System.Security.Principal;

namespace Csla
{
    public static class ApplicationContext
    {
        private static IPrincipal _user;

        /// <summary>The principal the host signed in; an anonymous one until then.</summary>
        public static IPrincipal User
        {
            get => _user ?? new GenericPrincipal(new GenericIdentity(string.Empty), new string[0]);
            set => _user = value;
        }
    }
}
