// Stand-in for the ERP framework (VIP.Base.BaseBO.Job): the HREntity business object, written from its callers.
using System;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job
{
    public class HREntity : VIPBusinessBase<HREntity>
    {
        public int HREntityID { get => Get<int>(); set => Set(value); }
        public HREntityHierarchyRelList HREntityHierarchyRelItems => Children<HREntityHierarchyRelList>("HREntityID");
        public void FetchHREntityHierarchyRelItems() => Children<HREntityHierarchyRelList>("HREntityID", nameof(HREntityHierarchyRelItems));
        public HREntityCompetencyRelList HREntityCompetencyRelItems => Children<HREntityCompetencyRelList>("HREntityID");
        public void FetchHREntityCompetencyRelItems() => Children<HREntityCompetencyRelList>("HREntityID", nameof(HREntityCompetencyRelItems));
        public HREntityKeyPerformanceRelList HREntityKeyPerformanceRelItems => Children<HREntityKeyPerformanceRelList>("HREntityID");
        public void FetchHREntityKeyPerformanceRelItems() => Children<HREntityKeyPerformanceRelList>("HREntityID", nameof(HREntityKeyPerformanceRelItems));
        public HREntityQualificationRelList HREntityQualificationRelItems => Children<HREntityQualificationRelList>("HREntityID");
        public void FetchHREntityQualificationRelItems() => Children<HREntityQualificationRelList>("HREntityID", nameof(HREntityQualificationRelItems));
        public HREntityAffiliationsMemRelList HREntityAffiliationsMemRelItems => Children<HREntityAffiliationsMemRelList>("HREntityID");
        public void FetchHREntityAffiliationsMemRelItems() => Children<HREntityAffiliationsMemRelList>("HREntityID", nameof(HREntityAffiliationsMemRelItems));
        public HREntityExperienceRelList HREntityExperienceRelItems => Children<HREntityExperienceRelList>("HREntityID");
        public void FetchHREntityExperienceRelItems() => Children<HREntityExperienceRelList>("HREntityID", nameof(HREntityExperienceRelItems));
        public HREntityTrainingDictionaryRelList HREntityTrainingDictionaryRelItems => Children<HREntityTrainingDictionaryRelList>("HREntityID");
        public void FetchHREntityTrainingDictionaryRelItems() => Children<HREntityTrainingDictionaryRelList>("HREntityID", nameof(HREntityTrainingDictionaryRelItems));
        public HREntityPriorLearningRelList HREntityPriorLearningRelItems => Children<HREntityPriorLearningRelList>("HREntityID");
        public void FetchHREntityPriorLearningRelItems() => Children<HREntityPriorLearningRelList>("HREntityID", nameof(HREntityPriorLearningRelItems));
        public HREntitySkillRelList HREntitySkillRelItems => Children<HREntitySkillRelList>("HREntityID");
        public void FetchHREntitySkillRelItems() => Children<HREntitySkillRelList>("HREntityID", nameof(HREntitySkillRelItems));
        public HREntityTaskRelList HREntityTaskRelItems => Children<HREntityTaskRelList>("HREntityID");
        public void FetchHREntityTaskRelItems() => Children<HREntityTaskRelList>("HREntityID", nameof(HREntityTaskRelItems));
        public HREntityItemsIssuedRelList HREntityItemsIssuedRelItems => Children<HREntityItemsIssuedRelList>("HREntityID");
        public void FetchHREntityItemsIssuedRelItems() => Children<HREntityItemsIssuedRelList>("HREntityID", nameof(HREntityItemsIssuedRelItems));
        public HREntitySkillsInformationList HREntitySkillsInformationItems => Children<HREntitySkillsInformationList>("HREntityID");
        public void FetchHREntitySkillsInformationItems() => Children<HREntitySkillsInformationList>("HREntityID", nameof(HREntitySkillsInformationItems));
        public HREntityComponentRelList HREntityComponentRelItems => Children<HREntityComponentRelList>("HREntityID");
        public void FetchHREntityComponentRelItems() => Children<HREntityComponentRelList>("HREntityID", nameof(HREntityComponentRelItems));
        public HREntityReportsToRelList HREntityReportsToRelItems => Children<HREntityReportsToRelList>("HREntityID");
        public void FetchHREntityReportsToRelItems() => Children<HREntityReportsToRelList>("HREntityID", nameof(HREntityReportsToRelItems));
        public HREntitySuccessionCareerPlanList HREntitySuccessionCareerPlanItems => Children<HREntitySuccessionCareerPlanList>("HREntityID");
        public void FetchHREntitySuccessionCareerPlanItems() => Children<HREntitySuccessionCareerPlanList>("HREntityID", nameof(HREntitySuccessionCareerPlanItems));
        public HREntityEquityInformationList HREntityEquityInformationItems => Children<HREntityEquityInformationList>("HREntityID");
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
        public string Code { get => Get<string>(); set => Set(value); }
        public int? CompanyID { get => Get<int?>(); set => Set(value); }
        public int? CompanyRuleID { get => Get<int?>(); set => Set(value); }
        public int? ReportsToHREntityID { get => Get<int?>(); set => Set(value); }
        public string PositionStatus { get => Get<string>(); set => Set(value); }
        public static readonly VIPPropertyInfo<string> PositionStatusProperty = new VIPPropertyInfo<string>("PositionStatus");
        public static readonly VIPPropertyInfo<string> LongDescriptionProperty = new VIPPropertyInfo<string>("LongDescription");
        public string LongDescription { get => Get<string>(); set => Set(value); }
        public string ShortDescription { get => Get<string>(); set => Set(value); }
        public string ReportsToEmployeeDisplayMember { get => Get<string>(); set => Set(value); }
        public static readonly VIPPropertyInfo<string> ShortDescriptionProperty = new VIPPropertyInfo<string>("ShortDescription");
        public static readonly VIPPropertyInfo<string> StatusProperty = new VIPPropertyInfo<string>("Status");
        public string Status { get => Get<string>(); set => Set(value); }
        public DateTime? VacancyDate { get => Get<DateTime?>(); set => Set(value); }
        public int? HREntityTemplateID { get => Get<int?>(); set => Set(value); }
        public int? NatureOfPositionID { get => Get<int?>(); set => Set(value); }
        public static readonly VIPPropertyInfo<int?> CompanyRuleIDProperty = new VIPPropertyInfo<int?>("CompanyRuleID");
        public static readonly VIPPropertyInfo<int?> CompanyIDProperty = new VIPPropertyInfo<int?>("CompanyID");
        public static readonly VIPPropertyInfo<int?> JobTitleTypeIDProperty = new VIPPropertyInfo<int?>("JobTitleTypeID");
        public int? JobTitleTypeID { get => Get<int?>(); set => Set(value); }
        public string LinkedToEmployee { get => Get<string>(); set => Set(value); }
        public int? ZoneCodeID { get => Get<int?>(); set => Set(value); }
        public int? FunctionID { get => Get<int?>(); set => Set(value); }
        public int? JobGradeID { get => Get<int?>(); set => Set(value); }
        public int? JobGeneralID { get => Get<int?>(); set => Set(value); }
        public int? CompetencyRatingTypeID { get => Get<int?>(); set => Set(value); }
        public int? CompetencySetupTypeID { get => Get<int?>(); set => Set(value); }
        public int? KeyPerformanceRatingTypeID { get => Get<int?>(); set => Set(value); }
        public int? KeyPerformanceSetupTypeID { get => Get<int?>(); set => Set(value); }
        public int? LevelOfWorkID { get => Get<int?>(); set => Set(value); }
        public int? CriticalPositionID { get => Get<int?>(); set => Set(value); }
        public int? PayScaleID { get => Get<int?>(); set => Set(value); }
        public int? AffectedEarnDefID { get => Get<int?>(); set => Set(value); }
        public static readonly VIPPropertyInfo<int> HREntityIDProperty = new VIPPropertyInfo<int>("HREntityID");
    }
}
