// Stand-in for the ERP framework (VIP.Base.BaseBO.Leave): the result of the leave-transaction-by-reference lookup, written from its callers.
namespace VIP.Base.BaseBO.Leave
{
    public class oLeaveTransactionIDFromReferenceNumber
    {
        public int LeaveTransactionID { get; set; }
    }
}
