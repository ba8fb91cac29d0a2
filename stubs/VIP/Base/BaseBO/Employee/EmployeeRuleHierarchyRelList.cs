// Stand-in for the ERP framework (VIP.Base.BaseBO.Employee): an employee rule's hierarchy links, written from its
// callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Employee
{
    public class EmployeeRuleHierarchyRelList : VIPBusinessListBase<EmployeeRuleHierarchyRelList, EmployeeRuleHierarchyRel>
    {
    }
}
