// Stand-in for the maker's Web API base (Sage.Base.WebAPI.Content.Models): content identified by its workflow process
// or step, written from its callers.
namespace Sage.Base.WebAPI.Content.Models
{
    public class ContentIdentificationModel
    {
        public int ProcessID { get; set; }
        public int? StepApproverID { get; set; }
    }
}
