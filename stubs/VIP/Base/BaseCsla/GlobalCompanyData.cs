// Stand-in for the ERP framework (VIP.Base.BaseCsla): the company data of a company rule, read from the stored pay
// periods; written from its callers.
using System.Linq;

namespace VIP.Base.BaseCsla
{
    public class GlobalCompanyData
    {
        public GlobalCompanyData(int companyRuleID)
        {
            CompanyRuleID = companyRuleID;
        }

        public int CompanyRuleID { get; }

        /// <summary>The company rule's live pay period (status L); 0 when it has none.</summary>
        public int ActivePeriodID =>
            VIPStore.Rows("PayPeriodGen", r => VIPStore.AreEqual(r.Value("CompanyRuleID"), CompanyRuleID) && VIPStore.AreEqual(r.Value("PeriodStatus"), "L"))
                .Select(r => (int)VIPStore.ConvertTo(r.Value("PayPeriodGenID"), typeof(int))).LastOrDefault();
    }
}
