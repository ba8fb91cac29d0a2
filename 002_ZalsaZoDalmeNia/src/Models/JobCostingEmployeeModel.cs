/*
 * Carries job costing unit lines for one employee, whose keys come from PayrollBaseModel. Each
 * line names a pay run definition and a transaction code by ID and code. A line can add a list of
 * hierarchy header entries, a job grade and a job title, each by ID and code, along with units,
 * rates, amounts, dates and a note.
 */
using Newtonsoft.Json.Linq;
using ZalsaZo.DalmeNia.Models.Custom;
using System.Collections.Generic;

namespace ZalsaZo.DalmeNia.Models
{
    public class JobCostingEmployeeModel : PayrollBaseModel
    {
        /// <summary>
        /// UnitLines has no constructor default, so it stays null until assigned, unlike the list
        /// in PayslipTransactionCodeEmployeeModel.
        /// </summary>
        public List<JobCostingLineModel> UnitLines { get; set; }
    }

    public class HierarchyHeaderModel
    {
        public int HierarchyHeaderID { get; set; }
        public string HierarchyHeaderCode { get; set; }
        public int HierarchyID { get; set; }
        public string HierarchyCode { get; set; }
    }

    public class JobGradeModel
    {
        public int JobGradeID { get; set; }
        public string JobGradeCode { get; set; }
    }

    public class JobTitleModel
    {
        public int JobTitleID { get; set; }
        public string JobTitleCode { get; set; }
    }

    public class JobCostingLineModel
    {
        public int PayRunDefinitonID { get; set; }

        public string PayRunDefinitionCode { get; set; }

        public int TransactionCodeID { get; set; }
        public string TransactionCode { get; set; }
        public List<HierarchyHeaderModel> HierarchyList { get; set; }
        public JobGradeModel JobGrade { get; set; }
        public JobTitleModel JobTitle { get; set; }
        public System.DateTime? DateWorked { get; set; }
        /// <summary>
        /// Units is a non-nullable decimal that defaults to 0. Rate, ChargeOutRate, InputAmount and
        /// AdditionalUnits are nullable and can be left out.
        /// </summary>
        public decimal Units { get; set; }
        public decimal? Rate { get; set; }
        public decimal? ChargeOutRate { get; set; }
        public decimal? InputAmount { get; set; }
        public string JobCostCode { get; set; }
        public string Note { get; set; }
        public decimal? AdditionalUnits { get; set; }
        public System.DateTime? EndDate { get; set; }
    }
}
