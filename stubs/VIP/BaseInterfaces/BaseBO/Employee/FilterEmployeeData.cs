// Stand-in for the ERP framework (VIP.BaseInterfaces.BaseBO.Employee): the employee filter of an employee manager, written from its callers.
using System.Collections.Generic;

namespace VIP.BaseInterfaces.BaseBO.Employee
{
    public class FilterEmployeeData
    {
        public List<int> EmployeeID { get; set; }
        /// <summary>Null: any status.</summary>
        public List<string> EmployeeStatus { get; set; }
    }
}
