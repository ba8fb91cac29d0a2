// Stand-in for the ERP framework (VIP.Base.BaseBO.Employee): an employee rule's link to a hierarchy, written from its
// callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Employee
{
    public class EmployeeRuleHierarchyRel : VIPBusinessBase<EmployeeRuleHierarchyRel>
    {
        public int EmployeeRuleHierarchyRelID { get => Get<int>(); set => Set(value); }
        public int EmployeeRuleID { get => Get<int>(); set => Set(value); }
        public int HierarchyHeaderID { get => Get<int>(); set => Set(value); }
        public int? HierarchyID { get => Get<int?>(); set => Set(value); }
    }
}
