// Stand-in for the ERP framework (VIP.Base.BaseBO.Company.ReadOnly): the Company business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Company.ReadOnly
{
    public class Company : VIPBusinessBase<Company>
    {
        public int CompanyID { get => Get<int>(); set => Set(value); }
        public string CompanyCode { get => Get<string>(); set => Set(value); }
        /// <summary>The hierarchy headers linked to this company (the stored links with its CompanyID).</summary>
        public HierarchyHeaderCompanyRelList GetHierarchyHeaderCompanyRelItems() =>
            HierarchyHeaderCompanyRelList.FetchAll(r => VIPStore.AreEqual(r.Value("CompanyID"), CompanyID));
    }
}
