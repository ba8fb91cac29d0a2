// Stand-in for CSLA .NET (Csla.Validation): the broken-rule types the project reads, written from its callers.
using System.Collections.Generic;

namespace Csla.Validation
{
    public enum RuleSeverity
    {
        Error,
        Warning,
        Information
    }

    public class BrokenRule
    {
        public string RuleName { get; set; }
        public string Description { get; set; }
        public string Property { get; set; }
        public string PropertyFriendlyName { get; set; }
        public RuleSeverity Severity { get; set; }
    }

    public class BrokenRulesCollection : List<BrokenRule>
    {
        public int ErrorCount => FindAll(r => r.Severity == RuleSeverity.Error).Count;
    }
}
