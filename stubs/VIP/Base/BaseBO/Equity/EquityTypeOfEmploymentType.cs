// Stand-in for the ERP framework (VIP.Base.BaseBO.Equity): the EquityTypeOfEmploymentType business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Equity
{
    public class EquityTypeOfEmploymentType : VIPBusinessBase<EquityTypeOfEmploymentType>
    {
        public int EquityTypeOfEmploymentTypeID { get => Get<int>(); set => Set(value); }
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
        public string Code { get => Get<string>(); set => Set(value); }
        public string ShortDescription { get => Get<string>(); set => Set(value); }
    }
}
