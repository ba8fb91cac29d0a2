// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity.ReadOnly): a read-only list of general entities, written
// from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity.ReadOnly
{
    public class GenEntityList : VIPBusinessListBase<GenEntityList, GenEntity>
    {
        /// <summary>The entities that match an SQL where clause (the order is the stored order).</summary>
        public static GenEntityList GetGenEntityList(string sqlWhere, string orderBy) => FetchWhere(sqlWhere);
    }
}
