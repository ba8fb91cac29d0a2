// Stand-in for the ERP framework (VIP.Base.BaseBO.Leave): finds an employee's leave transaction by its reference
// number in the stored LeaveTransaction rows; written from its callers.
using System.Linq;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Leave
{
    public static class LeaveTransactionIDFromReferenceNumberCommand
    {
        /// <summary>LeaveTransactionID 0 when the employee has no transaction with that reference.</summary>
        public static oLeaveTransactionIDFromReferenceNumber CallLeaveTransactionIDFromReferenceNumberCommand(iLeaveTransactionIDFromReferenceNumber input)
        {
            var row = VIPStore.Rows("LeaveTransaction", r => VIPStore.AreEqual(r.Value("EmployeeID"), input.EmployeeID)
                && VIPStore.AreEqual(r.Value("ReferenceNumber"), input.ReferenceNumber)).FirstOrDefault();
            return new oLeaveTransactionIDFromReferenceNumber
            {
                LeaveTransactionID = row == null ? 0 : (int)VIPStore.ConvertTo(row.Value("LeaveTransactionID"), typeof(int))
            };
        }
    }
}
