// Stand-in for the ERP framework (VIP.Base.BaseBO.Company.ReadOnly): the read-only company rules, written from their callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Company.ReadOnly
{
    public class CompanyRuleList : VIPBusinessListBase<CompanyRuleList, CompanyRule>
    {
    }
}
