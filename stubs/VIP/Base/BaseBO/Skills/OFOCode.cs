// Stand-in for the ERP framework (VIP.Base.BaseBO.Skills): the OFOCode business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Skills
{
    public class OFOCode : VIPBusinessBase<OFOCode>
    {
        public int OFOCodeID { get => Get<int>(); set => Set(value); }
        public static readonly VIPPropertyInfo<string> OFOCodeCodeProperty = new VIPPropertyInfo<string>("OFOCodeCode");
        public string OFOCodeCode { get => Get<string>(); set => Set(value); }
    }
}
