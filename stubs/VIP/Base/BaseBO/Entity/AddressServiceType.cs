// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): the address service type lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class AddressServiceType : VIPBusinessBase<AddressServiceType>
    {
        public string Code { get => Get<string>(); set => Set(value); }
        public static AddressServiceType GetAddressServiceType(int id) => Fetch(id);
    }
}
