// Stand-in for the ERP framework (VIP.Base.BaseBO.Workflow): workflow constants, written from their callers.
namespace VIP.Base.BaseBO.Workflow
{
    public class WorkflowConst
    {
        /// <summary>
        /// A workflow access level. The reports-to flags hold it as a number: 0 hides, 1 views,
        /// 2 edits. The presets' names (WriteEnabled, ReadOnly) share the values of Edit and View.
        /// </summary>
        public enum eWorkflowAccess
        {
            Hide = 0,
            NoAccess = Hide,
            View = 1,
            ReadOnly = View,
            Edit = 2,
            WriteEnabled = Edit,
        }
    }
}
