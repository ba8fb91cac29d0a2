// Stand-in for the ERP framework (VIP.Base.BaseBO.Job): the HREntityPriorLearningRel business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job
{
    public class HREntityPriorLearningRel : VIPBusinessBase<HREntityPriorLearningRel>
    {
        public int HREntityPriorLearningRelID { get => Get<int>(); set => Set(value); }
        public int? HREntityID { get => Get<int?>(); set => Set(value); }
        public static readonly VIPPropertyInfo<int> HREntityPriorLearningRelIDProperty = new VIPPropertyInfo<int>("HREntityPriorLearningRelID");
        public int Points { get => Get<int>(); set => Set(value); }
        public bool Essential { get => Get<bool>(); set => Set(value); }
        public int PriorLearningDictionaryID { get => Get<int>(); set => Set(value); }
        public int? PriorLearningTypeID { get => Get<int?>(); set => Set(value); }
    }
}
