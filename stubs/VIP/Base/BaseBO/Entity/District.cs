// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): the district lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class District : VIPBusinessBase<District>
    {
        public string Code { get => Get<string>(); set => Set(value); }
        public static District GetDistrict(int id) => Fetch(id);
    }
}
