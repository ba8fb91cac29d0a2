// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): the hierarchy header, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class HierarchyHeader : VIPBusinessBase<HierarchyHeader>
    {
        public int HierarchyHeaderID { get => Get<int>(); set => Set(value); }
        public string Code { get => Get<string>(); set => Set(value); }
        /// <summary>The stored header; for an ID that matches no row, an empty header (Code null), as the callers expect.</summary>
        public static HierarchyHeader GetHierarchyHeader(int id) => Fetch(id) ?? New();
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
        public string ShortDescription { get => Get<string>(); set => Set(value); }
        public string LongDescription { get => Get<string>(); set => Set(value); }
        public string Comment { get => Get<string>(); set => Set(value); }
        public bool GeographicLocation { get => Get<bool>(); set => Set(value); }
        public string Status { get => Get<string>(); set => Set(value); }
        /// <summary>The header's items, saved with the header.</summary>
        public HierarchyList HierarchyItems => Children<HierarchyList>("HierarchyHeaderID");
        public static HierarchyHeader NewHierarchyHeader() => New();
    }
}
