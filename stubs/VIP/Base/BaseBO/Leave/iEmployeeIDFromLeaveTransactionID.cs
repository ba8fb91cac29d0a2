// Stand-in for the ERP framework (VIP.Base.BaseBO.Leave): the input of the employee-of-a-leave-transaction lookup, written from its callers.
namespace VIP.Base.BaseBO.Leave
{
    public class iEmployeeIDFromLeaveTransactionID
    {
        public iEmployeeIDFromLeaveTransactionID(int leaveTransactionID)
        {
            LeaveTransactionID = leaveTransactionID;
        }

        public int LeaveTransactionID { get; }
    }
}
