// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity.ReadOnly): the read-only hierarchy items, a collection of
// Hierarchy (the callers cast it to Collection<Hierarchy>), written from its callers.
using System.Collections.ObjectModel;
using System.Linq;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity.ReadOnly
{
    public class HierarchyList : Collection<Hierarchy>
    {
        /// <summary>Every stored hierarchy item.</summary>
        public static HierarchyList GetHierarchyList()
        {
            var list = new HierarchyList();
            foreach (var item in Hierarchy.FetchWhere(r => true)) list.Add(item);
            return list;
        }

        /// <summary>The items of this list under one hierarchy header.</summary>
        public HierarchyList GetByHierarchyHeaderID(int hierarchyHeaderID)
        {
            var list = new HierarchyList();
            foreach (var item in this.Where(h => h.HierarchyHeaderID == hierarchyHeaderID)) list.Add(item);
            return list;
        }

        /// <summary>The item of this list with the hierarchy code, or null.</summary>
        public Hierarchy GetByCode(string code) => this.FirstOrDefault(h => VIPStore.AreEqual(h.HierarchyCode, code));

        /// <summary>The item of this list with the key, or null.</summary>
        public Hierarchy GetByKey(object key) => key == null ? null : this.FirstOrDefault(h => VIPStore.AreEqual(h.HierarchyID, key));

        /// <summary>The item with the key when one is given (above zero), else the item whose code property holds the code.</summary>
        public Hierarchy GetByKeyOrCode(int? key, string code, string codePropertyName = "HierarchyCode") =>
            key.HasValue && key.Value > 0 ? GetByKey(key.Value)
            : code == null ? null : this.FirstOrDefault(h => VIPStore.AreEqual(h.GetRealPropertyValue(codePropertyName), code));
    }
}
