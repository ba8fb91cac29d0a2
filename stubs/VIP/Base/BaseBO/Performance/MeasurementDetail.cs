// Stand-in for the ERP framework (VIP.Base.BaseBO.Performance): the MeasurementDetail business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Performance
{
    public class MeasurementDetail : VIPBusinessBase<MeasurementDetail>
    {
        public int MeasurementDetailID { get => Get<int>(); set => Set(value); }
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
        public string Code { get => Get<string>(); set => Set(value); }
    }
}
