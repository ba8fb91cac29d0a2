/*
 * Carries transaction code unit lines for one employee, keyed by PayrollBaseModel. Each line names
 * a pay run definition and a transaction code by ID and code, with an optional work date, units,
 * rates, an input amount, a job cost code and a note.
 */
using System.Collections.Generic;

namespace ZalsaZo.DalmeNia.Models
{
    public class PayslipTransactionCodeEmployeeModel : PayrollBaseModel
    {

        public List<PayslipTransactionCodeLineModel> UnitLines { get; set; }


        /// <summary>
        /// The constructor starts UnitLines as an empty list, so lines can be added without a null
        /// check.
        /// </summary>
        public PayslipTransactionCodeEmployeeModel()
        {
            UnitLines = new List<PayslipTransactionCodeLineModel>();
        }

    }

    public class PayslipTransactionCodeLineModel
    {

        public int PayRunDefinitionID { get; set; }

        public string PayRunDefinitionCode { get; set; }

        public int TransactionCodeID { get; set; }

        public string TransactionCode { get; set; }

        public System.DateTime? DateWorked { get; set; }

        public decimal Units { get; set; }

        public decimal? Rate { get; set; }

        public decimal? ChargeOutRate { get; set; }

        public decimal? InputAmount { get; set; }

        public string JobCostCode { get; set; }

        public string Note { get; set; }
    }
}
