// Stand-in for the ERP framework (VIP.Base.BaseBO.EmployeeTransaction.ReadOnly): the ItemsIssuedType business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.EmployeeTransaction.ReadOnly
{
    public class ItemsIssuedType : VIPBusinessBase<ItemsIssuedType>
    {
        public int ItemsIssuedTypeID { get => Get<int>(); set => Set(value); }
        public string Code { get => Get<string>(); set => Set(value); }
    }
}
