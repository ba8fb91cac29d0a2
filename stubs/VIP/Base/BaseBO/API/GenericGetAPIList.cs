// Stand-in for the ERP framework (VIP.Base.BaseBO.API): the list of generic GETs, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.API
{
    public class GenericGetAPIList : VIPBusinessListBase<GenericGetAPIList, GenericGetAPI>
    {
    }
}
