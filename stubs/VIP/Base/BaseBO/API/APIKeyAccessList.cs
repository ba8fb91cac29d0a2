// Stand-in for the ERP framework (VIP.Base.BaseBO.API): the list of API key rights, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.API
{
    public class APIKeyAccessList : VIPBusinessListBase<APIKeyAccessList, APIKeyAccess>
    {
    }
}
