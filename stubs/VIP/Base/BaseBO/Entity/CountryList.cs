// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): the countries, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class CountryList : VIPBusinessListBase<CountryList, Country>
    {
    }
}
