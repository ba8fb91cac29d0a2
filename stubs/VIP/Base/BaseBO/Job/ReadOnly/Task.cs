// Stand-in for the ERP framework (VIP.Base.BaseBO.Job.ReadOnly): the Task business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job.ReadOnly
{
    public class Task : VIPBusinessBase<Task>
    {
        public int TaskID { get => Get<int>(); set => Set(value); }
        public string Code { get => Get<string>(); set => Set(value); }
    }
}
