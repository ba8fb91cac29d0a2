using Newtonsoft.Json;
using System.Collections.Generic;

namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Sage Africa People API wrapper model.
    /// </summary>
    public class PositionMaintenanceOtherInformation
    {
        /// <summary>
        /// CompanyID.
        /// </summary>
        public int? CompanyID { get; set; }

        /// <summary>
        /// Display value for the Lookup : Company
        /// </summary>
        public string Company { get; set; }

        /// <summary>
        /// CompanyRuleID.
        /// </summary>
        public int? CompanyRuleID { get; set; }

        /// <summary>
        /// Display value for the Lookup : CompanyRule
        /// </summary>
        public string CompanyRule { get; set; }

        /// <summary>
        /// Linked Employee.
        /// </summary>
        public string LinkedToEmployee { get; set; }

        /// <summary>
        /// ZoneCodeID
        /// </summary>
        public int? ZoneCodeID { get; set; }

        /// <summary>
        /// Display value for the Lookup : ZoneCode
        /// </summary>
        public string ZoneCode { get; set; }

        /// <summary>
        /// JobTitleID.
        /// </summary>
        public int? JobTitleID { get; set; }

        /// <summary>
        /// Display value for the Lookup : JobTitle
        /// </summary>
        public string JobTitle { get; set; }

        /// <summary>
        /// FunctionID.
        /// </summary>
        public int? FunctionID { get; set; }

        /// <summary>
        /// Display value for the Lookup : Function
        /// </summary>
        public string Function { get; set; }

        /// <summary>
        /// JobGradeID
        /// </summary>
        public int? JobGradeID { get; set; }

        /// <summary>
        /// Display value for the Lookup : JobGrade
        /// </summary>
        public string JobGrade { get; set; }

        /// <summary>
        /// JobGeneralID
        /// </summary>
        public int? JobGeneralID { get; set; }

        /// <summary>
        /// Display value for the Lookup : JobGeneral
        /// </summary>
        public string JobGeneral { get; set; }

        /// <summary>
        /// CompetencyRatingTypeID.
        /// </summary>
        public int? CompetencyRatingTypeID { get; set; }

        /// <summary>
        /// Display value for the Lookup : CompetencyRatingType
        /// </summary>
        public string CompetencyRatingType { get; set; }

        /// <summary>
        /// CompetencySetupTypeID
        /// </summary>
        public int? CompetencySetupTypeID { get; set; }

        /// <summary>
        /// Display value for the Lookup : CompetencySetupType
        /// </summary>
        public string CompetencySetupType { get; set; }

        /// <summary>
        /// KeyPerformanceRatingTypeID.
        /// </summary>
        public int? KeyPerformanceRatingTypeID { get; set; }

        /// <summary>
        /// Display value for the Lookup : KeyPerformanceRatingType
        /// </summary>
        public string KeyPerformanceRatingType { get; set; }

        /// <summary>
        /// PerformanceSetupTypeID 
        /// </summary>
        public int? PerformanceSetupTypeID { get; set; }

        /// <summary>
        /// Display value for the Lookup : PerformanceSetupType
        /// </summary>
        public string PerformanceSetupType { get; set; }

        /// <summary>
        /// LevelOfWorkID
        /// </summary>
        public int? LevelOfWorkID { get; set; }

        /// <summary>
        /// Display value for the Lookup : LevelOfWork
        /// </summary>
        public string LevelOfWork { get; set; }

        /// <summary>
        /// CriticalPositionID.
        /// </summary>
        public int? CriticalPositionID { get; set; }

        /// <summary>
        /// Display value for the Lookup : CriticalPosition
        /// </summary>
        public string CriticalPosition { get; set; }

        /// <summary>
        /// PayScaleID
        /// </summary>
        public int? PayScaleID { get; set; }

        /// <summary>
        /// Display value for the Lookup : PayScale
        /// </summary>
        public string PayScale { get; set; }

        /// <summary>
        /// AffectedEarningLineID.
        /// </summary>
        public int? AffectedEarningLineID { get; set; }

        /// <summary>
        /// Display value for the Lookup : AffectedEarningLine
        /// </summary>
        public string AffectedEarningLine { get; set; }

        /// <summary>
        /// JsonPropertyAttribute NullValueHandler : Handling custom model serialization
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<string> JsonPropertyList { get; set; }
    }
}
