// Stand-in for the ERP framework (VIP.Base.BaseBO.Employee): the tax branch lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Employee
{
    public class TaxBranch : VIPBusinessBase<TaxBranch>
    {
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
        public string Code { get => Get<string>(); set => Set(value); }
        public static TaxBranch GetTaxBranch(int id) => Fetch(id);
    }
}
