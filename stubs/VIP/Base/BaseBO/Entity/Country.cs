// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): a country, keyed by its country code, written from its
// callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class Country : VIPBusinessBase<Country>
    {
        public string CountryCode { get => Get<string>(); set => Set(value); }
        public override string GetKeyFieldName() => "CountryCode";
    }
}
