// Stand-in for the maker's Web API base (Sage.Base.WebAPI.Security.Models): a password change request, written from its callers.
namespace Sage.Base.WebAPI.Security.Models
{
    public class ChangePasswordModel
    {
        public int VIPUserID { get; set; }
    }
}
