// Stand-in for the ERP framework (VIP.Base.BaseBO.Payroll): the CPF policy lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Payroll
{
    public class CPFPolicy : VIPBusinessBase<CPFPolicy>
    {
        public string Code { get => Get<string>(); set => Set(value); }
        public static CPFPolicy GetCPFPolicy(int id) => Fetch(id);
    }
}
