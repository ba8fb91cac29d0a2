// Stand-in for the ERP framework (VIP.Base.BaseBO.Job): the list of JobGeneral, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job
{
    public class JobGeneralList : VIPBusinessListBase<JobGeneralList, JobGeneral>
    {
    }
}
