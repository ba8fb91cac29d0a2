// Stand-in for the ERP framework (VIP.Base.BaseBO.Payroll): the link of a fringe benefit definition to a pay run definition, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Payroll
{
    public class PayRunDefFBDefRel : VIPBusinessBase<PayRunDefFBDefRel>
    {
        public int PayRunDefFBDefRelID { get => Get<int>(); set => Set(value); }
        public int FringeBenefitDefID { get => Get<int>(); set => Set(value); }
        /// <summary>The code of the linked fringe benefit definition.</summary>
        public string Code => FringeBenefitDef.Fetch(FringeBenefitDefID)?.Code;
    }
}
