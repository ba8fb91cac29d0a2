// Stand-in for the ERP framework (VIP.BaseInterfaces.BaseBO.Employee): the result of the employee-by-code-and-company lookup, written from its callers.
namespace VIP.BaseInterfaces.BaseBO.Employee
{
    public class oGetEmployeeIDfromCodeandCompanyCode
    {
        public int EmployeeID { get; set; }
    }
}
