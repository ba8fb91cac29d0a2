// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): an entity's bank account, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class BankDetail : VIPBusinessBase<BankDetail>
    {
        public int BankDetailID { get => Get<int>(); set => Set(value); }
        public int GenEntityID { get => Get<int>(); set => Set(value); }
        public string AccountHolderRelationship { get => Get<string>(); set => Set(value); }
        public string AccountName { get => Get<string>(); set => Set(value); }
        public int BankID { get => Get<int>(); set => Set(value); }
        public int AccountTypeID { get => Get<int>(); set => Set(value); }
        public string AccountNo { get => Get<string>(); set => Set(value); }
        public int BankBranchID { get => Get<int>(); set => Set(value); }
        public string Ccy { get => Get<string>(); set => Set(value); }
        public bool DefaultInd { get => Get<bool>(); set => Set(value); }
    }
}
