/*
 * Reads one flat JSON object into an EmployeeTakeOnModel and its eight nested models. ReadJson
 * first fills the top-level model's read-write properties by matching JSON keys. Then, for each
 * nested model in a fixed order, it creates an instance if none was read and fills it from the
 * same top-level keys. Writing is left to the serializer's default logic, and this converter is
 * used only where it is attached explicitly.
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
    public class EmployeeTakeOnConverter : JsonConverter
    {
        /// <summary>
        /// existingValue is ignored, so a new object is always built and returned.
        /// </summary>
        public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Expects the reader at a JSON object and loads all of it into memory, so every later
            // lookup works on this one JObject.
            var jObject = JObject.Load(reader);
            // objectType must be EmployeeTakeOnModel or a subclass with a public parameterless
            // constructor for result to be set.
            var result = System.Activator.CreateInstance(objectType) as EmployeeTakeOnModel;

            // Properties are taken from EmployeeTakeOnModel itself, so members declared only on a
            // subclass are not read here. Read-only and write-only properties are skipped.
            var testProperties = typeof(EmployeeTakeOnModel).GetProperties().Where(p => p.CanRead && p.CanWrite);

            foreach (var property in testProperties)
            {
                // The JSON key is the JsonProperty name when one is given. An attribute with no
                // PropertyName yields null, and that property is skipped. A property without the
                // attribute uses its CLR name. Every block below repeats this same lookup.
                var jsonPropertyAttribute = property.GetCustomAttributes(true).OfType<JsonPropertyAttribute>().FirstOrDefault();
                string name = jsonPropertyAttribute != null ? jsonPropertyAttribute.PropertyName : property.Name;

                if (string.IsNullOrEmpty(name))
                    continue;

                // SelectToken treats the name as a JSON path, so a plain name reads a top-level
                // key, while a name holding dots or brackets reaches into nested tokens.
                JToken value = jObject.SelectToken(name);
                // A missing key or an explicit JSON null leaves the property at the value the
                // constructor gave it.
                if (value != null && value.Type != JTokenType.Null)
                {
                    // Converting through the passed serializer applies its settings and
                    // converters, so an object-valued token is deserialized whole into the
                    // property type.
                    object jsonValue = value.ToObject(property.PropertyType, serializer);
                    property.SetValue(result, jsonValue);
                }
            }

            // If the first pass already read an object for Employee, that instance is kept and the
            // flat keys below overwrite its matching properties. For example, if the nested object
            // gives X the value 1 and a top-level key X is 2, X ends as 2. Otherwise a new
            // instance is created here.
            if (result.Employee == null)
                result.Employee = new EmployeeModel();

            // Every nested block reads from the same top-level jObject, so a key that matches
            // properties in several models, including EmployeeTakeOnModel, sets each of them to
            // the same value.
            var employeeProperties = typeof(EmployeeModel).GetProperties().Where(p => p.CanRead && p.CanWrite);

            foreach (var property in employeeProperties)
            {
                var jsonPropertyAttribute = property.GetCustomAttributes(true).OfType<JsonPropertyAttribute>().FirstOrDefault();
                string name = jsonPropertyAttribute != null ? jsonPropertyAttribute.PropertyName : property.Name;

                if (string.IsNullOrEmpty(name))
                    continue;

                JToken value = jObject.SelectToken(name);
                if (value != null && value.Type != JTokenType.Null)
                {
                    object jsonValue = value.ToObject(property.PropertyType, serializer);
                    property.SetValue(result.Employee, jsonValue);
                }
            }
            
            // The remaining seven blocks repeat this pattern in order. Each block writes only to
            // its own nested instance, so the order among them does not change the results.
            if (result.GenEntity == null)
                result.GenEntity = new GenEntityModel();

            var genEntityProperties = typeof(GenEntityModel).GetProperties().Where(p => p.CanRead && p.CanWrite);

            foreach (var property in genEntityProperties)
            {
                var jsonPropertyAttribute = property.GetCustomAttributes(true).OfType<JsonPropertyAttribute>().FirstOrDefault();
                string name = jsonPropertyAttribute != null ? jsonPropertyAttribute.PropertyName : property.Name;

                if (string.IsNullOrEmpty(name))
                    continue;

                JToken value = jObject.SelectToken(name);
                if (value != null && value.Type != JTokenType.Null)
                {
                    object jsonValue = value.ToObject(property.PropertyType, serializer);
                    property.SetValue(result.GenEntity, jsonValue);
                }
            }

            if (result.EmployeeRule == null)
                result.EmployeeRule = new EmployeeRuleModel();

            var employeeRuleProperties = typeof(EmployeeRuleModel).GetProperties().Where(p => p.CanRead && p.CanWrite);

            foreach (var property in employeeRuleProperties)
            {
                var jsonPropertyAttribute = property.GetCustomAttributes(true).OfType<JsonPropertyAttribute>().FirstOrDefault();
                string name = jsonPropertyAttribute != null ? jsonPropertyAttribute.PropertyName : property.Name;

                if (string.IsNullOrEmpty(name))
                    continue;

                JToken value = jObject.SelectToken(name);
                if (value != null && value.Type != JTokenType.Null)
                {
                    object jsonValue = value.ToObject(property.PropertyType, serializer);
                    property.SetValue(result.EmployeeRule, jsonValue);
                }
            }

            if (result.EmployeeTax == null)
                result.EmployeeTax = new EmployeeTaxModel();

            var employeeTaxProperties = typeof(EmployeeTaxModel).GetProperties().Where(p => p.CanRead && p.CanWrite);

            foreach (var property in employeeTaxProperties)
            {
                var jsonPropertyAttribute = property.GetCustomAttributes(true).OfType<JsonPropertyAttribute>().FirstOrDefault();
                string name = jsonPropertyAttribute != null ? jsonPropertyAttribute.PropertyName : property.Name;

                if (string.IsNullOrEmpty(name))
                    continue;

                JToken value = jObject.SelectToken(name);
                if (value != null && value.Type != JTokenType.Null)
                {
                    object jsonValue = value.ToObject(property.PropertyType, serializer);
                    property.SetValue(result.EmployeeTax, jsonValue);
                }
            }

            if (result.EmployeeLeavePolicy == null)
                result.EmployeeLeavePolicy = new EmployeeLeavePolicyModel();

            var employeeLeavePolicyProperties = typeof(EmployeeLeavePolicyModel).GetProperties().Where(p => p.CanRead && p.CanWrite);

            foreach (var property in employeeLeavePolicyProperties)
            {
                var jsonPropertyAttribute = property.GetCustomAttributes(true).OfType<JsonPropertyAttribute>().FirstOrDefault();
                string name = jsonPropertyAttribute != null ? jsonPropertyAttribute.PropertyName : property.Name;

                if (string.IsNullOrEmpty(name))
                    continue;

                JToken value = jObject.SelectToken(name);
                if (value != null && value.Type != JTokenType.Null)
                {
                    object jsonValue = value.ToObject(property.PropertyType, serializer);
                    property.SetValue(result.EmployeeLeavePolicy, jsonValue);
                }
            }

            // Adding another nested model takes one more block like this before the return, plus a
            // matching read-write property on EmployeeTakeOnModel.
            if (result.PayslipDef == null)
                result.PayslipDef = new PayslipDefModel();

            var payslipDefProperties = typeof(PayslipDefModel).GetProperties().Where(p => p.CanRead && p.CanWrite);

            foreach (var property in payslipDefProperties)
            {
                var jsonPropertyAttribute = property.GetCustomAttributes(true).OfType<JsonPropertyAttribute>().FirstOrDefault();
                string name = jsonPropertyAttribute != null ? jsonPropertyAttribute.PropertyName : property.Name;

                if (string.IsNullOrEmpty(name))
                    continue;

                JToken value = jObject.SelectToken(name);
                if (value != null && value.Type != JTokenType.Null)
                {
                    object jsonValue = value.ToObject(property.PropertyType, serializer);
                    property.SetValue(result.PayslipDef, jsonValue);
                }
            }
            
            if (result.EmployeeFWL == null)
                result.EmployeeFWL = new EmployeeFWLModel();

            var employeeFWLProperties = typeof(EmployeeFWLModel).GetProperties().Where(p => p.CanRead && p.CanWrite);

            foreach (var property in employeeFWLProperties)
            {
                var jsonPropertyAttribute = property.GetCustomAttributes(true).OfType<JsonPropertyAttribute>().FirstOrDefault();
                string name = jsonPropertyAttribute != null ? jsonPropertyAttribute.PropertyName : property.Name;

                if (string.IsNullOrEmpty(name))
                    continue;

                JToken value = jObject.SelectToken(name);
                if (value != null && value.Type != JTokenType.Null)
                {
                    object jsonValue = value.ToObject(property.PropertyType, serializer);
                    property.SetValue(result.EmployeeFWL, jsonValue);
                }
            }

            if (result.EmployeeIndonesiaReportFieldsModel == null)
                result.EmployeeIndonesiaReportFieldsModel = new EmployeeIndonesiaReportFieldsModel();

            var employeeIndonesiaReportFieldsModelProperties = typeof(EmployeeIndonesiaReportFieldsModel).GetProperties().Where(p => p.CanRead && p.CanWrite);

            foreach (var property in employeeIndonesiaReportFieldsModelProperties)
            {
                var jsonPropertyAttribute = property.GetCustomAttributes(true).OfType<JsonPropertyAttribute>().FirstOrDefault();
                string name = jsonPropertyAttribute != null ? jsonPropertyAttribute.PropertyName : property.Name;

                if (string.IsNullOrEmpty(name))
                    continue;

                JToken value = jObject.SelectToken(name);
                if (value != null && value.Type != JTokenType.Null)
                {
                    object jsonValue = value.ToObject(property.PropertyType, serializer);
                    property.SetValue(result.EmployeeIndonesiaReportFieldsModel, jsonValue);
                }
            }

            // All eight nested models are assigned on return, even for an empty object {}, where
            // each one keeps its constructor defaults.
            return result;
        }

        /// <summary>
        /// Returning false stops the serializer from choosing this converter by type from its
        /// converter list. A JsonConverter attribute still applies it, because that path does not
        /// consult CanConvert.
        /// </summary>
        public override bool CanConvert(System.Type objectType)
        {
            return false;
        }

        /// <summary>
        /// With CanWrite false, the serializer writes these objects with its default logic and does
        /// not call WriteJson.
        /// </summary>
        public override bool CanWrite
        {
            get { return false; }
        }

        /// <summary>
        /// Only reachable by calling it directly, and then it throws.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new System.NotSupportedException();
        }
    }

}
