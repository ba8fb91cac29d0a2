// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): the hierarchy headers, written from their callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class HierarchyHeaderList : VIPBusinessListBase<HierarchyHeaderList, HierarchyHeader>
    {
        public static HierarchyHeaderList GetHierarchyHeaderList() => FetchAll();
    }
}
