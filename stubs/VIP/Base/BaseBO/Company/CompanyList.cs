// Stand-in for the ERP framework (VIP.Base.BaseBO.Company): the companies, written from their callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Company
{
    public class CompanyList : VIPBusinessListBase<CompanyList, Company>
    {
    }
}
