// Stand-in for the ERP framework (VIP.NavBarFrameworkUtils.FrameworkCommon): the cache of lookup lists by list name
// ("CompanyList", "GenEntityTypeList", ...), written from its callers. Each call returns the stored rows.
using System;
using System.Linq;
using System.Reflection;
using VIP.Base.BaseCsla;

namespace VIP.NavBarFrameworkUtils.FrameworkCommon
{
    public static class FrameworkCache
    {
        /// <summary>The list type of that name (the read-only one first), filled with every stored row; null when no such list.</summary>
        public static object GetCache(string listName)
        {
            var type = typeof(FrameworkCache).Assembly.GetTypes()
                .Where(t => t.Name == listName && !t.IsAbstract && typeof(VIPBusinessListCommon).IsAssignableFrom(t))
                .OrderBy(t => t.Namespace.EndsWith(".ReadOnly") ? 0 : 1)
                .FirstOrDefault();
            var fetch = type?.GetMethod("FetchAll", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            return fetch?.Invoke(null, new object[] { null });
        }
    }
}
