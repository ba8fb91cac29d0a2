// Stand-in for the ERP framework (VIP.Base.BaseBO.Company.ReadOnly): the pay periods of a company rule, written from their callers.
using System.Linq;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Company.ReadOnly
{
    public class PayPeriodGenList : VIPBusinessListBase<PayPeriodGenList, PayPeriodGen>
    {
        /// <summary>The company rule's period whose status is L (live), or null.</summary>
        public PayPeriodGen GetLivePeriod(int companyRuleID) =>
            this.LastOrDefault(p => p.CompanyRuleID == companyRuleID && p.PeriodStatus == "L");
    }
}
