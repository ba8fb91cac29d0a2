namespace ZalsaZo.API.Base.Models
{
    /// <summary>
    /// The answer of a workflow access check: Result is true exactly when ErrorContent is empty. The process,
    /// submitter, approver and nominated approver are those of the checked step or process.
    /// </summary>
    public class CheckSecurityResultModelBase
    {
        public bool Result { get; set; }
        public string ErrorContent { get; set; } = string.Empty;
        public int ProcessID { get; set; }
        public int SubmitterGenEntityID { get; set; }
        public int? ApproverGenEntityID { get; set; }
        public int? NominatedApproverGenEntityID { get; set; }
    }
}
