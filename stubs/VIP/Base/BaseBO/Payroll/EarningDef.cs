// Stand-in for the ERP framework (VIP.Base.BaseBO.Payroll): the EarningDef business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Payroll
{
    public class EarningDef : VIPBusinessBase<EarningDef>
    {
        public int EarningDefID { get => Get<int>(); set => Set(value); }
        public static readonly VIPPropertyInfo<string> DefCodeProperty = new VIPPropertyInfo<string>("DefCode");
        public string DefCode { get => Get<string>(); set => Set(value); }
    }
}
