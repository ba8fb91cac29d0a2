// Stand-in for the ERP framework (VIP.Base.BaseBO.Company.ReadOnly): a generated pay period of a company rule, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Company.ReadOnly
{
    public class PayPeriodGen : VIPBusinessBase<PayPeriodGen>
    {
        public int PayPeriodGenID { get => Get<int>(); set => Set(value); }
        public int CompanyRuleID { get => Get<int>(); set => Set(value); }
        /// <summary>L marks the live period.</summary>
        public string PeriodStatus { get => Get<string>(); set => Set(value); }
        public string CaptureStatus { get => Get<string>(); set => Set(value); }
        public PayRunList PayRunItems => Children<PayRunList>("PayPeriodGenID");
        public PayRunList GetPayRunItems() => PayRunItems;
    }
}
