// Stand-in for the ERP framework (VIP.Base.BaseBO.Performance): a performance contract step, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Performance
{
    public class ContractStep : VIPBusinessBase<ContractStep>
    {
        public int ContractStepID { get => Get<int>(); set => Set(value); }
        public int? ApproverGenEntityID { get => Get<int?>(); set => Set(value); }

        public static ContractStep GetContractStep(int contractStepID) => Fetch(contractStepID);
    }
}
