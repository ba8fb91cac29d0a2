// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): the bank branch lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class BankBranch : VIPBusinessBase<BankBranch>
    {
        public static readonly VIPPropertyInfo<string> BranchCodeProperty = new VIPPropertyInfo<string>("BranchCode");
        public string BranchCode { get => Get<string>(); set => Set(value); }
        public static BankBranch GetBankBranch(int id) => Fetch(id);
    }
}
