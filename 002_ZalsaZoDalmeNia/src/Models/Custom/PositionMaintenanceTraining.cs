namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Sage Africa People API wrapper model.
    /// </summary>
    public class PositionMaintenanceTraining
    {
        /// <summary>
        /// HREntityTrainingDictionaryRelationshipID.
        /// </summary>
        public int HREntityTrainingDictionaryRelationshipID { get; set; }

        /// <summary>
        /// Display value for the Lookup : TrainingType
        /// </summary>
        public string TrainingType { get; set; }

        /// <summary>
        /// TrainingTypeID
        /// </summary>
        public int? TrainingTypeID { get; set; }

        /// <summary>
        /// TrainingDictionaryID
        /// </summary>
        public int TrainingDictionaryID { get; set; }

        /// <summary>
        /// Display value for the Lookup : TrainingDictionary
        /// </summary>
        public string TrainingDictionary { get; set; }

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
