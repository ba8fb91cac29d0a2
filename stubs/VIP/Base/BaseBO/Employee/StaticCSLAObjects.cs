// Stand-in for the ERP framework (VIP.Base.BaseBO.Employee): the cached lookup lists (each call returns a fresh list of the stored rows), written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Employee
{
    /// <summary>
    /// Seven lookup properties, each an expression body that calls FetchAll on its list type at
    /// every read, so the class holds nothing between reads.
    /// </summary>
    public static class StaticCSLAObjects
    {
        public static VIP.Base.BaseBO.Employee.NatureOfContractList NatureOfContractParameters => VIP.Base.BaseBO.Employee.NatureOfContractList.FetchAll();
        public static VIP.Base.BaseBO.Employee.JobTitleTypeList JobTitleTypeParameters => VIP.Base.BaseBO.Employee.JobTitleTypeList.FetchAll();
        public static VIP.Base.BaseBO.Employee.JobGradeList JobGradeParameters => VIP.Base.BaseBO.Employee.JobGradeList.FetchAll();
        public static VIP.Base.BaseBO.Employee.SuccessionStatusList SuccessionStatusParameters => VIP.Base.BaseBO.Employee.SuccessionStatusList.FetchAll();
        public static VIP.Base.BaseBO.Employee.SuccessionPotentialList SuccessionPotentialParameters => VIP.Base.BaseBO.Employee.SuccessionPotentialList.FetchAll();
        public static VIP.Base.BaseBO.Employee.SuccessionFlightRiskList SuccessionFlightRiskParameters => VIP.Base.BaseBO.Employee.SuccessionFlightRiskList.FetchAll();
        public static VIP.Base.BaseBO.Employee.EmployeeStatusList EmployeeStatusParameters => VIP.Base.BaseBO.Employee.EmployeeStatusList.FetchAll();
    }
}
