// Stand-in for the ERP framework (VIP.Base.BaseBO.Payroll): the list of PayScale, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Payroll
{
    public class PayScaleList : VIPBusinessListBase<PayScaleList, PayScale>
    {
    }
}
