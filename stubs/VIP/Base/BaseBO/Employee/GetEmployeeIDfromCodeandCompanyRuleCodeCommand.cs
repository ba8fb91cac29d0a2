// Stand-in for the ERP framework (VIP.Base.BaseBO.Employee): finds an employee by code within a company rule, from the
// stored Employee, EmployeeRule, CompanyRule and Company rows; written from its callers.
using System.Linq;
using VIP.Base.BaseCsla;
using VIP.BaseInterfaces.BaseBO.Employee;

namespace VIP.Base.BaseBO.Employee
{
    public static class GetEmployeeIDfromCodeandCompanyRuleCodeCommand
    {
        /// <summary>The employee with that code that has an employee rule under the company rule of that code; EmployeeID 0 when none.</summary>
        public static oGetEmployeeIDfromCodeandCompanyRuleCode CallGetEmployeeIDfromCodeandCompanyRuleCodeCommand(iGetEmployeeIDfromCodeandCompanyRuleCode input)
        {
            var result = new oGetEmployeeIDfromCodeandCompanyRuleCode();
            foreach (var rule in VIPStore.Rows("CompanyRule", r => VIPStore.AreEqual(r.Value("CompanyRuleCode"), input.CompanyRuleCode)))
            {
                var employee = VIPStore.Rows("Employee", e => VIPStore.AreEqual(e.Value("EmployeeCode"), input.EmployeeCode)
                        && VIPStore.Rows("EmployeeRule", er => VIPStore.AreEqual(er.Value("EmployeeID"), e.Value("EmployeeID"))
                            && VIPStore.AreEqual(er.Value("CompanyRuleID"), rule.Value("CompanyRuleID"))).Any())
                    .FirstOrDefault();
                if (employee == null) continue;
                result.EmployeeID = (int)VIPStore.ConvertTo(employee.Value("EmployeeID"), typeof(int));
                result.CompanyCode = VIPStore.Rows("Company", c => VIPStore.AreEqual(c.Value("CompanyID"), rule.Value("CompanyID")))
                    .Select(c => c.Value("CompanyCode") as string).FirstOrDefault();
                break;
            }
            return result;
        }
    }
}
