// Stand-in for the ERP framework (VIP.Base.BaseBO.Employee): the increase reason lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Employee
{
    public class IncreaseReasonType : VIPBusinessBase<IncreaseReasonType>
    {
        public string Code { get => Get<string>(); set => Set(value); }
        public static IncreaseReasonType GetIncreaseReasonType(int id) => Fetch(id);
    }
}
