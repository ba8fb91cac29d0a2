// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): the disability type lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class DisabilityType : VIPBusinessBase<DisabilityType>
    {
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
        public int DisabilityTypeID { get => Get<int>(); set => Set(value); }
        public string Code { get => Get<string>(); set => Set(value); }
        public static DisabilityType GetDisabilityType(int id) => Fetch(id);
    }
}
