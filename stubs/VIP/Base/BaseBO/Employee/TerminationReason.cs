// Stand-in for the ERP framework (VIP.Base.BaseBO.Employee): the termination reason lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Employee
{
    public class TerminationReason : VIPBusinessBase<TerminationReason>
    {
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
        public string Code { get => Get<string>(); set => Set(value); }
        public static TerminationReason GetTerminationReason(int id) => Fetch(id);
    }
}
