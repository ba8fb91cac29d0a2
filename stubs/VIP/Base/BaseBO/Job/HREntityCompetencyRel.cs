// Stand-in for the ERP framework (VIP.Base.BaseBO.Job): the HREntityCompetencyRel business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job
{
    public class HREntityCompetencyRel : VIPBusinessBase<HREntityCompetencyRel>
    {
        public int HREntityCompetencyRelID { get => Get<int>(); set => Set(value); }
        public int? HREntityID { get => Get<int?>(); set => Set(value); }
        public int CompetencyAreaID { get => Get<int>(); set => Set(value); }
        public int? CompetencyID { get => Get<int?>(); set => Set(value); }
        public int? SubCompetencyID { get => Get<int?>(); set => Set(value); }
        public int CompetencyWeightPerc { get => Get<int>(); set => Set(value); }
        public int? CompetencyRatingID { get => Get<int?>(); set => Set(value); }
        public int? LevelOfComplexityID { get => Get<int?>(); set => Set(value); }
        public string StrategicObjective { get => Get<string>(); set => Set(value); }
        public int? StrategicObjectiveDetailID { get => Get<int?>(); set => Set(value); }
        public string RequiredBehaviour { get => Get<string>(); set => Set(value); }
        public int? RequiredBehaviourDetailID { get => Get<int?>(); set => Set(value); }
        public string Measurement { get => Get<string>(); set => Set(value); }
        public int? MeasurementDetailID { get => Get<int?>(); set => Set(value); }
        public string Evidence { get => Get<string>(); set => Set(value); }
        public int? EvidenceDetailID { get => Get<int?>(); set => Set(value); }
        public string Target { get => Get<string>(); set => Set(value); }
        public int? TargetDetailID { get => Get<int?>(); set => Set(value); }
        public string Comments { get => Get<string>(); set => Set(value); }
        public bool OccupationCriticalCompetencyFlag { get => Get<bool>(); set => Set(value); }
    }
}
