/*
 * Security filter that reports the PerformanceContractAccess call type while exposing a workflow
 * access level and an impersonation-check flag.
 */
using VIP.Base.BaseBO.Document;
using VIP.Base.BaseBO.Workflow;
using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class PerformanceContractSecurityFilter : SecurityBaseActionFilter
    {
        /// <summary>
        /// These remain Undefined and false when the parameterless constructor is used.
        /// </summary>
        private WorkflowConst.eWorkflowAccess _access = WorkflowConst.eWorkflowAccess.Undefined;
        private bool _checkImpersonations = false;

        public PerformanceContractSecurityFilter()
        {
        }

        public PerformanceContractSecurityFilter(WorkflowConst.eWorkflowAccess Access, bool CheckImpersonations = false)
        {
            this._access = Access;
            this._checkImpersonations = CheckImpersonations;
        }

        /// <summary>
        /// Read-only views of values fixed at construction, as in the four preset subclasses.
        /// </summary>
        public WorkflowConst.eWorkflowAccess Access { get { return this._access; } }
        public bool CheckImpersonations { get { return this._checkImpersonations; } }

        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.PerformanceContractAccess;
        }
    }
}
