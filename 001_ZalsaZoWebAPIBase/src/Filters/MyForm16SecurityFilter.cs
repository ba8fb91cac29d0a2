/*
 * Four parameterless shortcuts for PerformanceContractSecurityFilter, each fixing the access level
 * and the CheckImpersonations flag so the filter needs no arguments; all inherit the
 * WebAPIPerformancePortal call type.
 */
using Sage.Base.WebAPI.Security;
using System.Security.Claims;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using VIP.Base.BaseBO.Security;
using VIP.Base.BaseBO.Security.Principle;
using VIP.Base.BaseWebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{   
    public class FullPerformanceContractWithImpersonationSecurityFilter : PerformanceContractSecurityFilter
    {
        /// <summary>
        /// The With... classes pass false for CheckImpersonations and the Without... classes pass
        /// true; the Full and Limited prefixes set Access.
        /// </summary>
        public FullPerformanceContractWithImpersonationSecurityFilter() : base(VIP.Base.BaseBO.Workflow.WorkflowConst.eWorkflowAccess.Full, false) { }
    }

    public class FullPerformanceContractWithoutImpersonationSecurityFilter : PerformanceContractSecurityFilter
    {
        public FullPerformanceContractWithoutImpersonationSecurityFilter() : base(VIP.Base.BaseBO.Workflow.WorkflowConst.eWorkflowAccess.Full, true) { }
    }

    /// <summary>
    /// Same flag pattern as the Full pair, but with Limited access.
    /// </summary>
    public class LimitedPerformanceContractWithImpersonationSecurityFilter : PerformanceContractSecurityFilter
    {
        public LimitedPerformanceContractWithImpersonationSecurityFilter() : base(VIP.Base.BaseBO.Workflow.WorkflowConst.eWorkflowAccess.Limited, false) { }
    }

    public class LimitedPerformanceContractWithoutImpersonationSecurityFilter : PerformanceContractSecurityFilter
    {
        public LimitedPerformanceContractWithoutImpersonationSecurityFilter() : base(VIP.Base.BaseBO.Workflow.WorkflowConst.eWorkflowAccess.Limited, true) { }
    }
}
