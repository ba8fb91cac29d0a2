// Stand-in for the ERP framework (VIP.Base.BaseBO.Payroll): a pay run definition of a company rule, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Payroll
{
    public class PayRunDef : VIPBusinessBase<PayRunDef>
    {
        public int PayRunDefID { get => Get<int>(); set => Set(value); }
        public string Code { get => Get<string>(); set => Set(value); }
        /// <summary>The fringe benefit definitions linked to this pay run definition.</summary>
        public PayRunDefFBDefRelList PayRunDefFBDefRelItems => Children<PayRunDefFBDefRelList>("PayRunDefID");
    }
}
