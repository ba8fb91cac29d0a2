// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): the identity type lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class IdentityType : VIPBusinessBase<IdentityType>
    {
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
        public string Code { get => Get<string>(); set => Set(value); }
        public static IdentityType GetIdentityType(int id) => Fetch(id);
    }
}
