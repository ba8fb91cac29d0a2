// Stand-in for the ERP framework (VIP.Base.BaseBO.Payroll): the pay run definitions, written from their callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Payroll
{
    public class PayRunDefList : VIPBusinessListBase<PayRunDefList, PayRunDef>
    {
        /// <summary>The stored definitions that match a SQL where clause (the order is not applied).</summary>
        public static PayRunDefList GetPayRunDefList(string where, string orderBy) => FetchWhere(where);
    }
}
