// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): the title lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class TitleType : VIPBusinessBase<TitleType>
    {
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
        public string Code { get => Get<string>(); set => Set(value); }
        public static TitleType GetTitleType(int id) => Fetch(id);
    }
}
