// Stand-in for the ERP framework (VIP.Base.BaseBO.Employee): the tax status lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Employee
{
    public class TaxStatus : VIPBusinessBase<TaxStatus>
    {
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
        public string Code { get => Get<string>(); set => Set(value); }
        public static TaxStatus GetTaxStatus(int id) => Fetch(id);
    }
}
