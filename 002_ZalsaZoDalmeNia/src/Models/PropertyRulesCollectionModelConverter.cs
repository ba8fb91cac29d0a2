/*
 * Newtonsoft.Json converter that builds a PropertyRulesCollectionModel from a JSON object by
 * reflection, filling each readable and writable property from the token of matching name.
 * Properties whose names end in "Collection" are read as BusinessRuleModel lists and stored as
 * IBusinessRuleModel lists. Writing goes through the default token conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VIP.BaseInterfaces.WebAPI.Base;

namespace ZalsaZo.DalmeNia.Models
{
    public class PropertyRulesCollectionModelConverter<T> : JsonConverter
    {
        /// <summary>
        /// Inherited from base.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            // Returning false keeps the serializer from choosing this converter from a converters
            // list, so it applies only where named directly, such as through a JsonConverter
            // attribute.
            return false;
        }

        /// <summary>
        /// Inherited from base.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var root = JObject.Load(reader);

            var returnObj = Activator.CreateInstance(typeof(PropertyRulesCollectionModel)) as PropertyRulesCollectionModel;

            foreach (var property in typeof(PropertyRulesCollectionModel).GetProperties().Where(p => p.CanRead && p.CanWrite))
            {
                var jsonProperty = property.GetCustomAttributes(true).OfType<JsonPropertyAttribute>().FirstOrDefault();
                // The JSON key is the JsonProperty attribute's name when one is set, otherwise the
                // property name.
                var jProperty = jsonProperty?.PropertyName ?? property.Name;

                //special particular contract requirement

                if (property.Name.EndsWith("Collection", StringComparison.InvariantCultureIgnoreCase))
                    jProperty = property.Name;

                var token = root.SelectToken(jProperty);
                // A missing or null token leaves the property at the value the constructor gave
                // it.
                if ((token == null) || (token.Type == JTokenType.Null))
                    continue;

                if (property.Name.EndsWith("Collection", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Tokens are deserialized as concrete BusinessRuleModel objects, then copied
                    // into a List<IBusinessRuleModel> when assigned.
                    var obj = token.ToObject(typeof(List<BusinessRuleModel>), serializer) as List<BusinessRuleModel>;
                    property.SetValue(returnObj, obj.ToList<IBusinessRuleModel>());
                }
                else
                {
                    var obj = token.ToObject(property.PropertyType, serializer);
                    property.SetValue(returnObj, obj);
                }
            }

            return returnObj;
        }

        /// <summary>
        /// Inherited from base.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // JToken.FromObject is called with its default settings, not with the serializer
            // passed in.
            var jsonToken = JToken.FromObject(value);
            jsonToken?.WriteTo(writer);
        }
    }
}
