// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity.ReadOnly): the HierarchyHeader business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity.ReadOnly
{
    public class HierarchyHeader : VIPBusinessBase<HierarchyHeader>
    {
        public int HierarchyHeaderID { get => Get<int>(); set => Set(value); }
        public string Code { get => Get<string>(); set => Set(value); }
    }
}
