// Stand-in for the maker's Web API base (Sage.Base.WebAPI.Content.Models): content identified by the record it is
// linked to, written from its callers.
namespace Sage.Base.WebAPI.Content.Models
{
    public class ContentFileCustomIdentifierModel
    {
        /// <summary>The table of the linked record.</summary>
        public string RelatedTable { get; set; }
        /// <summary>The linked record's key, as text (one ID, or several comma separated).</summary>
        public string RelatedKey { get; set; }
        public string EntryPointTable { get; set; }
        public string EntryPointKey { get; set; }

        /// <summary>Names a linked record: a related table with its key or an entry-point key.</summary>
        public bool IsValidObject()
        {
            return !string.IsNullOrEmpty(RelatedTable) && (!string.IsNullOrEmpty(RelatedKey) || !string.IsNullOrEmpty(EntryPointKey));
        }
    }
}
