namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Sage Africa People API wrapper model.
    /// </summary>
    public class PositionMaintenanceKeyPerformance
    {
        /// <summary>
        /// KeyPerformanceAreaID.
        /// </summary>
        public int KeyPerformanceAreaID { get; set; }

        /// <summary>
        /// Display value for the Lookup : KeyPerformanceArea
        /// </summary>
        public string KeyPerformanceArea { get; set; }

        /// <summary>
        /// KeyPerformanceIndicatorID.
        /// </summary>
        public int? KeyPerformanceIndicatorID { get; set; }

        /// <summary>
        /// Display value for the Lookup : KeyPerformanceIndicator
        /// </summary>
        public string KeyPerformanceIndicator { get; set; }

        /// <summary>
        /// KeyPerformanceSubIndicatorID.
        /// </summary>
        public int? KeyPerformanceSubIndicatorID { get; set; }

        /// <summary>
        /// Display value for the Lookup : KeyPerformanceSubIndicator
        /// </summary>
        public string KeyPerformanceSubIndicator { get; set; }

        /// <summary>
        /// KeyPerformanceWeightPerc.
        /// </summary>
        public int? KeyPerformanceWeightPerc { get; set; }

        /// <summary>
        /// KeyPerformanceRatingID.
        /// </summary>
        public int? KeyPerformanceRatingID { get; set; }

        /// <summary>
        /// Display value for the Lookup : KeyPerformanceRating
        /// </summary>
        public string KeyPerformanceRating { get; set; }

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
        /// BehaviouralIndicatorID.
        /// </summary>
        public int? BehaviouralIndicatorID { get; set; }

        /// <summary>
        /// Display value for the Lookup : BehaviouralIndicator
        /// </summary>
        public string BehaviouralIndicator { get; set; }

        /// <summary>
        /// Code for the Lookup : BehaviouralIndicator
        /// </summary>
        public string BehaviouralIndicatorCode { get; set; }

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
        /// Code for the Lookup : Evidence
        /// </summary>
        public string EvidenceCode { get; set; }

        /// <summary>
        /// Display value for the Lookup : Evidence
        /// </summary>
        public string Evidence { get; set; }

        /// <summary>
        /// TargetID.
        /// </summary>
        public int? TargetID { get; set; }

        /// <summary>
        /// Code for the Lookup : Target
        /// </summary>
        public string TargetCode { get; set; }

        /// <summary>
        /// Display value for the Lookup : Target
        /// </summary>
        public string Target { get; set; }

        /// <summary>
        /// Additional Comment.
        /// </summary>
        public string AdditionalComment { get; set; }
    }
}
