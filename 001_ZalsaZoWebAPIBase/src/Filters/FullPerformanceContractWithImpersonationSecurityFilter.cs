/*
 * Performance contract filter fixed to write-enabled access, passing false as the
 * impersonation-check flag to its base.
 */
using VIP.Base.BaseBO.Workflow;
using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class FullPerformanceContractWithImpersonationSecurityFilter : PerformanceContractSecurityFilter
    {
        public FullPerformanceContractWithImpersonationSecurityFilter() : base(WorkflowConst.eWorkflowAccess.WriteEnabled, false)
        {
        }
    }
}
