namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Sage Africa People API wrapper method contract model.
    /// Used for adding and updating Employee's Medical Aid Dependant data.
    /// </summary>
    public class MedicalAidDependantModel
    {
        /// <summary>
        /// Medical Aid Relationship ID.
        /// </summary>
        public int? MedicalAidRuleDependantTypeRelationshipID { get; set; }
        /// <summary>
        /// Medical Aid Relationship.
        /// </summary>
        public string MedicalAidRuleDependantTypeRelationship { get; set; }
        /// <summary>
        /// Quantity.
        /// </summary>
        public int? Quantity { get; set; }
    }
}
