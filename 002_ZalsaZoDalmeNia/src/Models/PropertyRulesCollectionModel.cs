using System.Collections.Generic;
using System.Linq;
using VIP.BaseInterfaces.WebAPI.Base;


namespace ZalsaZo.DalmeNia.Models
{
    /// <summary>
    /// Property rule collection model
    /// </summary>
    public class PropertyRulesCollectionModel : IPropertyRulesCollectionModel
    {
        /// <summary>
        /// Property Name
        /// </summary>
        public string PropertyName { get; set; }
        /// <summary>
        /// Property Friendly Name
        /// </summary>
        public string PropertyFriendlyName { get; set; }
        /// <summary>
        /// Error Rule collection for the property
        /// </summary>
        public List<IBusinessRuleModel> ErrorRulesCollection { get; set; }
        /// <summary>
        /// List of warning rules
        /// </summary>
        public List<IBusinessRuleModel> WarningRulesCollection { get; set; }
        /// <summary>
        /// List of success rules
        /// </summary>
        public List<IBusinessRuleModel> SuccessRulesCollection { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public PropertyRulesCollectionModel()
        {
            // The collections start empty, not null. Rules can be added without checks, and the
            // ShouldSerialize methods still leave them out of JSON.
            ErrorRulesCollection = new List<IBusinessRuleModel>();
            WarningRulesCollection = new List<IBusinessRuleModel>();
            SuccessRulesCollection = new List<IBusinessRuleModel>();
        }

        /// <summary>
        /// Determines whether the <see cref="ErrorRulesCollection"/> property should be serialized.
        /// </summary>
        /// <returns>true if the <see cref="ErrorRulesCollection"/> property should be serialized.</returns>
        public bool ShouldSerializeErrorRulesCollection()
        {
            // Newtonsoft.Json calls this by naming convention. Null and empty lists are both left
            // out, so consumers must treat a missing property as "no rules".
            return ErrorRulesCollection != null && ErrorRulesCollection.Any();
        }

        /// <summary>
        /// Determines whether the <see cref="WarningRulesCollection"/> property should be serialized.
        /// </summary>
        /// <returns>true if the <see cref="WarningRulesCollection"/> property should be serialized.</returns>
        public bool ShouldSerializeWarningRulesCollection()
        {
            // This works the same way as the error rules: it writes the property only when the
            // list has at least one entry.
            return WarningRulesCollection != null && WarningRulesCollection.Any();
        }

        /// <summary>
        /// Determines whether the <see cref="SuccessRulesCollection"/> property should be serialized.
        /// </summary>
        /// <returns>true if the <see cref="SuccessRulesCollection"/> property should be serialized.</returns>
        public bool ShouldSerializeSuccessRulesCollection()
        {
            // This works the same way: an empty success list is left out of JSON.
            return SuccessRulesCollection != null && SuccessRulesCollection.Any();
        }

    }
}
