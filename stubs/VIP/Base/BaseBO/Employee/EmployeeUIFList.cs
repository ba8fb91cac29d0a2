// Stand-in for the ERP framework (VIP.Base.BaseBO.Employee): employees' UIF statuses, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Employee
{
    public class EmployeeUIFList : VIPBusinessListBase<EmployeeUIFList, EmployeeUIF>
    {
    }
}
