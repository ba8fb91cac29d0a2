/*
 * Performance contract filter fixed to write-enabled access, passing true as the
 * impersonation-check flag to its base.
 */
using VIP.Base.BaseBO.Workflow;
using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class FullPerformanceContractWithoutImpersonationSecurityFilter : PerformanceContractSecurityFilter
    {
        public FullPerformanceContractWithoutImpersonationSecurityFilter() : base(WorkflowConst.eWorkflowAccess.WriteEnabled, true)
        {
        }
    }
}
