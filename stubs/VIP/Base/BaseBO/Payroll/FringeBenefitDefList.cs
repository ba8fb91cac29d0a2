// Stand-in for the ERP framework (VIP.Base.BaseBO.Payroll): the fringe benefit definitions, written from their callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Payroll
{
    public class FringeBenefitDefList : VIPBusinessListBase<FringeBenefitDefList, FringeBenefitDef>
    {
        public static FringeBenefitDefList GetFringeBenefitDefList() => FetchAll();
    }
}
