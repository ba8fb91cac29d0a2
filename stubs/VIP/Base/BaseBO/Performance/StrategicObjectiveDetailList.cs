// Stand-in for the ERP framework (VIP.Base.BaseBO.Performance): the list of StrategicObjectiveDetail, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Performance
{
    public class StrategicObjectiveDetailList : VIPBusinessListBase<StrategicObjectiveDetailList, StrategicObjectiveDetail>
    {
    }
}
