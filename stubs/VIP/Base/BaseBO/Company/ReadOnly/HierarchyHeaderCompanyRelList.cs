// Stand-in for the ERP framework (VIP.Base.BaseBO.Company.ReadOnly): the list of HierarchyHeaderCompanyRel, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Company.ReadOnly
{
    public class HierarchyHeaderCompanyRelList : VIPBusinessListBase<HierarchyHeaderCompanyRelList, HierarchyHeaderCompanyRel>
    {
    }
}
