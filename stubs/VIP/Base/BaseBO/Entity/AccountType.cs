// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): the bank account type lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class AccountType : VIPBusinessBase<AccountType>
    {
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
        public string Code { get => Get<string>(); set => Set(value); }
        public static AccountType GetAccountType(int id) => Fetch(id);
    }
}
