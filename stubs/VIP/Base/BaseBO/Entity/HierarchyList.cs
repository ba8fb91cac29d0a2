// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): the hierarchy items (of a header, or queried), written from their callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class HierarchyList : VIPBusinessListBase<HierarchyList, Hierarchy>
    {
        public static HierarchyList GetHierarchyList() => FetchAll();
        public static HierarchyList NewHierarchyList() => new HierarchyList();
        public Hierarchy AddNewRec() => AddNew();
    }
}
