// Stand-in for the ERP framework (VIP.Base.BaseBO.Job): the HREntitySuccessionCareerPlan business object, written from its callers.
using System;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job
{
    public class HREntitySuccessionCareerPlan : VIPBusinessBase<HREntitySuccessionCareerPlan>
    {
        public override string GetKeyFieldName() => "SuccessionCareerPlanID";
        public int? HREntityID { get => Get<int?>(); set => Set(value); }
        public int EmployeeID { get => Get<int>(); set => Set(value); }
        public int? SuccessionStatusID { get => Get<int?>(); set => Set(value); }
        public int? SuccessionPotentialID { get => Get<int?>(); set => Set(value); }
        public int? SuccessionFlightRiskID { get => Get<int?>(); set => Set(value); }
        public int SuccessionCareerPlanID { get => Get<int>(); set => Set(value); }
        public int? Rank { get => Get<int?>(); set => Set(value); }
        public string EmployeeDisplay { get => Get<string>(); set => Set(value); }
        public string EmployeeCompanyDisplay { get => Get<string>(); set => Set(value); }
        public string EmployeeCompanyRuleDisplay { get => Get<string>(); set => Set(value); }
        public string CurrentPositionDisplay { get => Get<string>(); set => Set(value); }
        public string CurrentJobTitleDisplay { get => Get<string>(); set => Set(value); }
        public DateTime? TargetDate { get => Get<DateTime?>(); set => Set(value); }
        public int? ReadinessYears { get => Get<int?>(); set => Set(value); }
        public int? ReadinessMonths { get => Get<int?>(); set => Set(value); }
    }
}
