// Stand-in for the ERP framework (VIP.Base.BaseBO.Common): the currencies, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Common
{
    public class CurrencyList : VIPBusinessListBase<CurrencyList, Currency>
    {
    }
}
