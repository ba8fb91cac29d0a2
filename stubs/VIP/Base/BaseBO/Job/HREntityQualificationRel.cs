// Stand-in for the ERP framework (VIP.Base.BaseBO.Job): the HREntityQualificationRel business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job
{
    public class HREntityQualificationRel : VIPBusinessBase<HREntityQualificationRel>
    {
        public int HREntityQualificationRelID { get => Get<int>(); set => Set(value); }
        public int? HREntityID { get => Get<int?>(); set => Set(value); }
        public bool Essential { get => Get<bool>(); set => Set(value); }
        public static readonly VIPPropertyInfo<int> HREntityQualificationRelIDProperty = new VIPPropertyInfo<int>("HREntityQualificationRelID");
        public int QualificationID { get => Get<int>(); set => Set(value); }
        public int Points { get => Get<int>(); set => Set(value); }
        public int? QualificationTypeID { get => Get<int?>(); set => Set(value); }
    }
}
