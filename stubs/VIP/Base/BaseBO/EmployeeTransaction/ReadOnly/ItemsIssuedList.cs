// Stand-in for the ERP framework (VIP.Base.BaseBO.EmployeeTransaction.ReadOnly): the list of ItemsIssued, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.EmployeeTransaction.ReadOnly
{
    public class ItemsIssuedList : VIPBusinessListBase<ItemsIssuedList, ItemsIssued>
    {
    }
}
