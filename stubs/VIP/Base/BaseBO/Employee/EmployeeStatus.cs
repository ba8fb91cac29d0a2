// Stand-in for the ERP framework (VIP.Base.BaseBO.Employee): the EmployeeStatus business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Employee
{
    public class EmployeeStatus : VIPBusinessBase<EmployeeStatus>
    {
        public int EmployeeStatusID { get => Get<int>(); set => Set(value); }
        public string Code { get => Get<string>(); set => Set(value); }
        public string ShortDescription { get => Get<string>(); set => Set(value); }
    }
}
