namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Sage Africa People API wrapper model.
    /// </summary>
    public class PositionMaintenanceHierarchyInformation
    {
        /// <summary>
        /// HREntityHierarchyRelationshipID.
        /// </summary>
        public int HREntityHierarchyRelationshipID { get; set; }

        /// <summary>
        /// Display value for the Lookup : HierarchyHeader
        /// </summary>
        public string HierarchyHeader { get; set; }

        /// <summary>
        /// HierarchyID.
        /// </summary>
        public int? HierarchyID { get; set; }

        /// <summary>
        /// Display value for the Lookup : Hierarchy
        /// </summary>
        public string Hierarchy { get; set; }
    }
}
