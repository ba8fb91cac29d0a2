// Stand-in for the ERP framework (VIP.Base.BaseBO.Job): the HREntityTaskRel business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job
{
    public class HREntityTaskRel : VIPBusinessBase<HREntityTaskRel>
    {
        public int HREntityTaskRelID { get => Get<int>(); set => Set(value); }
        public int? HREntityID { get => Get<int?>(); set => Set(value); }
        public static readonly VIPPropertyInfo<int> HREntityTaskRelIDProperty = new VIPPropertyInfo<int>("HREntityTaskRelID");
        public int? TaskID { get => Get<int?>(); set => Set(value); }
        public int Points { get => Get<int>(); set => Set(value); }
        public bool Essential { get => Get<bool>(); set => Set(value); }
    }
}
