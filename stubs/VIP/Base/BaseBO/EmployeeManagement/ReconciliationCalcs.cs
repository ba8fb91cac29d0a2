// Stand-in for the time-transaction back end (ZalsaZo.Backend.TimeTransaction.Library.Reconciliation), which is not
// in this repository: the reconciliation figures that EmployeeManager.CalculateCurrentEmployee can be asked to
// recalculate. It sits beside that method's stand-in; written from its callers.
namespace ZalsaZo.Backend.TimeTransaction.Library.Reconciliation
{
    public enum ReconciliationCalcs
    {
        PayslipSummary
    }
}
