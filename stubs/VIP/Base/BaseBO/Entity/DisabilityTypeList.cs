// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): the list of DisabilityType, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class DisabilityTypeList : VIPBusinessListBase<DisabilityTypeList, DisabilityType>
    {
    }
}
