using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Sage Africa People API wrapper model.
    /// </summary>
    public class PositionMaintenanceHeaderDetails
    {
        /// <summary>
        /// HREntityID.
        /// </summary>
        public int HREntityId { get; set; }

        /// <summary>
        /// Display value for the Lookup : PositionStatus
        /// </summary>
        public string PositionStatus { get; set; }

        /// <summary>
        /// VacancyDate.
        /// </summary>
        public DateTime? VacancyDate { get; set; }

        /// <summary>
        /// Position Code.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Position ShortDescription.
        /// </summary>
        public string ShortDescription { get; set; }

        /// <summary>
        /// Position LongDescription.
        /// </summary>
        public string LongDescription { get; set; }

        /// <summary>
        /// JobTemplateID.
        /// </summary>
        public int? JobTemplateID { get; set; }

        /// <summary>
        /// Display value for the Lookup : JobTemplate
        /// </summary>
        public string JobTemplate { get; set; }

        /// <summary>
        /// NatureOfPositionID.
        /// </summary>
        public int? NatureOfPositionID { get; set; }

        /// <summary>
        /// Display value for the Lookup : NatureOfPosition
        /// </summary>
        public string NatureOfPosition { get; set; }

        /// <summary>
        /// ReportsToPositionID.
        /// </summary>
        public int? ReportsToPositionID { get; set; }

        /// <summary>
        /// Display value for the Lookup : ReportsToPosition
        /// </summary>
        public string ReportsToPosition { get; set; }

        /// <summary>
        /// Position Status.
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// JsonPropertyAttribute NullValueHandler : Handling custom model serialization
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<string> JsonPropertyList { get; set; }
    }
}
