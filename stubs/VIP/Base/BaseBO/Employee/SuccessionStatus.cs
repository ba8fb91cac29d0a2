// Stand-in for the ERP framework (VIP.Base.BaseBO.Employee): the SuccessionStatus business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Employee
{
    public class SuccessionStatus : VIPBusinessBase<SuccessionStatus>
    {
        public int SuccessionStatusID { get => Get<int>(); set => Set(value); }
        public string Code { get => Get<string>(); set => Set(value); }
    }
}
