// Stand-in for the ERP framework (VIP.Base.BaseBO.Employee): the list of JobTitleType, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Employee
{
    public class JobTitleTypeList : VIPBusinessListBase<JobTitleTypeList, JobTitleType>
    {
        public static JobTitleTypeList GetJobTitleTypeList() => FetchAll();
        public JobTitleType AddNewRec() => AddNew();
    }
}
