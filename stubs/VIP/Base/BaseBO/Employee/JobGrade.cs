// Stand-in for the ERP framework (VIP.Base.BaseBO.Employee): the job grade lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Employee
{
    public class JobGrade : VIPBusinessBase<JobGrade>
    {
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
        public int JobGradeID { get => Get<int>(); set => Set(value); }
        public string Code { get => Get<string>(); set => Set(value); }
        /// <summary>The stored grade; for an ID that matches no row, an empty grade (Code null), as the callers expect.</summary>
        public static JobGrade GetJobGrade(int id) => Fetch(id) ?? New();
        public string ShortDescription { get => Get<string>(); set => Set(value); }
        public string LongDescription { get => Get<string>(); set => Set(value); }
        public string Comment { get => Get<string>(); set => Set(value); }
        public string Status { get => Get<string>(); set => Set(value); }
        public static JobGrade NewJobGrade() => New();
    }
}
