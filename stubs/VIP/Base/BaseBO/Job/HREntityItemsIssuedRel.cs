// Stand-in for the ERP framework (VIP.Base.BaseBO.Job): the HREntityItemsIssuedRel business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job
{
    public class HREntityItemsIssuedRel : VIPBusinessBase<HREntityItemsIssuedRel>
    {
        public int HREntityItemsIssuedRelID { get => Get<int>(); set => Set(value); }
        public int? HREntityID { get => Get<int?>(); set => Set(value); }
        public static readonly VIPPropertyInfo<int> HREntityItemsIssuedRelIDProperty = new VIPPropertyInfo<int>("HREntityItemsIssuedRelID");
        public int? ItemsIssuedID { get => Get<int?>(); set => Set(value); }
        public int Quantity { get => Get<int>(); set => Set(value); }
        public bool ItemMustBeReturned { get => Get<bool>(); set => Set(value); }
        public string ToBeReturned { get => Get<string>(); set => Set(value); }
        public string ToBeIssued { get => Get<string>(); set => Set(value); }
        public int? ItemsIssuedTypeID { get => Get<int?>(); set => Set(value); }
    }
}
