// Stand-in for the ERP framework (VIP.Base.BaseBO.Company.ReadOnly): a company rule (payroll) read-only, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Company.ReadOnly
{
    public class CompanyRule : VIPBusinessBase<CompanyRule>
    {
        public int CompanyRuleID { get => Get<int>(); set => Set(value); }
        public int CompanyID { get => Get<int>(); set => Set(value); }
        public string CompanyRuleCode { get => Get<string>(); set => Set(value); }
        public PayPeriodGenList PayPeriodGenItems => Children<PayPeriodGenList>("CompanyRuleID");
    }
}
