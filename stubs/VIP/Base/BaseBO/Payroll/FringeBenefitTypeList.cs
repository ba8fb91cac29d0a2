// Stand-in for the ERP framework (VIP.Base.BaseBO.Payroll): the fringe benefit types, written from their callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Payroll
{
    public class FringeBenefitTypeList : VIPBusinessListBase<FringeBenefitTypeList, FringeBenefitType>
    {
        public static FringeBenefitTypeList GetFringeBenefitTypeList() => FetchAll();
    }
}
