// Stand-in for the ERP framework (VIP.Base.BaseBO.Common): CacheUpdate, which refreshes the cached lookup lists that
// changed, written from its callers. The store's CacheUpdate rows (ListName, LastUpdated) say when each list last
// changed; a refresh records that time in the row's RefreshedOn.
using System;
using System.Collections.Generic;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Common
{
    public static class CacheUpdate
    {
        /// <summary>Refreshes every list that changed since its last refresh; true when any was refreshed.</summary>
        public static bool CheckAndUpdateCache(out List<string> refreshedLists)
        {
            refreshedLists = new List<string>();
            foreach (var row in VIPStore.Rows("CacheUpdate"))
            {
                lock (row)
                {
                    var changed = row.Value("LastUpdated");
                    var refreshed = row.Value("RefreshedOn");
                    if (changed != null && (refreshed == null || Convert.ToDateTime(changed) > Convert.ToDateTime(refreshed)))
                    {
                        row["RefreshedOn"] = changed;
                        refreshedLists.Add(Convert.ToString(row.Value("ListName")));
                    }
                }
            }
            return refreshedLists.Count > 0;
        }
    }
}
