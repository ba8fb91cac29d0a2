namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Sage Africa People API wrapper model.
    /// </summary>
    public class PositionMaintenanceAffiliationsMemberships
    {
        /// <summary>
        /// HREntityAffiliationsMemRelationshipID.
        /// </summary>
        public int HREntityAffiliationsMemRelationshipID { get; set; }

        /// <summary>
        /// Display value for the Lookup : AffiliationsMembershipType
        /// </summary>
        public string AffiliationsMembershipType { get; set; }

        /// <summary>
        /// AffiliationsMembershipTypeID.
        /// </summary>
        public int AffiliationsMembershipTypeID { get; set; }

        /// <summary>
        /// AffiliationsMembershipBodyID.
        /// </summary>
        public int AffiliationsMembershipBodyID { get; set; }

        /// <summary>
        /// Display value for the Lookup : AffiliationsMembershipBody
        /// </summary>
        public string AffiliationsMembershipBody { get; set; }

        /// <summary>
        /// Essential Flag.
        /// </summary>
        public bool Essential { get; set; }

        /// <summary>
        /// Points.
        /// </summary>
        public int Points { get; set; }
    }
}
