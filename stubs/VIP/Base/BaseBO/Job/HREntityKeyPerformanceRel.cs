// Stand-in for the ERP framework (VIP.Base.BaseBO.Job): the HREntityKeyPerformanceRel business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job
{
    public class HREntityKeyPerformanceRel : VIPBusinessBase<HREntityKeyPerformanceRel>
    {
        public int HREntityKeyPerformanceRelID { get => Get<int>(); set => Set(value); }
        public int? HREntityID { get => Get<int?>(); set => Set(value); }
        public int KeyPerformanceAreaID { get => Get<int>(); set => Set(value); }
        public int? KeyPerformanceIndicatorID { get => Get<int?>(); set => Set(value); }
        public int? SubKeyPerformanceIndicatorID { get => Get<int?>(); set => Set(value); }
        public int? KeyPerformanceRatingID { get => Get<int?>(); set => Set(value); }
        public int? KeyPerformanceWeightPerc { get => Get<int?>(); set => Set(value); }
        public int? StrategicObjectiveDetailID { get => Get<int?>(); set => Set(value); }
        public string RequiredBehaviour { get => Get<string>(); set => Set(value); }
        public int? RequiredBehaviourDetailID { get => Get<int?>(); set => Set(value); }
        public string Measurement { get => Get<string>(); set => Set(value); }
        public int? MeasurementDetailID { get => Get<int?>(); set => Set(value); }
        public string Evidence { get => Get<string>(); set => Set(value); }
        public int? EvidenceDetailID { get => Get<int?>(); set => Set(value); }
        public int? TargetDetailID { get => Get<int?>(); set => Set(value); }
        public string StrategicObjective { get => Get<string>(); set => Set(value); }
        public string Target { get => Get<string>(); set => Set(value); }
        public string Comments { get => Get<string>(); set => Set(value); }
    }
}
