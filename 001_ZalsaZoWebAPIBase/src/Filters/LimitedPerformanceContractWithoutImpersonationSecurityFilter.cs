/*
 * Performance contract filter fixed to read-only access, passing true as the impersonation-check
 * flag to its base.
 */
using VIP.Base.BaseBO.Workflow;
using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class LimitedPerformanceContractWithoutImpersonationSecurityFilter : PerformanceContractSecurityFilter
    {
        public LimitedPerformanceContractWithoutImpersonationSecurityFilter() : base(WorkflowConst.eWorkflowAccess.ReadOnly, true)
        {
        }
    }
}
