// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): the marital status lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class MaritalStatusType : VIPBusinessBase<MaritalStatusType>
    {
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
        public string Code { get => Get<string>(); set => Set(value); }
        public static MaritalStatusType GetMaritalStatusType(int id) => Fetch(id);
    }
}
