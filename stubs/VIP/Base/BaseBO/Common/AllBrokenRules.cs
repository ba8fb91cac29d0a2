// Stand-in for the ERP framework (VIP.Base.BaseBO.Common): the broken rules of one kind on a business object, written
// from its callers.
using System.Collections.Generic;
using Csla.Validation;
using VIP.BaseInterfaces.BaseBO.Base;

namespace VIP.Base.BaseBO.Common
{
    public class AllBrokenRules : List<AllBrokenRule>
    {
        /// <summary>The object's broken rules (checked now) whose kind is <paramref name="errorType"/>.</summary>
        public static AllBrokenRules NewAllBrokenRules(IVIPBusinessCommon businessObject, AllBrokenRule.ErrorTypeValues errorType)
        {
            var result = new AllBrokenRules();
            if (businessObject == null)
            {
                return result;
            }
            foreach (BrokenRule rule in businessObject.BrokenRulesCollection)
            {
                var kind = rule.Severity == RuleSeverity.Error ? AllBrokenRule.ErrorTypeValues.Error
                    : rule.Severity == RuleSeverity.Warning ? AllBrokenRule.ErrorTypeValues.Warning
                    : AllBrokenRule.ErrorTypeValues.Information;
                if (kind == errorType)
                {
                    result.Add(new AllBrokenRule
                    {
                        PropertyName = rule.Property,
                        PropertyFriendlyName = rule.PropertyFriendlyName,
                        Description = rule.Description,
                        ErrorType = kind
                    });
                }
            }
            return result;
        }
    }
}
