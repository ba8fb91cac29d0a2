// Stand-in for the ERP framework (VIP.Base.BaseBO.Job.ReadOnly): the list of Task, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job.ReadOnly
{
    public class TaskList : VIPBusinessListBase<TaskList, Task>
    {
    }
}
