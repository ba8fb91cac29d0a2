/*
 * One contact entry of an entity: type ID and code plus the detail text; a null JsonPropertyList
 * is left out of serialized JSON.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZalsaZo.DalmeNia.Models
{
    public class EntityContactModel
    {
        public int? ContactID { get; set; }
        public int? ContactTypeID { get; set; }
        public string ContactTypeCode { get; set; }
        public string ContactDetail { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<string> JsonPropertyList { get; set; }
    }
}
