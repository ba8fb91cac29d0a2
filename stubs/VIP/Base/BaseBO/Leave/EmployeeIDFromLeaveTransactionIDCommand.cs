// Stand-in for the ERP framework (VIP.Base.BaseBO.Leave): finds the employee of a stored leave transaction; written
// from its callers.
using System.Linq;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Leave
{
    public static class EmployeeIDFromLeaveTransactionIDCommand
    {
        /// <summary>EmployeeID 0 when no such transaction is stored.</summary>
        public static oEmployeeIDFromLeaveTransactionID CallEmployeeIDFromLeaveTransactionIDCommand(iEmployeeIDFromLeaveTransactionID input)
        {
            var row = VIPStore.Rows("LeaveTransaction", r => VIPStore.AreEqual(r.Value("LeaveTransactionID"), input.LeaveTransactionID)).FirstOrDefault();
            return new oEmployeeIDFromLeaveTransactionID
            {
                EmployeeID = row == null ? 0 : (int)VIPStore.ConvertTo(row.Value("EmployeeID"), typeof(int))
            };
        }
    }
}
