// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): the cached entity lookup lists, each a fresh read of the
// stored rows, written from its callers.
namespace VIP.Base.BaseBO.Entity
{
    public static class StaticCSLAObjects
    {
        public static CountryList CountryParameters => CountryList.FetchAll();
        public static ReadOnly.HierarchyList HierarchyParameters => ReadOnly.HierarchyList.GetHierarchyList();
        public static VIP.Base.BaseBO.Entity.DisabilityTypeList DisabilityTypeParameters => VIP.Base.BaseBO.Entity.DisabilityTypeList.FetchAll();
        public static VIP.Base.BaseBO.Entity.ReadOnly.HierarchyHeaderList HierarchyHeaderParameters => VIP.Base.BaseBO.Entity.ReadOnly.HierarchyHeaderList.FetchAll();
    }
}
