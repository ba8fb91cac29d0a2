/*
 * Carries payslip line amounts for one employee, keyed by PayrollBaseModel. Each line names a pay
 * run definition and a payroll definition by ID and code, with a line type, an optional amount, a
 * pro rata flag and its own CreateLine flag.
 */
using System.Collections.Generic;

namespace ZalsaZo.DalmeNia.Models
{
    public class PayslipLineEmployeeModel : PayrollBaseModel
    {
        public List<PayslipLineAmountModel> LineAmounts { get; set; }
    }

    public class PayslipLineAmountModel
    {

        /// <summary>
        /// PaymentRunDef - Cannot use numbers as Codes!
        /// </summary>
        public int PayRunDefinitionID { get; set; }

        public string PayRunDefinitionCode { get; set; }

        public int LineType { get; set; }

        public int PayrollDefinitionID { get; set; }

        public string PayrollDefinitionCode { get; set; }

        public decimal? Amount { get; set; }

        public bool? IsProRata { get; set; }

        public bool CreateLine { get; set; }
    }
}
