// Stand-in for the ERP framework (VIP.Base.BaseBO.Performance): the TargetDetail business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Performance
{
    public class TargetDetail : VIPBusinessBase<TargetDetail>
    {
        public int TargetDetailID { get => Get<int>(); set => Set(value); }
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
        public string Code { get => Get<string>(); set => Set(value); }
    }
}
