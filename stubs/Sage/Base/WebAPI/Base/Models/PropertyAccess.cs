// Stand-in for the maker's Web API base (Sage.Base.WebAPI.Base.Models): how a client may reach a model property,
// written from its callers.
namespace Sage.Base.WebAPI.Base.Models
{
    public enum PropertyAccess
    {
        None,
        Read,
        ReadWrite
    }
}
