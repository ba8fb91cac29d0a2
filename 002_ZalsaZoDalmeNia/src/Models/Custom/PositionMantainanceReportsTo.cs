namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Sage Africa People API wrapper model.
    /// </summary>
    public class PositionMantainanceReportsTo
    {
        /// <summary>
        /// HREntityReportsToRelationshipID.
        /// </summary>
        public int HREntityReportsToRelationshipID { get; set; }

        /// <summary>
        /// ReportsToPositionID.
        /// </summary>
        public int ReportsToPositionID { get; set; }

        /// <summary>
        /// Display value for the Lookup : ReportsToPosition
        /// </summary>
        public string ReportsToPosition { get; set; }
        /// <summary>
        /// Display value for the Lookup : ReportsToEmployee
        /// </summary>
        public string ReportsToEmployee { get; set; }

        /// <summary>
        /// Priority value property.
        /// </summary>
        public int Priority { get; set; }

        /// <summary>
        /// Display value for the Lookup : Relationship
        /// </summary>
        public string Relationship { get; set; }

        /// <summary>
        /// Display member for the Relationship.
        /// </summary>
        public string RelationshipDisplayMember { get; set; }
    }
}
