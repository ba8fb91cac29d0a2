// Stand-in for the ERP framework (VIP.Base.BaseBO.API): the API header business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.API
{
    public class APIHeader : VIPBusinessBase<APIHeader>
    {
    }
}
