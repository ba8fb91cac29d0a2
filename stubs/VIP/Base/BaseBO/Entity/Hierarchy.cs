// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): a hierarchy item under a hierarchy header, written from
// its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class Hierarchy : VIPBusinessBase<Hierarchy>
    {
        public static readonly VIPPropertyInfo<string> HierarchyCodeProperty = new VIPPropertyInfo<string>("HierarchyCode");
        public int HierarchyID { get => Get<int>(); set => Set(value); }
        public int HierarchyHeaderID { get => Get<int>(); set => Set(value); }
        public string HierarchyCode { get => Get<string>(); set => Set(value); }
        /// <summary>The stored item; for an ID that matches no row, an empty item, as the callers expect.</summary>
        public static Hierarchy GetHierarchy(int id) => Fetch(id) ?? New();
        public string HierarchyName { get => Get<string>(); set => Set(value); }
        public bool CostCentre { get => Get<bool>(); set => Set(value); }
        public bool CanLink { get => Get<bool>(); set => Set(value); }
        public int? GenEntityID { get => Get<int?>(); set => Set(value); }
        public string Status { get => Get<string>(); set => Set(value); }
        public string Comment { get => Get<string>(); set => Set(value); }
        public static Hierarchy NewHierarchy() => New();
    }
}
