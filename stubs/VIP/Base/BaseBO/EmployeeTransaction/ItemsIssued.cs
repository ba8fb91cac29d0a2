// Stand-in for the ERP framework (VIP.Base.BaseBO.EmployeeTransaction): the ItemsIssued business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.EmployeeTransaction
{
    public class ItemsIssued : VIPBusinessBase<ItemsIssued>
    {
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
    }
}
