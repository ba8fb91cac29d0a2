// Stand-in for the ERP framework (VIP.BaseInterfaces.BaseBO.Employee): the input of the employee-by-code-and-company lookup, written from its callers.
namespace VIP.BaseInterfaces.BaseBO.Employee
{
    public class iGetEmployeeIDfromCodeandCompanyCode
    {
        public iGetEmployeeIDfromCodeandCompanyCode(string employeeCode, string companyCode)
        {
            EmployeeCode = employeeCode;
            CompanyCode = companyCode;
        }

        public string EmployeeCode { get; }
        public string CompanyCode { get; }
    }
}
