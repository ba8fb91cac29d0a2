// Stand-in for the ERP framework (VIP.Base.BaseBO.Payroll): the fringe benefit definitions linked to a pay run definition, written from their callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Payroll
{
    public class PayRunDefFBDefRelList : VIPBusinessListBase<PayRunDefFBDefRelList, PayRunDefFBDefRel>
    {
    }
}
