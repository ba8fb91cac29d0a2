/*
 * Carries one qualification record for an employee and derives from APIBaseModel. Its child rows
 * are cost lines in QualificationCostList, subjects in QualificationSubjectList, and attached
 * documents. Besides the qualification itself, it holds the provider, an internal or external
 * facilitator, and the planned, attended, assessed and completed dates. It also holds bursary
 * terms and flags for highest qualification, equity and prior learning. Apart from the three
 * integer keys, every value-type field is nullable, so null marks an unset value.
 */
using System;
using System.Collections.Generic;

namespace ZalsaZo.DalmeNia.Models
{
    public class QualificationTransactionModel: APIBaseModel
    {
        public int EmployeeQualificationID { get; set; }

        public int EmployeeID { get; set; }
        public string EmployeeCode { get; set; }
        public string CompanyRuleCode { get; set; }

        public string CompanyCode { get; set; }
        public int QualificationDictionaryID { get; set; }

        public string QualificationDictionaryCode { get; set; }
        public string Description { get; set; }
        public int? TrainingScore { get; set; }

        public string Comment { get; set; }
        public int? InterventionProviderID { get; set; }
        public string InterventionProviderCode { get; set; }
        /// <summary>
        /// The internal facilitator is identified the same way as the employee above, by an ID plus
        /// employee, company rule and company codes. The external facilitator needs only an ID and
        /// a code.
        /// </summary>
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
        public bool? Request { get; set; }
        public bool? HighestQualification { get; set; }

        public int? ReasonNotCompletedID { get; set; }
        public string ReasonNotCompletedCode { get; set; }
        public bool? IsLinkDevelopmentPlan { get; set; }
        public bool? RecordQualificationForEquity { get; set; }
        public bool? AchievedPreviously { get; set; }
        public bool? RecognitionForPriorLearning { get; set; }
        public decimal? DirectCost { get; set; }

        public bool? IsFormalBursary { get; set; }
        public bool? IsCompanySponsoredBursary { get; set; }
        public decimal? InvestmentAmount { get; set; }
        public decimal? BuyOutAmount { get; set; }
        public DateTime? BursaryWorkBackDateFrom { get; set; }
        public DateTime? BursaryWorkBackDateTo { get; set; }
        /// <summary>
        /// This class creates none of the three lists, so each stays null unless it is set.
        /// </summary>
        public List<QualificationCostModel> QualificationCostList { get; set; }
        public List<QualificationSubjectModel> QualificationSubjectList { get; set; }

        public List<DocumentsModel> Documents { get; set; }
    }
}
