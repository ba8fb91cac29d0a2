// Stand-in for the time-transaction back end (ZalsaZo.Backend.TimeTransaction.Library.Reconciliation), which is not
// in this repository: the reconciliation figures that EmployeeManager.CalculateCurrentEmployee can be asked to
// recalculate. Written from its callers.
namespace ZalsaZo.Backend.TimeTransaction.Library.Reconciliation
{
    public enum ReconciliationCalcs
    {
        PayslipSummary
    }
}
