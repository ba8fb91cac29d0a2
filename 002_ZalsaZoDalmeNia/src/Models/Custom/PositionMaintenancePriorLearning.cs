namespace ZalsaZo.DalmeNia.Models.Custom
{ 
    /// <summary>
    /// Sage Africa People API wrapper model.
    /// </summary>
    public class PositionMaintenancePriorLearning
    {
        /// <summary>
        /// HREntityPriorLearningRelationshipID.
        /// </summary>
        public int HREntityPriorLearningRelationshipID { get; set; }

        /// <summary>
        /// Display value for the Lookup : PriorLearningType
        /// </summary>
        public string PriorLearningTypeDisplayMember { get; set; }

        /// <summary>
        /// PriorLearningTypeID
        /// </summary>
        public int? PriorLearningTypeID { get; set; }

        /// <summary>
        /// PriorLearningDictionaryID
        /// </summary>
        public int PriorLearningDictionaryID { get; set; }

        /// <summary>
        /// Display value for the Lookup : PriorLearningDictionary
        /// </summary>
        public string PriorLearningDictionary { get; set; }

        /// <summary>
        /// Points.
        /// </summary>
        public int Points  { get; set; }

        /// <summary>
        /// Essential Flag.
        /// </summary>
        public bool Essential { get; set; }
    }
}
