// Stand-in for the ERP framework (VIP.Base.BaseBO.Job): the HREntityComponentRel business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job
{
    public class HREntityComponentRel : VIPBusinessBase<HREntityComponentRel>
    {
        public int HREntityComponentRelID { get => Get<int>(); set => Set(value); }
        public int? HREntityID { get => Get<int?>(); set => Set(value); }
        public static readonly VIPPropertyInfo<int> HREntityComponentRelIDProperty = new VIPPropertyInfo<int>("HREntityComponentRelID");
        public int ComponentID { get => Get<int>(); set => Set(value); }
        public int ComponentTypeID { get => Get<int>(); set => Set(value); }
        public decimal ComponentMinimum { get => Get<decimal>(); set => Set(value); }
        public decimal ComponentMiddle { get => Get<decimal>(); set => Set(value); }
        public decimal ComponentMaximum { get => Get<decimal>(); set => Set(value); }
        public decimal MarketMinimum { get => Get<decimal>(); set => Set(value); }
        public decimal MarketMiddle { get => Get<decimal>(); set => Set(value); }
        public decimal MarketMaximum { get => Get<decimal>(); set => Set(value); }
    }
}
