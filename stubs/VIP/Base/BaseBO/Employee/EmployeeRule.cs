// Stand-in for the ERP framework (VIP.Base.BaseBO.Employee): the employee rule (the employee's pay set-up under a
// company rule), written from its callers.
using System;
using VIP.Base.BaseBO.Leave;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Employee
{
    /// <summary>
    /// An employee's pay set-up under a company rule, with child hierarchy links, leave policies
    /// and leave transactions keyed by EmployeeRuleID. GetActiveEmployeeLeavePolicy skips deleted
    /// policies and those effective after today, treats a missing date as the earliest, and on
    /// equal dates keeps the item that comes later in the list. FetchCustomLeaveTransactionItems
    /// stores its filtered list in Values, with ForeignKey set to EmployeeRuleID.
    /// </summary>
    public class EmployeeRule : VIPBusinessBase<EmployeeRule>
    {
        public int EmployeeRuleID { get => Get<int>(); set => Set(value); }
        public int CompanyRuleID { get => Get<int>(); set => Set(value); }
        public int? TaxBranchID { get => Get<int?>(); set => Set(value); }
        public int? IncreaseReasonTypeID { get => Get<int?>(); set => Set(value); }
        public int? RemunerationDefinitionHeaderID { get => Get<int?>(); set => Set(value); }
        public int? CPFVoluntaryPolicyID { get => Get<int?>(); set => Set(value); }
        public int? SocialSecurityFundTypeID { get => Get<int?>(); set => Set(value); }
        public decimal? HoursPerPeriod { get => Get<decimal?>(); set => Set(value); }
        public decimal? HoursPerDay { get => Get<decimal?>(); set => Set(value); }
        public decimal? AnnualSalary { get => Get<decimal?>(); set => Set(value); }
        public decimal? PeriodSalary { get => Get<decimal?>(); set => Set(value); }
        public bool? OverrideAnnualBonusCalcRecurrence { get => Get<bool?>(); set => Set(value); }
        public int? CalendarMonth { get => Get<int?>(); set => Set(value); }
        public string PeriodInMonth { get => Get<string>(); set => Set(value); }
        public int? DefaultShiftsPerPeriod { get => Get<int?>(); set => Set(value); }
        public decimal? RatePerDay { get => Get<decimal?>(); set => Set(value); }
        public decimal? RatePerHour { get => Get<decimal?>(); set => Set(value); }
        public DateTime? PensionFundStartDate { get => Get<DateTime?>(); set => Set(value); }
        public DateTime? ProvidentFundStartDate { get => Get<DateTime?>(); set => Set(value); }
        public string ZoneCodeIDs { get => Get<string>(); set => Set(value); }
        public DateTime? MedicalStartDate { get => Get<DateTime?>(); set => Set(value); }
        public bool? SDLExempt { get => Get<bool?>(); set => Set(value); }

        public EmployeeRuleHierarchyRelList EmployeeRuleHierarchyRelItems => Children<EmployeeRuleHierarchyRelList>("EmployeeRuleID");
        public EmployeeLeavePolicyList EmployeeLeavePolicyItems => Children<EmployeeLeavePolicyList>("EmployeeRuleID");

        /// <summary>The leave policy in effect today: the latest one whose effective date is not after today; null when none.</summary>
        public EmployeeLeavePolicy GetActiveEmployeeLeavePolicy()
        {
            EmployeeLeavePolicy active = null;
            foreach (var item in EmployeeLeavePolicyItems)
            {
                if (item.IsDeleted || (item.EffectiveDate.HasValue && item.EffectiveDate.Value.Date > DateTime.Today)) continue;
                if (active == null || (item.EffectiveDate ?? DateTime.MinValue) >= (active.EffectiveDate ?? DateTime.MinValue)) active = item;
            }
            return active;
        }

        /// <summary>The rule's leave transactions (all of them until FetchCustomLeaveTransactionItems narrows them).</summary>
        public LeaveTransactionList LeaveTransactionItems => Children<LeaveTransactionList>("EmployeeRuleID");

        /// <summary>Loads the rule's leave transactions of one leave type (-1: every type) into LeaveTransactionItems.</summary>
        public void FetchCustomLeaveTransactionItems(int leaveTypeID)
        {
            var list = LeaveTransactionList.FetchAll(r => VIPStore.AreEqual(r.Value("EmployeeRuleID"), EmployeeRuleID)
                && (leaveTypeID == -1 || VIPStore.AreEqual(r.Value("LeaveTypeID"), leaveTypeID)));
            list.ForeignKey = "EmployeeRuleID";
            Values["~" + nameof(LeaveTransactionItems)] = list;
        }
    }
}
