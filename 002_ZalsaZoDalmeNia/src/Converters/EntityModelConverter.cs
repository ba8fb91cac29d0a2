/*
 * Reads an EntityModel from JSON. It loads the object, creates an instance of the requested type
 * and copies each token whose key matches a read-write EntityModel property. Writing is left to
 * the default serializer, and CanConvert returning false means the converter applies only where it
 * is attached explicitly.
 */
using ZalsaZo.DalmeNia.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;

namespace ZalsaZo.DalmeNia.Converters
{
    public class EntityModelConverter : JsonConverter
    {
        public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jObject = JObject.Load(reader);
            var result = System.Activator.CreateInstance(objectType) as EntityModel;

            var objProperties = typeof(EntityModel).GetProperties()
                                   .Where(p => p.CanRead && p.CanWrite);

            foreach (var property in objProperties)
            {
                var jsonPropertyAttribute = property.GetCustomAttributes(true).OfType<JsonPropertyAttribute>().FirstOrDefault();
                // An attribute without PropertyName falls back to the CLR name here, whereas
                // EmployeeTakeOnConverter skips such a property.
                string name = jsonPropertyAttribute?.PropertyName ?? property.Name;

                if (string.IsNullOrEmpty(name))
                    continue;

                JToken value = jObject.SelectToken(name);
                // A missing key or a JSON null leaves the property at its constructed value.
                if (value != null && value.Type != JTokenType.Null)
                {
                    object jsonValue = value.ToObject(property.PropertyType, serializer);
                    property.SetValue(result, jsonValue);
                }
            }

            return result;
        }

        public override bool CanConvert(System.Type objectType)
        {
            return false;
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new System.NotSupportedException();
        }
    }
}
