// Stand-in for the ERP framework (VIP.Base.BaseBO.Job): the Task business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job
{
    public class Task : VIPBusinessBase<Task>
    {
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
    }
}
