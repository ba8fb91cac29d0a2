/*
 * Finds the applicant of a workflow process by ProcessID; the workflow access check grants access
 * when any returned ApplicantGenEntityID equals the caller's entity.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalsaZo.API.Base;

namespace ZalsaZo.API.Workflow
{
    public class iGetEntityInfoFromProcess : DataAccessInput
    {
        public iGetEntityInfoFromProcess(int processID)
        {
            ProcessID = processID;
        }

        public int ProcessID { get; set; }
    }

    /// <summary>The applicant of a workflow process.</summary>
    public class oGetEntityInfoFromProcess
    {
        public int ProcessID { get; set; }
        /// <summary>
        /// This is nullable, unlike ApplicantGenEntityID, which reads 0 when its column is absent
        /// from the row.
        /// </summary>
        public int? ApplicantEmployeeID { get; set; }
        public int ApplicantGenEntityID { get; set; }
    }

    public class oGetEntityInfoFromProcessList : List<oGetEntityInfoFromProcess>
    {
        public static Task<oGetEntityInfoFromProcessList> GetoGetEntityInfoFromProcessListAsync(iGetEntityInfoFromProcess input, bool ignoreCache = false)
        {
            // An empty list means no applicant was found; the access check then relies on the step
            // rows alone.
            var list = new oGetEntityInfoFromProcessList();
            list.AddRange(DataAccess.Query<oGetEntityInfoFromProcess>(input));
            return Task.FromResult(list);
        }
    }
}
