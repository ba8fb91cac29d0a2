/*
 * Performance contract filter fixed to read-only access, passing false as the impersonation-check
 * flag to its base.
 */
using VIP.Base.BaseBO.Workflow;
using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class LimitedPerformanceContractWithImpersonationSecurityFilter : PerformanceContractSecurityFilter
    {
        public LimitedPerformanceContractWithImpersonationSecurityFilter() : base(WorkflowConst.eWorkflowAccess.ReadOnly, false)
        {
        }
    }
}
