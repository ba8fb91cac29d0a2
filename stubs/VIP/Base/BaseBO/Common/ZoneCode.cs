// Stand-in for the ERP framework (VIP.Base.BaseBO.Common): the ZoneCode business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Common
{
    public class ZoneCode : VIPBusinessBase<ZoneCode>
    {
        public int ZoneCodeID { get => Get<int>(); set => Set(value); }
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
        public string Code { get => Get<string>(); set => Set(value); }
    }
}
