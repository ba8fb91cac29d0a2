using Sage.Base.WebAPI.Security;
using System.Security.Claims;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using VIP.Base.BaseBO.Security;
using VIP.Base.BaseBO.Security.Principle;

namespace ZalsaZo.WebAPI.Base.Filters
{   
    /// <summary>
    /// Carries an access level and an impersonation flag alongside the WebAPIPerformancePortal call
    /// type. Both values are read-only once the attribute is built.
    /// </summary>
    public class PerformanceContractSecurityFilter : SecurityBaseActionFilter
    {
        /// <summary>
        /// Private property for getting access level
        /// </summary>
        private VIP.Base.BaseBO.Workflow.WorkflowConst.eWorkflowAccess _access;
        
        /// <summary>
        /// Private property for checking impersonations
        /// </summary>
        private bool _checkImpersonations;

        /// <summary>
        /// Get Access level for in this security filter
        /// </summary>
        public VIP.Base.BaseBO.Workflow.WorkflowConst.eWorkflowAccess Access { get { return _access; } }

        /// <summary>
        /// Call this to check if impersonations should be checked
        /// </summary>
        public bool CheckImpersonations { get { return _checkImpersonations; } }

        /// <summary>
        /// Standard contructor, check the performance contract, with no impersonations and NoAccess
        /// </summary>
        public PerformanceContractSecurityFilter() : base() { }

        /// <summary>
        /// Overriding constructor for setting CheckImpersonations and NoAccess
        /// </summary>
        /// <param name="Access"></param>
        /// <param name="CheckImpersonations"></param>
        public PerformanceContractSecurityFilter(VIP.Base.BaseBO.Workflow.WorkflowConst.eWorkflowAccess Access, bool CheckImpersonations = false) : base()
        {
            // The parameterless constructor leaves Access at the enum's default value and
            // CheckImpersonations false.
            _access = Access;
            _checkImpersonations = CheckImpersonations;
        }

        /// <summary>
        /// override the security type, to be checked parse a performance review op security enum
        /// </summary>
        /// <returns></returns>
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.WebAPIPerformancePortal;
        }
    }
}
