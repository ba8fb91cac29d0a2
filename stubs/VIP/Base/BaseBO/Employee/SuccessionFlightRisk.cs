// Stand-in for the ERP framework (VIP.Base.BaseBO.Employee): the SuccessionFlightRisk business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Employee
{
    public class SuccessionFlightRisk : VIPBusinessBase<SuccessionFlightRisk>
    {
        public int SuccessionFlightRiskID { get => Get<int>(); set => Set(value); }
        public string Code { get => Get<string>(); set => Set(value); }
    }
}
