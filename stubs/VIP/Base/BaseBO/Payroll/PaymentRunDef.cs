// Stand-in for the ERP framework (VIP.Base.BaseBO.Payroll): the payment run definition lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Payroll
{
    public class PaymentRunDef : VIPBusinessBase<PaymentRunDef>
    {
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
    }
}
