// Stand-in for the ERP framework (VIP.Base.BaseBO.Payroll): the remuneration definition header lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Payroll
{
    public class RemunerationDefinitionHeader : VIPBusinessBase<RemunerationDefinitionHeader>
    {
        public string Code { get => Get<string>(); set => Set(value); }
        public static RemunerationDefinitionHeader GetRemunerationDefinitionHeader(int id) => Fetch(id);
    }
}
