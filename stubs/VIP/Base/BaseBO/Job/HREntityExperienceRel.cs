// Stand-in for the ERP framework (VIP.Base.BaseBO.Job): the HREntityExperienceRel business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job
{
    public class HREntityExperienceRel : VIPBusinessBase<HREntityExperienceRel>
    {
        public int HREntityExperienceRelID { get => Get<int>(); set => Set(value); }
        public int? HREntityID { get => Get<int?>(); set => Set(value); }
        public static readonly VIPPropertyInfo<int> HREntityExperienceRelIDProperty = new VIPPropertyInfo<int>("HREntityExperienceRelID");
        public double DurationYears { get => Get<double>(); set => Set(value); }
        public bool Essential { get => Get<bool>(); set => Set(value); }
        public int? ExperienceID { get => Get<int?>(); set => Set(value); }
        public int? ExperienceGainedID { get => Get<int?>(); set => Set(value); }
    }
}
