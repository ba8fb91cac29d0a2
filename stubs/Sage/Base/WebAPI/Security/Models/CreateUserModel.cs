// Stand-in for the maker's Web API base (Sage.Base.WebAPI.Security.Models): a create-user request, written from its callers.
namespace Sage.Base.WebAPI.Security.Models
{
    public class CreateUserModel
    {
        /// <summary>The entity the user is created for.</summary>
        public int EntityID { get; set; }
    }
}
