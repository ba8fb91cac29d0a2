/*
 * Describes one subject within a training record. It holds the subject's dictionary entry,
 * descriptions, unit standard, NQF and other levels, credits, learning mode and type, and the
 * result, score and completion date. All numbers and dates are nullable, so null means not
 * supplied. Most lookups are paired as an ID and a code. The field list mirrors
 * QualificationSubjectModel except for the key.
 */
using System;

namespace ZalsaZo.DalmeNia.Models
{
    public class TrainingSubjectModel
    {
        /// <summary>
        /// The row key is nullable, while TrainingTransactionModel, which lists these rows, uses a
        /// non-nullable key.
        /// </summary>
        public int? EmployeeTrainingSubjectID { get; set; }

        public int? InterventionSubjectDictionaryID { get; set; }
        public string InterventionSubjectDictionaryCode { get; set; }
        public string InterventionSubjectCode { get; set; }
        public string InterventionSubjectShortDescription { get; set; }
        public string InterventionSubjectLongDescription { get; set; }
        public decimal? DirectCost { get; set; }
        public string InterventionDescription { get; set; }
        public string UnitStandardCode { get; set; }
        public string UnitStandardTitle { get; set; }
        public int? InterventionNQFLevelID { get; set; }
        public string InterventionNQFLevelCode { get; set; }
        public int? InterventionLevelID { get; set; }
        public string InterventionLevelCode { get; set; }
        public string AccreditationNumber { get; set; }
        public int? NQFCredits { get; set; }
        public int? InformalCredits { get; set; }
        public int? InterventionLearningModeID { get; set; }
        public string InterventionLearningModeCode { get; set; }
        public int? InterventionLearningDescriptionID { get; set; }
        public string InterventionLearningDescriptionCode { get; set; }
        public int? InterventionTypeOfLearningID { get; set; }
        public string InterventionTypeOfLearningCode { get; set; }
        public int? ResultID { get; set; }
        public string ResultCode { get; set; }
        public int? Score { get; set; }
        public DateTime? DateCompleted { get; set; }
    }
}
