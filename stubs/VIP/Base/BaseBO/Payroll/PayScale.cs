// Stand-in for the ERP framework (VIP.Base.BaseBO.Payroll): the PayScale business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Payroll
{
    public class PayScale : VIPBusinessBase<PayScale>
    {
        public int PayScaleID { get => Get<int>(); set => Set(value); }
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
        public string Code { get => Get<string>(); set => Set(value); }
    }
}
