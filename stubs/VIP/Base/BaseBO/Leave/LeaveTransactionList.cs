// Stand-in for the ERP framework (VIP.Base.BaseBO.Leave): the leave transactions of an employee rule, written from
// their callers.
using System.Linq;
using Csla.Validation;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Leave
{
    public class LeaveTransactionList : VIPBusinessListBase<LeaveTransactionList, LeaveTransaction>
    {
        /// <summary>Savable when every item is valid and some item was changed.</summary>
        public bool IsSavable => IsValid && this.Any(i => i.IsDirty || i.IsNew || i.IsDeleted);

        /// <summary>The broken rules of every item.</summary>
        public BrokenRulesCollection GetBrokenRules()
        {
            var rules = new BrokenRulesCollection();
            foreach (var item in this) rules.AddRange(item.BrokenRulesCollection);
            return rules;
        }
    }
}
