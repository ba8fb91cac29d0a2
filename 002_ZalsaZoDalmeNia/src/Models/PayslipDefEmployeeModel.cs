/*
 * Carries payslip definition lines for one employee, keyed by PayrollBaseModel. Each line names a
 * pay run definition and a payroll definition by ID and code, with a line type, a fixed amount and
 * an optional balance. It also holds a note, a reference, status and entry codes, and a package
 * flag.
 */
using System.Collections.Generic;

namespace ZalsaZo.DalmeNia.Models
{
    public class PayslipDefEmployeeModel: PayrollBaseModel
    {

        public List<PayslipDefLineModel> DefinitionLines { get; set; }
    }

    public class PayslipDefLineModel
    {

        /// <summary>
        /// PaymentRunDef - Cannot use numbers as Codes!
        /// </summary>
        public int PayRunDefinitionID { get; set; }

        public string PayRunDefinitionCode { get; set; }

        public int LineType { get; set; }

        public int PayrollDefinitionID { get; set; }

        public string PayrollDefinitionCode { get; set; }

        public decimal FixedAmount { get; set; }

        public decimal? Balance { get; set; }

        public string Note { get; set; }

        public string Reference { get; set; }

        public string EmpCalculationStatusCode { get; set; }

        public string CalculationEntryCode { get; set; }

        public bool IncludeInPackage { get; set; }
    }
}
