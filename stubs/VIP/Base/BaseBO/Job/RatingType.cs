// Stand-in for the ERP framework (VIP.Base.BaseBO.Job): the RatingType business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job
{
    public class RatingType : VIPBusinessBase<RatingType>
    {
        public int RatingTypeID { get => Get<int>(); set => Set(value); }
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
        public string Code { get => Get<string>(); set => Set(value); }
    }
}
