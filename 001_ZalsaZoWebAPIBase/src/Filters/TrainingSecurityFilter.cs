using Sage.Base.WebAPI.Security;
using System.Security.Claims;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using VIP.Base.BaseBO.Security;
using VIP.Base.BaseBO.Security.Principle;

namespace ZalsaZo.WebAPI.Base.Filters
{   
    /// <summary>
    /// Carries an access level alongside the WebAPITrainingPortal call type. The parameterless
    /// constructor leaves Access at the enum's default value.
    /// </summary>
    public class TrainingSecurityFilter : SecurityBaseActionFilter
    {
        /// <summary>
        /// Private property for getting access level
        /// </summary>
        private VIP.Base.BaseBO.Workflow.WorkflowConst.eWorkflowAccess _access;

        /// <summary>
        /// Get Access level for in this security filter
        /// </summary>
        public VIP.Base.BaseBO.Workflow.WorkflowConst.eWorkflowAccess Access { get { return _access; } }

        /// <summary>
        /// Standard contructor, check the Training contract with NoAccess
        /// </summary>
        public TrainingSecurityFilter() : base() { }

        /// <summary>
        /// Overriding constructor for setting NoAccess
        /// </summary>
        /// <param name="Access"></param>
        public TrainingSecurityFilter(VIP.Base.BaseBO.Workflow.WorkflowConst.eWorkflowAccess Access) : base()
        {
            // Access cannot change after construction, because the property has a getter only.
            _access = Access;

        }

        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.WebAPITrainingPortal;
        }
    }
}
