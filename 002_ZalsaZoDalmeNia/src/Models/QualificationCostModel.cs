/*
 * One cost line of a qualification: a cost type given by ID and code, with an optional amount.
 */
namespace ZalsaZo.DalmeNia.Models
{
    public class QualificationCostModel
    {
        public int? EmployeeQualificationCostID { get; set; }

        public int InterventionCostID { get; set; }
        public string InterventionCostCode { get; set; }
        public decimal? Cost { get; set; }
    }
}
