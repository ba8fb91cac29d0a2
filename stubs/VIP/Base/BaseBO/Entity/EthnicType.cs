// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): the ethnic type lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class EthnicType : VIPBusinessBase<EthnicType>
    {
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
        public string Code { get => Get<string>(); set => Set(value); }
        public static EthnicType GetEthnicType(int id) => Fetch(id);
    }
}
