/*
 * Request body naming a process, its submitter entity and optional approver and nominated approver
 * entities.
 */
using ZalsaZo.API.Security;

namespace ZalsaZo.WebAPI.Base.Models
{
    public class ProcessSubmitterModel
    {
        public int ProcessID { get; set; }
        public int SubmitterGenEntityID { get; set; }
        public int? ApproverGenEntityID { get; set; }
        public int? NominatedApproverGenEntityID { get; set; }

        public static readonly string ModelName = typeof(ProcessSubmitterModel).Name;
    }
}
