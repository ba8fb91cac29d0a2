// Stand-in for the ERP framework (VIP.Base.BaseBO.Company.ReadOnly): the HierarchyHeaderCompanyRel business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Company.ReadOnly
{
    public class HierarchyHeaderCompanyRel : VIPBusinessBase<HierarchyHeaderCompanyRel>, IHierarchyHeaderCompanyRel
    {
        public int HierarchyHeaderCompanyRelID { get => Get<int>(); set => Set(value); }
        public int? HierarchyHeaderID { get => Get<int?>(); set => Set(value); }
    }
}
