/*
 * Reports whether a workflow step has the administrative privilege: ProcessID and StepApproverID
 * are passed as the match, and each matching oIsStepAdmin row comes back with its
 * AdministrativePrivilege flag.
 */
using System.Collections.Generic;
using ZalsaZo.API.Base;

namespace ZalsaZo.API.Workflow
{
    public class iIsStepAdmin : DataAccessInput
    {
        /// <summary>0 asks about the step alone.</summary>
        public iIsStepAdmin(int processID, int stepApproverID)
        {
            ProcessID = processID;
            StepApproverID = stepApproverID;
        }

        public int ProcessID { get; set; }
        public int StepApproverID { get; set; }
    }

    public class oIsStepAdmin
    {
        public int StepApproverID { get; set; }
        public bool AdministrativePrivilege { get; set; }
    }

    /// <summary>Whether a workflow step carries the administrative privilege.</summary>
    public class oIsStepAdminList : List<oIsStepAdmin>
    {
        /// <summary>
        /// Unlike the other list getters, this one is synchronous; a step with no row gives an
        /// empty list rather than a row whose flag is false.
        /// </summary>
        public static oIsStepAdminList GetoIsStepAdminList(iIsStepAdmin input)
        {
            var list = new oIsStepAdminList();
            list.AddRange(DataAccess.Query<oIsStepAdmin>(input));
            return list;
        }
    }
}
