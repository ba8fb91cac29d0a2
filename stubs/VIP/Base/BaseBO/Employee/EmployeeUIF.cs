// Stand-in for the ERP framework (VIP.Base.BaseBO.Employee): an employee's UIF status from a start date, written from
// its callers.
using System;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Employee
{
    public class EmployeeUIF : VIPBusinessBase<EmployeeUIF>
    {
        public int EmployeeUIFID { get => Get<int>(); set => Set(value); }
        public int EmployeeID { get => Get<int>(); set => Set(value); }
        public int? UIFStatusID { get => Get<int?>(); set => Set(value); }
        public DateTime? StartDate { get => Get<DateTime?>(); set => Set(value); }
    }
}
