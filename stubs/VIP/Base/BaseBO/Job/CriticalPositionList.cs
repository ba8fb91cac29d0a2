// Stand-in for the ERP framework (VIP.Base.BaseBO.Job): the list of CriticalPosition, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job
{
    public class CriticalPositionList : VIPBusinessListBase<CriticalPositionList, CriticalPosition>
    {
    }
}
