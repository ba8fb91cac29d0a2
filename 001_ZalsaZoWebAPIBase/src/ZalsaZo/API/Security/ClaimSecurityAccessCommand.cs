/*
 * Decides whether the impersonated employee may reach one employee's claim or grouped claim by
 * returning the first matching oClaimSecurityAccess row, whose HasAccess holds the answer; when no
 * row matches, HasAccess is null.
 */
using System.Threading.Tasks;
using ZalsaZo.API.Base;

namespace ZalsaZo.API.Security
{
    public class iClaimSecurityAccess : DataAccessInput
    {
        public iClaimSecurityAccess(int impersonatedEmployeeID, int employeeID, int claimID, int groupedClaimID)
        {
            ImpersonatedEmployeeID = impersonatedEmployeeID;
            EmployeeID = employeeID;
            ClaimID = claimID;
            GroupedClaimID = groupedClaimID;
        }

        public int ImpersonatedEmployeeID { get; set; }
        public int EmployeeID { get; set; }
        public int ClaimID { get; set; }
        public int GroupedClaimID { get; set; }
    }

    public class oClaimSecurityAccess
    {
        public int ImpersonatedEmployeeID { get; set; }
        public int EmployeeID { get; set; }
        public int ClaimID { get; set; }
        public bool? HasAccess { get; set; }
    }

    /// <summary>Whether the impersonated employee may reach an employee's claim (or grouped claim).</summary>
    public static class ClaimSecurityAccessCommand
    {
        /// <summary>
        /// Each ID that is 0 or below is named in the ignore list, so it does not narrow the match;
        /// for example, ClaimID 0 with GroupedClaimID 12 passes the ignore list {"ClaimID", null},
        /// which leaves ImpersonatedEmployeeID, EmployeeID and GroupedClaimID as the filters.
        /// </summary>
        public static Task<oClaimSecurityAccess> CallClaimSecurityAccessCommandAsync(iClaimSecurityAccess input)
        {
            // A claim ID of 0 or below means none was given.
            return Task.FromResult(DataAccess.Command<oClaimSecurityAccess>(input, input.ClaimID > 0 ? null : nameof(input.ClaimID), input.GroupedClaimID > 0 ? null : nameof(input.GroupedClaimID)));
        }
    }
}
