// Stand-in for the ERP framework (VIP.Base.BaseBO.SkillsEquity): the ProvinceType business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.SkillsEquity
{
    public class ProvinceType : VIPBusinessBase<ProvinceType>
    {
        public int ProvinceTypeID { get => Get<int>(); set => Set(value); }
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
        public string Code { get => Get<string>(); set => Set(value); }
        public string ShortDescription { get => Get<string>(); set => Set(value); }
    }
}
