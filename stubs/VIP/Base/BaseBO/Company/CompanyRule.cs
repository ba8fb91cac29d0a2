// Stand-in for the ERP framework (VIP.Base.BaseBO.Company): the CompanyRule business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Company
{
    /// <summary>
    /// A company rule; PayPeriodGenItems reads the child pay periods that carry its CompanyRuleID.
    /// </summary>
    public class CompanyRule : VIPBusinessBase<CompanyRule>
    {
        public static readonly VIPPropertyInfo<int> CompanyRuleIDProperty = new VIPPropertyInfo<int>("CompanyRuleID");
        public static readonly VIPPropertyInfo<string> CompanyRuleCodeProperty = new VIPPropertyInfo<string>("CompanyRuleCode");
        public int CompanyRuleID { get => Get<int>(); set => Set(value); }
        public string CompanyRuleCode { get => Get<string>(); set => Set(value); }
        public VIP.NavBarFrameworkUtils.FrameworkCommon.PayPeriodGenList PayPeriodGenItems =>
            Children<VIP.NavBarFrameworkUtils.FrameworkCommon.PayPeriodGenList>("CompanyRuleID");
        public static CompanyRule GetCompanyRule(int id) => Fetch(id);
    }
}
