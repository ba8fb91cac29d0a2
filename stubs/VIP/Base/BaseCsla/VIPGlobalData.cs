// Stand-in for the ERP framework (VIP.Base.BaseCsla): the framework's global data (per thread: the active employee
// manager and the company data derived from it), written from its callers.
using System;

namespace VIP.Base.BaseCsla
{
    public static class VIPGlobalData
    {
        [ThreadStatic]
        private static VIP.Base.BaseBO.EmployeeManagement.EmployeeManager _employeeManager;

        public static VIP.Base.BaseBO.EmployeeManagement.EmployeeManager EmployeeManager
        {
            get => _employeeManager;
            set => _employeeManager = value;
        }

        /// <summary>The company data of the active employee's company rule.</summary>
        public static GlobalCompanyData GlobalCompanyData => new GlobalCompanyData(EmployeeManager?.GetActiveEmployeeUber()?.CompanyRuleID ?? 0);

        /// <summary>Readies the calling thread for framework work; the store needs no per-thread set-up.</summary>
        public static void PrepareMultithread(bool copyCurrent)
        {
        }

        /// <summary>When set, calculations keep statistics (see CalculationEngine.Engine).</summary>
        public static bool CalcLoggingMode { get; set; }
    }
}
