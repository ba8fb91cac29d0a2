// Stand-in for the ERP framework (VIP.Base.BaseBO.Payroll): a fringe benefit type (for example MOTVEH, use of a motor vehicle), written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Payroll
{
    public class FringeBenefitType : VIPBusinessBase<FringeBenefitType>
    {
        public int FringeBenefitTypeID { get => Get<int>(); set => Set(value); }
        public string Code { get => Get<string>(); set => Set(value); }
    }
}
