// Stand-in for the ERP framework (VIP.Base.BaseBO.EmployeeManagement): the employee manager, which loads the filtered
// employees from the store, keeps the active one, recalculates and saves it; written from its callers.
using System;
using System.Linq;
using VIP.Base.BaseCsla;
using VIP.BaseInterfaces.BaseBO.Employee;

namespace VIP.Base.BaseBO.EmployeeManagement
{
    public class EmployeeManager : IDisposable
    {
        private readonly FilterEmployeeData _filter;
        private EmployeeUber _active;

        public EmployeeManager(FilterEmployeeData filter)
        {
            _filter = filter ?? new FilterEmployeeData();
        }

        /// <summary>Makes a manager over the filtered employees the global (per thread) active manager.</summary>
        public static void SetActiveManager(FilterEmployeeData filter)
        {
            VIPGlobalData.EmployeeManager = new EmployeeManager(filter);
        }

        /// <summary>Calculations are skipped while paused.</summary>
        public bool PauseCalculations { get; set; }

        /// <summary>The first filtered employee (with its rule), loaded once; null when none is stored.</summary>
        public EmployeeUber GetActiveEmployeeUber()
        {
            if (_active != null) return _active;
            var ids = _filter.EmployeeID ?? new System.Collections.Generic.List<int>();
            var employee = VIP.Base.BaseBO.Employee.Employee.FetchWhere(r => ids.Count == 0 || ids.Any(id => VIPStore.AreEqual(r.Value("EmployeeID"), id)))
                .FirstOrDefault(e => _filter.EmployeeStatus == null || _filter.EmployeeStatus.Contains(Convert.ToString(e.GetRealPropertyValue("EmployeeStatus"))));
            return _active = employee == null ? null : new EmployeeUber(employee);
        }

        public VIP.Base.BaseBO.Employee.Employee GetEmployee() => GetActiveEmployeeUber()?.Employee;

        public VIP.Base.BaseBO.Employee.EmployeeRule GetEmployeeRule() => GetActiveEmployeeUber()?.EmployeeRule;

        /// <summary>Drops the loaded employee; the next call reads it again from the store.</summary>
        public void RefreshCurrent()
        {
            _active = null;
        }

        /// <summary>Recalculates the leave of the active employee's leave transactions (unless paused).</summary>
        public void CalculateCurrentEmployee()
        {
            if (PauseCalculations) return;
            var rule = GetEmployeeRule();
            if (rule == null) return;
            foreach (var leave in rule.LeaveTransactionItems)
                leave.CalculateLeave();
        }

        public bool IsSavable
        {
            get
            {
                var uber = GetActiveEmployeeUber();
                return uber != null && uber.Employee.IsValid && (uber.EmployeeRule == null || uber.EmployeeRule.IsValid);
            }
        }

        /// <summary>Saves the active employee and its rule (with the rule's loaded children).</summary>
        public void SaveCurrent()
        {
            var uber = GetActiveEmployeeUber();
            if (uber == null) return;
            uber.Employee.Save();
            uber.EmployeeRule?.Save();
        }

        public void Dispose()
        {
            _active = null;
            if (ReferenceEquals(VIPGlobalData.EmployeeManager, this))
                VIPGlobalData.EmployeeManager = null;
        }

        /// <summary>
        /// Recalculates the active employee, as the call without arguments does; the reconciliation figures that
        /// <paramref name="calcs"/> names are not kept by this stand-in.
        /// </summary>
        public void CalculateCurrentEmployee(ZalsaZo.Backend.TimeTransaction.Library.Reconciliation.ReconciliationCalcs calcs)
        {
            CalculateCurrentEmployee();
        }
    }
}
