// Stand-in for the ERP framework (VIP.Base.BaseBO.Job): the KeyPerformanceIndicator business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job
{
    public class KeyPerformanceIndicator : VIPBusinessBase<KeyPerformanceIndicator>
    {
        public int KeyPerformanceIndicatorID { get => Get<int>(); set => Set(value); }
        public string Code { get => Get<string>(); set => Set(value); }
    }
}
