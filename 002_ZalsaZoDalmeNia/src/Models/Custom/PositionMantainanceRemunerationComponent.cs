using Newtonsoft.Json;
using System.Collections.Generic;

namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Sage Africa People API wrapper model.
    /// </summary>
    public class PositionMantainanceRemunerationComponent
    {
        /// <summary>
        /// HREntityComponentRelationshipID.
        /// </summary>
        public int HREntityComponentRelationshipID { get; set; }
        /// <summary>
        /// ComponentTypeID.
        /// </summary>
        public int ComponentTypeID { get; set; }

        /// <summary>
        /// Display value for the Lookup : ComponentType
        /// </summary>
        public string ComponentType { get; set; }

        /// <summary>
        /// Display value for the Lookup : ComponentCode
        /// </summary>
        public string ComponentCode { get; set; }

        /// <summary>
        /// ComponentID.
        /// </summary>
        public int ComponentID { get; set; }

        /// <summary>
        /// ComponentMinimum.
        /// </summary>
        public decimal ComponentMinimum { get; set; }

        /// <summary>
        /// ComponentMiddle.
        /// </summary>
        public decimal ComponentMiddle { get; set; }
        /// <summary>
        /// ComponentMaximum.
        /// </summary>
        public decimal ComponentMaximum { get; set; }

        /// <summary>
        /// MarketMinimum.
        /// </summary>
        public decimal MarketMinimum { get; set; }

        /// <summary>
        /// MarketMiddle.
        /// </summary>
        public decimal MarketMiddle { get; set; }
        /// <summary>
        /// MarketMaximum.
        /// </summary>
        public decimal MarketMaximum { get; set; }
        /// <summary>
        /// JsonPropertyAttribute NullValueHandler : Handling custom model serialization
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<string> JsonPropertyList { get; set; }
    }
}
