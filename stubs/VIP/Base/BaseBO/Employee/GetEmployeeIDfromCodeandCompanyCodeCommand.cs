// Stand-in for the ERP framework (VIP.Base.BaseBO.Employee): finds an employee by code within a company, from the stored
// Employee and Company rows; written from its callers.
using System.Linq;
using VIP.Base.BaseCsla;
using VIP.BaseInterfaces.BaseBO.Employee;

namespace VIP.Base.BaseBO.Employee
{
    public static class GetEmployeeIDfromCodeandCompanyCodeCommand
    {
        /// <summary>The employee with that code in the company of that code; EmployeeID 0 when none.</summary>
        public static oGetEmployeeIDfromCodeandCompanyCode CallGetEmployeeIDfromCodeandCompanyCodeCommand(iGetEmployeeIDfromCodeandCompanyCode input)
        {
            var result = new oGetEmployeeIDfromCodeandCompanyCode();
            var companyIDs = VIPStore.Rows("Company", c => VIPStore.AreEqual(c.Value("CompanyCode"), input.CompanyCode)).Select(c => c.Value("CompanyID")).ToList();
            var employee = VIPStore.Rows("Employee", e => VIPStore.AreEqual(e.Value("EmployeeCode"), input.EmployeeCode)
                && companyIDs.Any(id => VIPStore.AreEqual(e.Value("CompanyID"), id))).FirstOrDefault();
            if (employee != null)
                result.EmployeeID = (int)VIPStore.ConvertTo(employee.Value("EmployeeID"), typeof(int));
            return result;
        }
    }
}
