// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity.ReadOnly): the list of HierarchyHeader, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity.ReadOnly
{
    public class HierarchyHeaderList : VIPBusinessListBase<HierarchyHeaderList, HierarchyHeader>
    {
    }
}
