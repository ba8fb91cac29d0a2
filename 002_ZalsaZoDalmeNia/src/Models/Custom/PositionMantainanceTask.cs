namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Sage Africa People API wrapper model.
    /// </summary>
    public class PositionMantainanceTask
    {
        /// <summary>
        /// HREntityTaskRelationshipID.
        /// </summary>
        public int HREntityTaskRelationshipID { get; set; }

        /// <summary>
        /// TaskID.
        /// </summary>
        public int? TaskID { get; set; }

        /// <summary>
        /// Display value for the Lookup : Task
        /// </summary>
        public string Task { get; set; }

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
