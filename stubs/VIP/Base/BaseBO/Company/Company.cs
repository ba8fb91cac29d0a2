// Stand-in for the ERP framework (VIP.Base.BaseBO.Company): the Company business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Company
{
    public class Company : VIPBusinessBase<Company>
    {
        public static readonly VIPPropertyInfo<int> CompanyIDProperty = new VIPPropertyInfo<int>("CompanyID");
        public static readonly VIPPropertyInfo<string> CompanyCodeProperty = new VIPPropertyInfo<string>("CompanyCode");
        public int CompanyID { get => Get<int>(); set => Set(value); }
        public string CompanyCode { get => Get<string>(); set => Set(value); }
        public static Company GetCompany(int id) => Fetch(id);
    }
}
