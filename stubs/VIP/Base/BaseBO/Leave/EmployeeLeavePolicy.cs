// Stand-in for the ERP framework (VIP.Base.BaseBO.Leave): a leave policy given to an employee rule from a date,
// written from its callers.
using System;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Leave
{
    public class EmployeeLeavePolicy : VIPBusinessBase<EmployeeLeavePolicy>
    {
        public int EmployeeLeavePolicyID { get => Get<int>(); set => Set(value); }
        public int EmployeeRuleID { get => Get<int>(); set => Set(value); }
        public int LeavePolicyID { get => Get<int>(); set => Set(value); }
        public DateTime? EffectiveDate { get => Get<DateTime?>(); set => Set(value); }
    }
}
