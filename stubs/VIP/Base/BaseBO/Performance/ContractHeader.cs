// Stand-in for the ERP framework (VIP.Base.BaseBO.Performance): a performance contract, written from its callers.
using System.Threading.Tasks;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Performance
{
    public class ContractHeader : VIPBusinessBase<ContractHeader>
    {
        public int ContractHeaderID { get => Get<int>(); set => Set(value); }
        public int ContractOwnerGenEntityID { get => Get<int>(); set => Set(value); }

        public static Task<ContractHeader> GetContractHeaderAsync(int contractHeaderID) => FetchAsync(contractHeaderID);
    }
}
