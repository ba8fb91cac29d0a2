// Stand-in for the ERP framework (VIP.Base.BaseBO.Leave): an employee rule's leave policies, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Leave
{
    public class EmployeeLeavePolicyList : VIPBusinessListBase<EmployeeLeavePolicyList, EmployeeLeavePolicy>
    {
    }
}
