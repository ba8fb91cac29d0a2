namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Sage Africa People API wrapper model.
    /// </summary>
    public class PositionMaintenanceExperience
    {
        /// <summary>
        /// HREntityExperienceRelationshipID.
        /// </summary>
        public int HREntityExperienceRelationshipID { get; set; }

        /// <summary>
        /// ExperienceID.
        /// </summary>
        public int? ExperienceID { get; set; }

        /// <summary>
        /// Display value for the Lookup : Experience
        /// </summary>
        public string Experience { get; set; }
        /// <summary>
        /// ExperienceGained
        /// </summary>
        public int? ExperienceGainedID { get; set; }

        /// <summary>
        /// Display value for the Lookup : ExperienceGained
        /// </summary>
        public string ExperienceGained { get; set; }

        /// <summary>
        /// DurationYears.
        /// </summary>
        public double DurationYears { get; set; }

        /// <summary>
        /// Essential Flag.
        /// </summary>
        public bool Essential { get; set; }
    }
}
