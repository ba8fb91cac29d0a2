// Stand-in for the ERP framework (VIP.Base.BaseBO.Job): the HREntityHierarchyRel business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job
{
    public class HREntityHierarchyRel : VIPBusinessBase<HREntityHierarchyRel>
    {
        public int HREntityHierarchyRelID { get => Get<int>(); set => Set(value); }
        public int? HREntityID { get => Get<int?>(); set => Set(value); }
        public static readonly VIPPropertyInfo<int> HREntityHierarchyRelIDProperty = new VIPPropertyInfo<int>("HREntityHierarchyRelID");
        public int? HierarchyID { get => Get<int?>(); set => Set(value); }
        public int? HierarchyHeaderID { get => Get<int?>(); set => Set(value); }
        public int? HierarchyHeaderCompanyRelID { get => Get<int?>(); set => Set(value); }
        public string HierarchyHeaderLongDescription { get => Get<string>(); set => Set(value); }
    }
}
