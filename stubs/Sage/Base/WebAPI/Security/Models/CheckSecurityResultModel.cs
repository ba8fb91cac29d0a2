// Stand-in for the maker's Web API base (Sage.Base.WebAPI.Security.Models): the answer of a security check, written from its callers.
namespace Sage.Base.WebAPI.Security.Models
{
    public class CheckSecurityResultModel
    {
        public bool Result { get; set; }
        public string ErrorContent { get; set; }
    }
}
