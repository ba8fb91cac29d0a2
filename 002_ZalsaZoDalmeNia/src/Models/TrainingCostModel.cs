/*
 * One cost line of a training record: a cost type given by ID and code, with an optional amount.
 */
namespace ZalsaZo.DalmeNia.Models
{
    public class TrainingCostModel
    {
        public int? EmployeeTrainingCostID { get; set; }

        public int InterventionCostID { get; set; }
        public string InterventionCostCode { get; set; }
        public decimal? Cost { get; set; }
    }
}
