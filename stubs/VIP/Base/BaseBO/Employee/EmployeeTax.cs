// Stand-in for the ERP framework (VIP.Base.BaseBO.Employee): an employee's tax set-up, written from its callers.
using System;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Employee
{
    /// <summary>
    /// An employee's tax set-up fields, such as tax status, start date, directive values and deemed
    /// remuneration.
    /// </summary>
    public class EmployeeTax : VIPBusinessBase<EmployeeTax>
    {
        public int TaxStatusID { get => Get<int>(); set => Set(value); }
        public bool? LegallyRetiredforTaxPurpose { get => Get<bool?>(); set => Set(value); }
        public bool? ForeignIncome { get => Get<bool?>(); set => Set(value); }
        public DateTime? TaxStartDate { get => Get<DateTime?>(); set => Set(value); }
        public string TaxCalculation { get => Get<string>(); set => Set(value); }
        public string DirectiveNumber { get => Get<string>(); set => Set(value); }
        public decimal? DirectivePercentage { get => Get<decimal?>(); set => Set(value); }
        public decimal? DirectiveTaxAmount { get => Get<decimal?>(); set => Set(value); }
        public decimal? DeemedRemuneration { get => Get<decimal?>(); set => Set(value); }
        public string UseTaxValue1 { get => Get<string>(); set => Set(value); }
        public string UseTaxValue2 { get => Get<string>(); set => Set(value); }
    }
}
