// Stand-in for the ERP framework (VIP.BaseInterfaces.BaseBO.Employee): the input of the employee-by-code-and-company-rule lookup, written from its callers.
namespace VIP.BaseInterfaces.BaseBO.Employee
{
    public class iGetEmployeeIDfromCodeandCompanyRuleCode
    {
        public iGetEmployeeIDfromCodeandCompanyRuleCode(string employeeCode, string companyRuleCode)
        {
            EmployeeCode = employeeCode;
            CompanyRuleCode = companyRuleCode;
        }

        public string EmployeeCode { get; }
        public string CompanyRuleCode { get; }
    }
}
