// Stand-in for the ERP framework (VIP.Base.BaseBO.Job): the HREntityAffiliationsMemRel business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job
{
    public class HREntityAffiliationsMemRel : VIPBusinessBase<HREntityAffiliationsMemRel>
    {
        public int HREntityAffiliationsMemRelID { get => Get<int>(); set => Set(value); }
        public int? HREntityID { get => Get<int?>(); set => Set(value); }
        public static readonly VIPPropertyInfo<int> HREntityAffiliationsMemRelIDProperty = new VIPPropertyInfo<int>("HREntityAffiliationsMemRelID");
        public int Points { get => Get<int>(); set => Set(value); }
        public bool Essential { get => Get<bool>(); set => Set(value); }
        public int AffiliationsMembershipBodyID { get => Get<int>(); set => Set(value); }
        public int AffiliationsMembershipTypeID { get => Get<int>(); set => Set(value); }
    }
}
