// Stand-in for the ERP framework (VIP.BaseInterfaces.BaseBO.Employee): the result of the employee-by-code-and-company-rule lookup, written from its callers.
namespace VIP.BaseInterfaces.BaseBO.Employee
{
    public class oGetEmployeeIDfromCodeandCompanyRuleCode
    {
        public int EmployeeID { get; set; }
        public string CompanyCode { get; set; }
    }
}
