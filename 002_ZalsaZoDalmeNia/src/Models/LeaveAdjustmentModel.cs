/*
 * Describes one leave balance adjustment: the company and employee by ID or code, the leave
 * definition by ID or code, a decimal amount, a note and an override flag.
 */
namespace ZalsaZo.DalmeNia.Models
{
    public class LeaveAdjustmentModel : APIBaseModel
    {
        public string CompanyCode { get; set; }
        public int CompanyID { get; set; }
        public string CompanyRuleCode { get; set; }
        public int EmployeeID { get; set; }
        public string EmployeeCode { get; set; }
        public int LeaveDefinitionID { get; set; }
        public string LeaveDefinitionCode { get; set; }
        public decimal Adjustment { get; set; }
        public string Note { get; set; }
        public bool Override { get; set; }
    }
}
