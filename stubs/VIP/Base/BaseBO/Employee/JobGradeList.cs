// Stand-in for the ERP framework (VIP.Base.BaseBO.Employee): the list of JobGrade, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Employee
{
    public class JobGradeList : VIPBusinessListBase<JobGradeList, JobGrade>
    {
        public static JobGradeList GetJobGradeList() => FetchAll();
    }
}
