// Stand-in for the ERP framework (VIP.Base.BaseBO.Common): the cached common lookup lists, each a fresh read of the
// stored rows, written from its callers.
namespace VIP.Base.BaseBO.Common
{
    public static class StaticCSLAObjects
    {
        public static CurrencyList CurrencyParameters => CurrencyList.FetchAll();
        public static VIP.Base.BaseBO.Common.ZoneCodeList ZoneCodeParameters => VIP.Base.BaseBO.Common.ZoneCodeList.FetchAll();
    }
}
