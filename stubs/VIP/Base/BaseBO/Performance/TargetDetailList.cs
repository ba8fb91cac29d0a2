// Stand-in for the ERP framework (VIP.Base.BaseBO.Performance): the list of TargetDetail, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Performance
{
    public class TargetDetailList : VIPBusinessListBase<TargetDetailList, TargetDetail>
    {
    }
}
