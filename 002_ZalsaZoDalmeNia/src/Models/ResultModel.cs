using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using VIP.BaseInterfaces.WebAPI.Base;

namespace ZalsaZo.DalmeNia.Models
{
    /// <summary>
    /// A response object
    /// </summary>
    public class ResultModel : IResultModel
    {

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ResultModel()
        {
            // This starts empty, so ContainsErrorRules and ShouldSerializeBusinessRules see no
            // rules on a new result. That state gives status "N".
            BusinessRules = new List<IPropertyRulesCollectionModel>();
        }

        /// <summary>
        /// Code completed successfully
        /// </summary>
        /// <remarks>
        /// Based RFC2616 standards
        /// </remarks>
        public bool Success { get; set; }

        /// <summary>
        /// Business rules
        /// </summary>
        /// <remarks>
        /// Based RFC2616 standards
        /// </remarks>      
        [JsonProperty(ItemConverterType = typeof(PropertyRulesCollectionModelConverter<PropertyRulesCollectionModel>))]
        public List<IPropertyRulesCollectionModel> BusinessRules { get; set; }

        /// <summary>
        /// Response properties
        /// </summary>
        /// <remarks>
        /// Based RFC2616 standards
        /// </remarks>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public dynamic Data { get; set; }

        /// <summary>
        /// Message description
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; }

        /// <summary>
        /// Returns <c>true</c> if the <see cref="BusinessRules"/> have an error rules.
        /// </summary>
        /// <returns>true if the <see cref="BusinessRules"/> have an error rules.</returns>
        public bool ContainsErrorRules()
        {
            // A null or empty list means no errors, even when Success is false.
            if (BusinessRules == null || BusinessRules.Count == 0) return false;

            foreach (var r in BusinessRules)
            {
                // The loop stops at the first property with any error rule, so one error anywhere
                // is enough.
                if (r.ErrorRulesCollection != null && r.ErrorRulesCollection.Count > 0) return true;
            }

            return false;
        }

        /// <summary>
        /// Returns <c>true</c> if the <see cref="BusinessRules"/> have an warning rules.
        /// </summary>
        /// <returns>true if the <see cref="BusinessRules"/> have a warning rules.</returns>
        public bool ContainsWarningRules()
        {
            // A null or empty list means no warnings.
            if (BusinessRules == null || BusinessRules.Count == 0) return false;

            foreach (var r in BusinessRules)
            {
                if (r.WarningRulesCollection != null && r.WarningRulesCollection.Count > 0) return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the current response status.
        /// </summary>
        /// <returns>N - No Rule, E - Error Rule, W - Warning Rule, B = Both.</returns>
        public string GetResultStatus()
        {
            // The order matters. Both checks come first, then neither, then each alone. The final
            // empty string cannot be reached. For example, errors with no warnings give "E".
            if (ContainsErrorRules() && ContainsWarningRules()) return "B";
            if (!ContainsErrorRules() && !ContainsWarningRules()) return "N";
            if (ContainsErrorRules()) return "E";
            if (ContainsWarningRules()) return "W";
            return string.Empty;
        }

        /// <summary>
        /// Deserialize a object
        /// </summary>
        /// <param name="ModelJSON">The object to be deserialize</param>
        /// <returns>Object Result</returns>
        public static ResultModel DeserializeModel(string ModelJSON)
        {
            // Deserializing into the concrete type lets the item converter attribute build the
            // BusinessRules entries. The cast back always succeeds, or gives null when the JSON is
            // "null".
            IResultModel response = Newtonsoft.Json.JsonConvert.DeserializeObject<ResultModel>(ModelJSON);
            return response as ResultModel;
        }


        /// <summary>
        /// Determines whether the <see cref="BusinessRules"/> property should be serialized.
        /// </summary>
        /// <returns>true if the <see cref="BusinessRules"/> property should be serialized.</returns>
        public bool ShouldSerializeBusinessRules()
        {
            // When the list is null or empty, BusinessRules is left out of the JSON entirely.
            // After a round trip it then comes back as the empty list the constructor made.
            return BusinessRules != null && BusinessRules.Any();
        }
    }
}
