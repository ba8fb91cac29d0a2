/*
 * Picks an employee's leave policy by nullable ID or by code.
 */
namespace ZalsaZo.DalmeNia.Models
{
    public class EmployeeLeavePolicyModel
    {
        public int? LeavePolicyID { get; set; }
        public string LeavePolicyCode { get; set; }
    }
}
