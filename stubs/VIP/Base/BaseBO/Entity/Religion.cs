// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): the religion lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class Religion : VIPBusinessBase<Religion>
    {
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
        public string Code { get => Get<string>(); set => Set(value); }
        public static Religion GetReligion(int id) => Fetch(id);
    }
}
