/*
 * Describes a unit line batch header: its code and descriptions, an optional template link, the
 * payslip type, option flags, references, processing status, action and error. The employees it
 * covers are held as UnitLineBatchEmployeeModel entries, each with its own field list.
 */
using ZalsaZo.DalmeNia.Base;
using ZalsaZo.DalmeNia.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;

namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Unit Line Batch header model
    /// </summary>
    public class UnitLineBatchHeaderModel
    {

        public int UnitLineBatchHeaderID { get; set; }
        public string Code { get; set; }
        public string ShortDescription { get; set; }
        public string LongDescription { get; set; }

        public int? UnitLineBatchHeaderTemplateID { get; set; }
        public string UnitLineBatchHeaderTemplateCode { get; set; }

        public string Comment { get; set; }

        public int PayslipTypeID { get; set; }
        public string PayslipType { get; set; }
        /// <summary>
        /// Every option flag starts false, so a header built or deserialized without them has every
        /// option off.
        /// </summary>
        public bool Verify { get; set; } = false;
        /// <summary>
        /// Verified and LevelCodeOnlyOnImport are nullable yet start false, so they are null only
        /// when a null is assigned or read.
        /// </summary>
        public bool? Verified { get; set; } = false;
        public bool SkipTerminated { get; set; } = false;
        public bool Override { get; set; } = false;
        public bool CreateLine { get; set; } = false;
        public bool? LevelCodeOnlyOnImport { get; set; } = false;
        public string UniqueBatchReference { get; set; }
        public string Reference1 { get; set; }
        public string Reference2 { get; set; }
        public bool ExcludeFromScheduler { get; set; } = false;

        public string ProcessingStatus { get; set; } //The current processing status of Batch
        public string Action { get; set; }
        public string ErrorMsg { get; set; }

        public List<UnitLineBatchEmployeeModel> EmployeeList { get; set; }
    }

}
