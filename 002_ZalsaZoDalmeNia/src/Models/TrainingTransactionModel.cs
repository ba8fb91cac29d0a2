/*
 * Carries one training record for an employee and derives from APIBaseModel, with cost lines,
 * subjects and attached documents as child lists. It follows the shape of
 * QualificationTransactionModel but adds a training expiry date, an additional-information lookup,
 * and durations in days and hours. It has no request or highest-qualification flags. Apart from
 * the three integer keys, every value-type field is nullable.
 */
using System;
using System.Collections.Generic;

namespace ZalsaZo.DalmeNia.Models
{
    public class TrainingTransactionModel: APIBaseModel
    {
        public int EmployeeTrainingID { get; set; }

        public int EmployeeID { get; set; }
        public string EmployeeCode { get; set; }
        public string CompanyRuleCode { get; set; }

        public string CompanyCode { get; set; }
        public int TrainingDictionaryID { get; set; }

        public string TrainingDictionaryCode { get; set; }
        public string Description { get; set; }
        public int? TrainingScore { get; set; }

        public string Comment { get; set; }
        public int? InterventionProviderID { get; set; }
        public string InterventionProviderCode { get; set; }
        public int? InternalFacilitatorEmployeeID { get; set; }

        public string InternalFacilitatorEmployeeCode { get; set; }
        public string InternalFacilitatorCompanyRuleCode { get; set; }
        public string InternalFacilitatorCompanyCode { get; set; }
        public int? ExternalFacilitatorID { get; set; }

        public string ExternalFacilitatorCode { get; set; }
        public int? InterventionResultID { get; set; }

        public string InterventionResultCode { get; set; }
        public DateTime? PlannedDate { get; set; }
        public DateTime? AttendedDate { get; set; }
        public DateTime? AssessedDate { get; set; }
        public DateTime? CompletedDate { get; set; }
        public DateTime? TrainingExpiryDate { get; set; }

        public int? ReasonNotCompletedID { get; set; }
        public string ReasonNotCompletedCode { get; set; }
        public int? AdditionalInformationID { get; set; }

        public string AdditionalInformationCode { get; set; }
        public bool? IsLinkDevelopmentPlan { get; set; }
        public bool? RecordTrainingForEquity { get; set; }
        public bool? AchievedPreviously { get; set; }
        public bool? RecognitionForPriorLearning { get; set; }
        /// <summary>
        /// Days and hours are separate decimals, and nothing here links one to the other, so each
        /// must be set on its own.
        /// </summary>
        public decimal? DurationDays { get; set; }
        public decimal? DurationHours { get; set; }
        public decimal? DirectCost { get; set; }

        public bool? IsFormalBursary { get; set; }
        public bool? IsCompanySponsoredBursary { get; set; }
        public decimal? InvestmentAmount { get; set; }
        public decimal? BuyOutAmount { get; set; }
        public DateTime? BursaryWorkBackDateFrom { get; set; }
        public DateTime? BursaryWorkBackDateTo { get; set; }
        /// <summary>
        /// These lists are not created in this class and stay null unless assigned.
        /// </summary>
        public List<TrainingCostModel> TrainingCostList { get; set; }
        public List<TrainingSubjectModel> TrainingSubjectList { get; set; }

        public List<DocumentsModel> Documents { get; set; }
    }
}
