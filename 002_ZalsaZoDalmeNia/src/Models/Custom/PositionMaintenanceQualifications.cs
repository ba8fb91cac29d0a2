namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Sage Africa People API wrapper model.
    /// </summary>
    public class PositionMaintenanceQualifications
    {
        /// <summary>
        /// HREntityQualificationRelationshipID.
        /// </summary>
        public int HREntityQualificationRelationshipID { get; set; }

        /// <summary>
        /// QualificationTypeID.
        /// </summary>
        public int? QualificationTypeID { get; set; }

        /// <summary>
        /// Display value for the Lookup : QualificationType
        /// </summary>
        public string QualificationType { get; set; }

        /// <summary>
        /// QualificationID.
        /// </summary>
        public int QualificationID { get; set; }

        /// <summary>
        /// Display value for the Lookup : Qualification
        /// </summary>
        public string Qualification { get; set; }

        /// <summary>
        /// Points.
        /// </summary>
        public int Points { get; set; }

        /// <summary>
        /// Essential Flag.
        /// </summary>
        public bool Essential { get; set; }
    }
}
