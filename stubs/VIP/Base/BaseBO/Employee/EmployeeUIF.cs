// Stand-in for the ERP framework (VIP.Base.BaseBO.Employee): an employee's UIF status from a start date, written from
// its callers.
using System;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Employee
{
    public class EmployeeUIF : VIPBusinessBase<EmployeeUIF>
    {
        public DateTime? StartDate { get => Get<DateTime?>(); set => Set(value); }
    }
}
