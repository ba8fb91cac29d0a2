// Stand-in for the ERP framework (VIP.Base.BaseBO.Leave): the result of the employee-of-a-leave-transaction lookup, written from its callers.
namespace VIP.Base.BaseBO.Leave
{
    public class oEmployeeIDFromLeaveTransactionID
    {
        public int EmployeeID { get; set; }
    }
}
