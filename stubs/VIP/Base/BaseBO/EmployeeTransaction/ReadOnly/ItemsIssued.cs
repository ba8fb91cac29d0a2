// Stand-in for the ERP framework (VIP.Base.BaseBO.EmployeeTransaction.ReadOnly): the ItemsIssued business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.EmployeeTransaction.ReadOnly
{
    public class ItemsIssued : VIPBusinessBase<ItemsIssued>
    {
        public int ItemsIssuedID { get => Get<int>(); set => Set(value); }
        public string Code { get => Get<string>(); set => Set(value); }
    }
}
