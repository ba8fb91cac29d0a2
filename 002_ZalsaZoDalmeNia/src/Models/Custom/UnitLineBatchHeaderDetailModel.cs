using System;
using System.Collections.Generic;

namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Sage Africa People API wrapper method contract model.
    /// Used for creating and updating UnitLineBatch data.
    /// </summary>
    public class UnitLineBatchHeaderDetailModel
    {
        /// <summary>
        /// UnitLineBatchHeader ID.
        /// </summary>
        public int UnitLineBatchHeaderID { get; set; }

        /// <summary>
        /// Batch Code. (Required)
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Short Description
        /// </summary>
        public string ShortDescription { get; set; }

        /// <summary>
        /// Long Description
        /// </summary>
        public string LongDescription { get; set; }

        /// <summary>
        /// ProcessingStatus
        /// </summary>
        public string ProcessingStatus { get; set; }

        /// <summary>
        /// Batch LineType
        /// </summary>
        public string BatchLineType { get; set; }

        /// <summary>
        /// Comment
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Batch Instance Type
        /// </summary>
        public string BatchInstanceType { get; set; }

        /// <summary>
        /// Company ID. (Required)
        /// </summary>
        public int CompanyID { get; set; }

        /// <summary>
        /// Company Rule ID. (Required)
        /// </summary>
        public int CompanyRuleID { get; set; }

        /// <summary>
        /// Payrun  ID. (Required)
        /// </summary>
        public int PayRunDefID { get; set; }

        /// <summary>
        /// Payslip Type ID. (Required)
        /// </summary>
        public int PayslipTypeID { get; set; }

        /// <summary>
        /// Payslip Type. 
        /// </summary>
        public string PayslipType { get; set; }

        /// <summary>
        /// Override
        /// </summary>
        public bool Override { get; set; }

        /// <summary>
        /// CreateLine
        /// </summary>
        public bool CreateLine { get; set; }

        /// <summary>
        /// Error Message
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// DateCaptured
        /// </summary>
        public DateTime? DateCaptured { get; set; }

        /// <summary>
        /// CapturedBy
        /// </summary>
        public string CapturedBy { get; set; }

        /// <summary>
        /// DateProcessed
        /// </summary>
        public DateTime? DateProcessed { get; set; }

        /// <summary>
        /// ProcessedBy
        /// </summary>
        public string ProcessedBy { get; set; }

        /// <summary>
        /// Unit Line Batch Employee List
        /// </summary>
        public List<UnitLineBatchEmployeeModel> EmployeeList { get; set; }
    }
}
