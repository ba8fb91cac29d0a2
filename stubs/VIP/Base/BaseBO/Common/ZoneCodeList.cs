// Stand-in for the ERP framework (VIP.Base.BaseBO.Common): the list of ZoneCode, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Common
{
    public class ZoneCodeList : VIPBusinessListBase<ZoneCodeList, ZoneCode>
    {
    }
}
