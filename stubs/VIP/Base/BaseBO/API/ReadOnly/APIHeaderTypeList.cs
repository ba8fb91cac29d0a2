// Stand-in for the ERP framework (VIP.Base.BaseBO.API.ReadOnly): the list of API header types, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.API.ReadOnly
{
    public class APIHeaderTypeList : VIPBusinessListBase<APIHeaderTypeList, APIHeaderType>
    {
    }
}
