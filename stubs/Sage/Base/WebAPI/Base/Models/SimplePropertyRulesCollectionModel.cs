// Stand-in for the maker's Web API base (Sage.Base.WebAPI.Base.Models): one message per property, written from its
// callers.
namespace Sage.Base.WebAPI.Base.Models
{
    public class SimplePropertyRulesCollectionModel
    {
        public string PropertyName { get; set; }
        public string PropertyFriendlyName { get; set; }
        public string Message { get; set; }
    }
}
