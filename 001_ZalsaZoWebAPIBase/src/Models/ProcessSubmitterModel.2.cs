namespace ZalsaZo.WebAPI.Base.Models
{
    /// <summary>
    /// Workflow Model
    /// </summary>
    public class ProcessSubmitterModel
    {
        /// <summary>
        /// ProcessID of the Process being Submitted, Approved, or Declined.
        /// </summary>
        public int ProcessID { get; set; }

        /// <summary>
        /// Submitter is always required, while approver and nominated approver may be absent and
        /// are null when not supplied.
        /// </summary>
        public int SubmitterGenEntityID { get; set; }
        public int? ApproverGenEntityID { get; set; }
        public int? NominatedApproverGenEntityID { get; set; }

        public static readonly string ModelName = typeof(ProcessSubmitterModel).Name;
    }
}
