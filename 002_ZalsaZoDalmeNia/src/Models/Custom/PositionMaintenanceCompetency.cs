namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Sage Africa People API wrapper model.
    /// </summary>
    public class PositionMaintenanceCompetency
    {
        /// <summary>
        /// CompetencyAreaID.
        /// </summary>
        public int CompetencyAreaID { get; set; }

        /// <summary>
        /// Display value for the Lookup : CompetencyArea
        /// </summary>
        public string CompetencyArea { get; set; }

        /// <summary>
        /// CompetencyID.
        /// </summary>
        public int? CompetencyID { get; set; }

        /// <summary>
        /// Display value for the Lookup : Competency
        /// </summary>
        public string Competency { get; set; }

        /// <summary>
        /// SubCompetencyID.
        /// </summary>
        public int? SubCompetencyID { get; set; }

        /// <summary>
        /// Display value for the Lookup : SubCompetency
        /// </summary>
        public string SubCompetency { get; set; }

        /// <summary>
        /// CompetencyWeightPerc.
        /// </summary>
        public int CompetencyWeightPerc { get; set; }

        /// <summary>
        /// CompetencyRatingID.
        /// </summary>
        public int? CompetencyRatingID { get; set; }

        /// <summary>
        /// Display value for the Lookup : CompetencyRating
        /// </summary>
        public string CompetencyRating { get; set; }

        /// <summary>
        /// LevelOfComplexityID.
        /// </summary>
        public int? LevelOfComplexityID { get; set; }

        /// <summary>
        /// Display value for the Lookup : LevelOfComplexity
        /// </summary>
        public string LevelOfComplexity { get; set; }

        /// <summary>
        /// StrategicObjectiveID.
        /// </summary>
        public int? StrategicObjectiveID { get; set; }

        /// <summary>
        /// Display value for the Lookup : StrategicObjective
        /// </summary>
        public string StrategicObjective { get; set; }

        /// <summary>
        /// Code for the Lookup : StrategicObjective
        /// </summary>
        public string StrategicObjectiveCode { get; set; }

        /// <summary>
        /// Display value for the Lookup : BehaviouralIndicator
        /// </summary>
        public string BehaviouralIndicator { get; set; }

        /// <summary>
        /// BehaviouralIndicatorID.
        /// </summary>
        public int? BehaviouralIndicatorID { get; set; }

        /// <summary>
        /// MeasurementID.
        /// </summary>
        public int? MeasurementID { get; set; }

        /// <summary>
        /// Display value for the Lookup : Measurement
        /// </summary>
        public string Measurement { get; set; }

        /// <summary>
        /// Code for the Lookup : Measurement
        /// </summary>
        public string MeasurementCode { get; set; }

        /// <summary>
        /// EvidenceID.
        /// </summary>
        public int? EvidenceID { get; set; }

        /// <summary>
        /// Display value for the Lookup : Evidence
        /// </summary>
        public string Evidence { get; set; }

        /// <summary>
        /// Code for the Lookup : Evidence
        /// </summary>
        public string EvidenceCode { get; set; }

        /// <summary>
        /// TargetID.
        /// </summary>
        public int? TargetID { get; set; }

        /// <summary>
        /// Display value for the Lookup : Target
        /// </summary>
        public string Target { get; set; }

        /// <summary>
        /// Code for the Lookup : Target
        /// </summary>
        public string TargetCode { get; set; }

        /// <summary>
        /// Additional Comment.
        /// </summary>
        public string AdditionalComment { get; set; }

        /// <summary>
        /// Occupational Critical Competency.
        /// </summary>
        public bool OccupationCriticalCompetency { get; set; }
    }
}
