// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): the language lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class LanguageType : VIPBusinessBase<LanguageType>
    {
        public static readonly VIPPropertyInfo<string> LanguageCodeProperty = new VIPPropertyInfo<string>("LanguageCode");
        public string LanguageCode { get => Get<string>(); set => Set(value); }
        public static LanguageType GetLanguageType(int id) => Fetch(id);
    }
}
