using System.Collections.Generic;

namespace ZalsaZo.API.Base
{
    public enum RuleSeverity
    {
        Error,
        Warning,
        Success
    }

    /// <summary>One rule result on a property of a business object.</summary>
    public class BusinessRule
    {
        public string PropertyName { get; set; }
        public string PropertyFriendlyName { get; set; }
        public RuleSeverity Severity { get; set; }
        public string Message { get; set; }
    }

    /// <summary>The rule results of a business object, in the order they were found.</summary>
    public class BusinessRuleList : List<BusinessRule>
    {
    }

    /// <summary>How the signed-in user may reach a property.</summary>
    public enum PropertyAccess
    {
        None,
        Read,
        ReadWrite
    }
}
