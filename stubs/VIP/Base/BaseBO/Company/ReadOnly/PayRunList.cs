// Stand-in for the ERP framework (VIP.Base.BaseBO.Company.ReadOnly): the pay runs of a pay period, written from their callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Company.ReadOnly
{
    public class PayRunList : VIPBusinessListBase<PayRunList, PayRun>
    {
    }
}
