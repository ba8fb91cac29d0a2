using System.Threading.Tasks;
using ZalsaZo.API.Base;

namespace ZalsaZo.API.Workflow
{
    public class iGetProcessIDFromClaim : DataAccessInput
    {
        public iGetProcessIDFromClaim(int claimHeaderID, int groupedClaimID)
        {
            ClaimHeaderID = claimHeaderID;
            GroupedClaimID = groupedClaimID;
        }

        public int ClaimHeaderID { get; set; }
        public int GroupedClaimID { get; set; }
    }

    public class oGetProcessIDFromClaim
    {
        public int ClaimHeaderID { get; set; }
        public int ProcessID { get; set; }
    }

    /// <summary>The workflow process a claim (or grouped claim) was submitted in; 0 when there is none.</summary>
    public static class GetProcessIDFromClaimCommand
    {
        public static Task<oGetProcessIDFromClaim> CallGetProcessIDFromClaimCommandAsync(iGetProcessIDFromClaim input)
        {
            // A claim ID of 0 or below means none was given.
            return Task.FromResult(DataAccess.Command<oGetProcessIDFromClaim>(input, input.ClaimHeaderID > 0 ? null : nameof(input.ClaimHeaderID), input.GroupedClaimID > 0 ? null : nameof(input.GroupedClaimID)));
        }
    }
}
