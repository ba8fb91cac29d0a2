// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): the driver's licence category lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class LicenseCategoriesType : VIPBusinessBase<LicenseCategoriesType>
    {
        public string Code { get => Get<string>(); set => Set(value); }
        public static LicenseCategoriesType GetLicenseCategoriesType(int id) => Fetch(id);
    }
}
