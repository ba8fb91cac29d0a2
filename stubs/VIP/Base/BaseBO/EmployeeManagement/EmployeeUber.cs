// Stand-in for the ERP framework (VIP.Base.BaseBO.EmployeeManagement): the active employee of an employee manager
// (the employee with its rule), written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.EmployeeManagement
{
    public class EmployeeUber
    {
        public EmployeeUber(VIP.Base.BaseBO.Employee.Employee employee)
        {
            Employee = employee;
            EmployeeRule = employee.GetEmployeeRule();
        }

        public VIP.Base.BaseBO.Employee.Employee Employee { get; }
        public VIP.Base.BaseBO.Employee.EmployeeRule EmployeeRule { get; }
        public int EmployeeID => Employee.EmployeeID;
        public int CompanyRuleID => EmployeeRule?.CompanyRuleID ?? 0;

        private VIP.Base.BaseBO.Payroll.PayslipDefList _payslipDefinitions;
        private VIP.Base.BaseBO.Payroll.PayslipList _payslips;

        /// <summary>The employee's payslip definitions (one per pay run definition), loaded once.</summary>
        public VIP.Base.BaseBO.Payroll.PayslipDefList GetPayslipDefinitions() =>
            _payslipDefinitions ?? (_payslipDefinitions = VIP.Base.BaseBO.Payroll.PayslipDefList.FetchAll(r => VIPStore.AreEqual(r.Value("EmployeeID"), EmployeeID)));

        /// <summary>The employee's payslips, loaded once.</summary>
        public VIP.Base.BaseBO.Payroll.PayslipList GetPayslips() =>
            _payslips ?? (_payslips = VIP.Base.BaseBO.Payroll.PayslipList.FetchAll(r => VIPStore.AreEqual(r.Value("EmployeeID"), EmployeeID)));

        /// <summary>Saves the employee, its rule, and the loaded payslip definitions and payslips with their loaded children.</summary>
        public void Save()
        {
            Employee.Save();
            EmployeeRule?.Save();
            _payslipDefinitions?.Save();
            _payslips?.Save();
        }
    }
}
