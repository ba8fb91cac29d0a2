// Stand-in for the ERP framework (VIP.Base.BaseBO.Company.ReadOnly): a pay run of a pay period, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Company.ReadOnly
{
    public class PayRun : VIPBusinessBase<PayRun>, VIP.BaseInterfaces.BusinessLogic.Base.IPayRun
    {
        public int PayRunID { get => Get<int>(); set => Set(value); }
        public int PayPeriodGenID { get => Get<int>(); set => Set(value); }
        public int PayRunDefID { get => Get<int>(); set => Set(value); }
        /// <summary>0 open; other values per PayRun.StatusConst.</summary>
        public int PayRunStatus { get => Get<int>(); set => Set(value); }
    }
}
