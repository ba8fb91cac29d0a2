// Stand-in for the ERP framework (VIP.Base.BaseBO.Leave): the input of the leave-transaction-by-reference lookup, written from its callers.
namespace VIP.Base.BaseBO.Leave
{
    public class iLeaveTransactionIDFromReferenceNumber
    {
        public iLeaveTransactionIDFromReferenceNumber(int employeeID, string referenceNumber)
        {
            EmployeeID = employeeID;
            ReferenceNumber = referenceNumber;
        }

        public int EmployeeID { get; }
        public string ReferenceNumber { get; }
    }
}
