// Stand-in for the maker's Web API base (Sage.Base.WebAPI.Claims.Models): the posted claim, written from its callers.
namespace Sage.Base.WebAPI.Claims.Models
{
    public class SubmitClaim
    {
        /// <summary>The employee the claim is for.</summary>
        public int Applicant { get; set; }
    }
}
