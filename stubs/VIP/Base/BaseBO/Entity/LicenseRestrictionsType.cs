// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): the driver's licence restriction lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class LicenseRestrictionsType : VIPBusinessBase<LicenseRestrictionsType>
    {
        public string Code { get => Get<string>(); set => Set(value); }
        public static LicenseRestrictionsType GetLicenseRestrictionsType(int id) => Fetch(id);
    }
}
