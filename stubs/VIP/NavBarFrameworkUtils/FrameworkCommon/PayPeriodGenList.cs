// Stand-in for the ERP framework (VIP.NavBarFrameworkUtils.FrameworkCommon): the pay periods of a company rule, written from their callers.
using VIP.Base.BaseCsla;

namespace VIP.NavBarFrameworkUtils.FrameworkCommon
{
    public class PayPeriodGenList : VIPBusinessListBase<PayPeriodGenList, PayPeriodGen>
    {
    }
}
