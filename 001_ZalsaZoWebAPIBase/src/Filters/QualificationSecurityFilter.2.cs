/*
 * Security filter for qualification requests: it reports QualificationRequest as its call type and
 * carries a workflow access level.
 */
using Sage.Base.WebAPI.Security;
using VIP.Base.BaseBO.Workflow;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class QualificationSecurityFilter : SecurityBaseActionFilter
    {
        /// <summary>
        /// Starts as Normal, so the parameterless constructor gives Normal access, and the other
        /// constructor replaces it; the public Access getter lets the service that receives the
        /// filter read it.
        /// </summary>
        private WorkflowConst.eWorkflowAccess _access = WorkflowConst.eWorkflowAccess.Normal;

        public WorkflowConst.eWorkflowAccess Access
        {
            get { return _access; }
        }

        public QualificationSecurityFilter()
        { }

        public QualificationSecurityFilter(WorkflowConst.eWorkflowAccess Access)
        {
            _access = Access;
        }

        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.QualificationRequest;
        }
    }
}
