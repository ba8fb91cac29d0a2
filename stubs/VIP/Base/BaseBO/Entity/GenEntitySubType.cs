// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): the entity subtype lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class GenEntitySubType : VIPBusinessBase<GenEntitySubType>
    {
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
        public string Code { get => Get<string>(); set => Set(value); }
        public static GenEntitySubType GetGenEntitySubType(int id) => Fetch(id);
    }
}
