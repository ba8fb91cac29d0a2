// Stand-in for the ERP framework (VIP.Base.BaseBO.Employee): the employee business object, written from its callers.
using System;
using System.Linq;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Employee
{
    /// <summary>
    /// An employee's fields; GetEmployee fetches one by ID, and GetEmployeeRule gives the first
    /// stored employee rule carrying this EmployeeID, or null when none exists.
    /// </summary>
    public class Employee : VIPBusinessBase<Employee>
    {
        public int EmployeeID { get => Get<int>(); set => Set(value); }
        public string EmployeeCode { get => Get<string>(); set => Set(value); }
        public int CompanyID { get => Get<int>(); set => Set(value); }
        public int GenEntityID { get => Get<int>(); set => Set(value); }
        public int GenEntityTypeID { get => Get<int>(); set => Set(value); }
        public int GenEntitySubTypeID { get => Get<int>(); set => Set(value); }
        public int? UIFStatusID { get => Get<int?>(); set => Set(value); }
        public int? JobTitleTypeID { get => Get<int?>(); set => Set(value); }
        public int? JobGradeID { get => Get<int?>(); set => Set(value); }
        public int? TerminationReasonID { get => Get<int?>(); set => Set(value); }
        public int? NatureOfContractID { get => Get<int?>(); set => Set(value); }
        public DateTime? DateEngaged { get => Get<DateTime?>(); set => Set(value); }
        public DateTime? TerminationDate { get => Get<DateTime?>(); set => Set(value); }
        public int? FinalCalcNow { get => Get<int?>(); set => Set(value); }
        public DateTime? DateJoinedGroup { get => Get<DateTime?>(); set => Set(value); }
        public DateTime? LeaveStartDate { get => Get<DateTime?>(); set => Set(value); }
        public DateTime? ProbationPeriodEndDate { get => Get<DateTime?>(); set => Set(value); }

        public static Employee GetEmployee(int id) => Fetch(id);

        /// <summary>The employee's rule: the stored employee rule row of this employee.</summary>
        public EmployeeRule GetEmployeeRule() =>
            EmployeeRule.FetchWhere(r => VIPStore.AreEqual(r.Value("EmployeeID"), EmployeeID)).FirstOrDefault();
        public int? EmployeeStatusID { get => Get<int?>(); set => Set(value); }
    }
}
