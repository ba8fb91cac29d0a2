// Stand-in for the ERP framework (VIP.Base.BaseBO.Performance): a review of a performance contract, written from its callers.
using System.Threading.Tasks;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Performance
{
    public class ContractReview : VIPBusinessBase<ContractReview>
    {
        public int ContractReviewID { get => Get<int>(); set => Set(value); }
        public int ContractHeaderID { get => Get<int>(); set => Set(value); }

        public static Task<ContractReview> GetContractReviewAsync(int contractReviewID) => FetchAsync(contractReviewID);
    }
}
