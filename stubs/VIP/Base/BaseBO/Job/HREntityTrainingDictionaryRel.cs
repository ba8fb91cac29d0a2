// Stand-in for the ERP framework (VIP.Base.BaseBO.Job): the HREntityTrainingDictionaryRel business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job
{
    public class HREntityTrainingDictionaryRel : VIPBusinessBase<HREntityTrainingDictionaryRel>
    {
        public int HREntityTrainingDictionaryRelID { get => Get<int>(); set => Set(value); }
        public int? HREntityID { get => Get<int?>(); set => Set(value); }
        public static readonly VIPPropertyInfo<int> HREntityTrainingDictionaryRelIDProperty = new VIPPropertyInfo<int>("HREntityTrainingDictionaryRelID");
        public int Points { get => Get<int>(); set => Set(value); }
        public bool Essential { get => Get<bool>(); set => Set(value); }
        public int TrainingDictionaryID { get => Get<int>(); set => Set(value); }
        public int TrainingTypeID { get => Get<int>(); set => Set(value); }
    }
}
