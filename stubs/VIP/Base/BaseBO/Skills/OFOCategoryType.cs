// Stand-in for the ERP framework (VIP.Base.BaseBO.Skills): the OFOCategoryType business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Skills
{
    public class OFOCategoryType : VIPBusinessBase<OFOCategoryType>
    {
        public int OFOCategoryTypeID { get => Get<int>(); set => Set(value); }
        public static readonly VIPPropertyInfo<string> OFOCategoryTypeCodeProperty = new VIPPropertyInfo<string>("OFOCategoryTypeCode");
        public string OFOCategoryTypeCode { get => Get<string>(); set => Set(value); }
        public string ShortDescription { get => Get<string>(); set => Set(value); }
    }
}
