// Stand-in for the ERP framework (VIP.Base.BaseBO.Employee): the UIF status lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Employee
{
    public class UIFStatus : VIPBusinessBase<UIFStatus>
    {
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
        public int UIFStatusID { get => Get<int>(); set => Set(value); }
        public string Code { get => Get<string>(); set => Set(value); }
        public static UIFStatus GetUIFStatus(int id) => Fetch(id);
    }
}
