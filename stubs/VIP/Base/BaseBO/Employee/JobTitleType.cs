// Stand-in for the ERP framework (VIP.Base.BaseBO.Employee): the job title lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Employee
{
    /// <summary>
    /// Job title row; its properties read and write through the base Get and Set, and
    /// GetJobTitleType loads one by ID through Fetch.
    /// </summary>
    public class JobTitleType : VIPBusinessBase<JobTitleType>
    {
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
        public int JobTitleTypeID { get => Get<int>(); set => Set(value); }
        public string Code { get => Get<string>(); set => Set(value); }
        public static JobTitleType GetJobTitleType(int id) => Fetch(id);
        public string ShortDescription { get => Get<string>(); set => Set(value); }
        public string LongDescription { get => Get<string>(); set => Set(value); }
        public string Comment { get => Get<string>(); set => Set(value); }
        public string Status { get => Get<string>(); set => Set(value); }
    }
}
