// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): an entity's driver's licences, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class DriversLicensesList : VIPBusinessListBase<DriversLicensesList, DriversLicenses>
    {
    }
}
