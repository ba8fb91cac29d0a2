// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): the bank lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class Bank : VIPBusinessBase<Bank>
    {
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
        public string Code { get => Get<string>(); set => Set(value); }
        public static Bank GetBank(int id) => Fetch(id);
    }
}
