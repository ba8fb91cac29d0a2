// Stand-in for the ERP framework (VIP.BaseInterfaces.BaseBO.Base): a Web API model that can be saved onto a business
// object, written from its callers.
namespace VIP.BaseInterfaces.BaseBO.Base
{
    public interface IActionableBaseModel
    {
        /// <summary>Save even when the business object reports warnings.</summary>
        bool IgnoreWarnings { get; }

        /// <summary>What to do with the business object: "D" deletes it; anything else adds or updates.</summary>
        string Action { get; }

        /// <summary>The name of the model property that finds the business object, or empty for its key field.</summary>
        string GetKeyName();

        /// <summary>The value of that property.</summary>
        object GetKeyVal();

        /// <summary>Lets the model copy one property onto the business object itself; true when it did.</summary>
        bool HandleProperty(string propertyName, IActionableBaseModel model, IVIPBusinessCommon businessObject);
    }
}
