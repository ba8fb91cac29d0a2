using System;

namespace ZalsaZo.DalmeNia.Models
{
    /// <summary>
    /// All flags and IDs are nullable, so leaving one unset does not send false or 0.
    /// </summary>
    public class EmployeeTaxModel
    {
        public bool? LegallyRetiredforTaxPurpose { get; set; }
        public bool? ForeignIncome { get; set; }
        public int? TaxStatusID { get; set; }
        public string TaxStatusCode { get; set; }
        public DateTime? TaxStartDate { get; set; }
        public string TaxCalculation { get; set; }

        /// <summary>
        /// Direct Instruction number. If Tax Calculation is not "DIRECTIVE", this value will be ignored.
        /// </summary>
        public string DirectiveNumber { get; set; }
        /// <summary>
        /// Like DirectiveNumber, these directive values apply only when TaxCalculation is
        /// DIRECTIVE.
        /// </summary>
        public decimal? DirectivePercentage { get; set; }
        public decimal? DirectiveTaxAmount { get; set; }
        public decimal? DeemedRemuneration { get; set; }
        /// <summary>
        /// Free string values with no type check.
        /// </summary>
        public string UseTaxValue1 { get; set; }
        public string UseTaxValue2 { get; set; }
    }
}
