// Stand-in for the ERP framework (VIP.Base.BaseBO.Job): the HREntityReportsToRel business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job
{
    public class HREntityReportsToRel : VIPBusinessBase<HREntityReportsToRel>
    {
        public int HREntityReportsToRelID { get => Get<int>(); set => Set(value); }
        public int? HREntityID { get => Get<int?>(); set => Set(value); }
        public static readonly VIPPropertyInfo<int> HREntityReportsToRelIDProperty = new VIPPropertyInfo<int>("HREntityReportsToRelID");
        public int ReportsToHREntityID { get => Get<int>(); set => Set(value); }
        public int Priority { get => Get<int>(); set => Set(value); }
        public string Relationship { get => Get<string>(); set => Set(value); }
        public string ReportsToEmployeeDisplayMember { get => Get<string>(); set => Set(value); }
    }
}
