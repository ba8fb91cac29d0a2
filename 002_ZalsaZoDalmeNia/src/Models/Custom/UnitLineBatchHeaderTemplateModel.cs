/*
 * Holds the settings of a unit line batch template. These are its code and descriptions, line
 * type, optional job cost profile, company, filter strings, instance type, option flags and
 * reference fields.
 */
using ZalsaZo.DalmeNia.Base;
using ZalsaZo.DalmeNia.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Unit Line Batch header template model
    /// </summary>
    public class UnitLineBatchHeaderTemplateModel
    {
        public int UnitLineBatchHeaderTemplateID { get; set; }
        public string Code { get; set; } 
        public string ShortDescription { get; set; }
        public string LongDescription { get; set; }

        public string BatchLineType { get; set; }
        public int? JobCostProfileID { get; set; }

        public string Comment { get; set; }
        public int CompanyID { get; set; }

        /// <summary>
        /// Both filters are held as plain strings; nothing in this class parses them.
        /// </summary>
        public string CompanyRuleFilters { get; set; }
        public string PayRunDefFilters { get; set; }

        public string BatchInstanceType { get; set; }

        /// <summary>
        /// These flags share their names with those on UnitLineBatchHeaderModel and likewise start
        /// false.
        /// </summary>
        public bool Verify { get; set; } = false;
        public bool SkipTerminated { get; set; } = false;
        public bool Override { get; set; } = false;
        public bool CreateLine { get; set; } = false;

        public string UniqueBatchReference { get; set; }
        public string Reference1 { get; set; }
        public string Reference2 { get; set; }
    }

}
