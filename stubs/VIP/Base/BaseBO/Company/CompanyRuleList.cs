// Stand-in for the ERP framework (VIP.Base.BaseBO.Company): the company rules, written from their callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Company
{
    public class CompanyRuleList : VIPBusinessListBase<CompanyRuleList, CompanyRule>
    {
    }
}
