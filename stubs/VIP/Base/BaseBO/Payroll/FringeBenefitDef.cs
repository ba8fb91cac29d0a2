// Stand-in for the ERP framework (VIP.Base.BaseBO.Payroll): a fringe benefit definition of a company, of one fringe benefit type, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Payroll
{
    public class FringeBenefitDef : VIPBusinessBase<FringeBenefitDef>
    {
        public int FringeBenefitDefID { get => Get<int>(); set => Set(value); }
        public string Code { get => Get<string>(); set => Set(value); }
        public int FringeBenefitTypeID { get => Get<int>(); set => Set(value); }
    }
}
