// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity.ReadOnly): the read-only form of a hierarchy item (same
// rows as the editable one), written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity.ReadOnly
{
    public class Hierarchy : VIPBusinessBase<Hierarchy>
    {
        public int HierarchyID { get => Get<int>(); set => Set(value); }
        public int HierarchyHeaderID { get => Get<int>(); set => Set(value); }
        public string HierarchyCode { get => Get<string>(); set => Set(value); }
    }
}
