// Stand-in for the ERP framework (VIP.Base.BaseBO.Leave): the leave policy lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Leave
{
    public class LeavePolicy : VIPBusinessBase<LeavePolicy>
    {
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
        public string Code { get => Get<string>(); set => Set(value); }
        public static LeavePolicy GetLeavePolicy(int id) => Fetch(id);
    }
}
