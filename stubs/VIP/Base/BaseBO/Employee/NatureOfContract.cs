// Stand-in for the ERP framework (VIP.Base.BaseBO.Employee): the nature-of-contract lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Employee
{
    public class NatureOfContract : VIPBusinessBase<NatureOfContract>
    {
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
        public int NatureOfContractID { get => Get<int>(); set => Set(value); }
        public string Code { get => Get<string>(); set => Set(value); }
        public static NatureOfContract GetNatureOfContract(int id) => Fetch(id);
    }
}
