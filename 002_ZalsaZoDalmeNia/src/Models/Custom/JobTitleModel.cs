using System.Collections.Generic;

namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Sage Africa People API wrapper model.
    /// Used to describe the GetJobTitle method response.
    /// </summary>
    public class JobTitleListModel
    {
        /// <summary>
        /// JobTitleList.
        /// </summary>
        public List<JobTitleAPIModel> JobTitleList { get; set; }
    }

    /// <summary>
    /// Sage Africa People API wrapper model.
    /// </summary>
    public class JobTitleAPIModel
    {
        /// <summary>
        /// Job Title Code.
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// Job Title Short Description.
        /// </summary>
        public string ShortDescription { get; set; }
        /// <summary>
        /// Job Title Long Description.
        /// </summary>
        public string LongDescription { get; set; }
        /// <summary>
        /// Job Title Comment.
        /// </summary>
        public string Comment { get; set; }
        /// <summary>
        /// Job Title Status.
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// JobTitleTypeID.
        /// </summary>
        public int JobTitleTypeID { get; set; }
    }

    /// <summary>
    /// Sage Africa People API wrapper model.
    /// Used to describe the JobGrade.
    /// </summary>
    public class JobGradeAPIModel
    {
        /// <summary>
        /// Job Grade Code.
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// Job Grade Short Description.
        /// </summary>
        public string ShortDescription { get; set; }
        /// <summary>
        /// Job Grade Long Description.
        /// </summary>
        public string LongDescription { get; set; }
        /// <summary>
        /// Job Grade Status.
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// Job Grade Comment.
        /// </summary>
        public string Comment { get; set; }
        /// <summary>
        /// Job Grade JobGradeId.
        /// </summary>
        public int JobGradeId { get; set; }
    }

    /// <summary>
    /// Sage Africa People API wrapper model.
    /// Used to describe the Job Grade Models.
    /// </summary>
    public class JobGradeAPIListModel
    {
        /// <summary>
        /// JobGrades.
        /// </summary>
        public List<JobGradeAPIModel> JobGrades { get; set; }
    }
}
