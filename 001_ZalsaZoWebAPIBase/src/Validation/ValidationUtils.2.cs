/*
 * Turns broken-rule lists from three rule sources into per-property Web API models. Each
 * ConvertRules overload walks its input once. For each rule it finds or creates the group for the
 * rule's property name, then puts the rule's message into the error, warning or success collection
 * chosen by its severity, skipping a message already in that collection. Groups appear in the
 * order their property is first met, and a null input yields an empty list. ConvertSimpleRules
 * builds a lighter model holding one message per property.
 */
using Csla.Validation;
using Sage.Base.WebAPI.Base.Models;
using ZalsaZo.API.Base;
using System.Collections.Generic;
using VIP.BaseInterfaces.Data;
using VIP.BaseInterfaces.WebAPI.Base;


namespace ZalsaZo.WebAPI.Base.Validation
{
    public class ValidationUtils
    {
        /// <summary>
        /// Groups ZalsaZo rules by PropertyName. Example: rules (Name, Error, "Required"), (Name,
        /// Error, "Required") and (Age, Warning, "Too low") give two groups: Name with one error
        /// message and Age with one warning message.
        /// </summary>
        public static List<IPropertyRulesCollectionModel> ConvertRules(ZalsaZo.API.Base.BusinessRuleList boRuleList)
        {
            List<IPropertyRulesCollectionModel> ret = new List<IPropertyRulesCollectionModel>();

            // A null list is treated as having no rules, so callers get a list rather than null.
            if (boRuleList == null)
                return ret;
            foreach (var rule in boRuleList)
            {
                IPropertyRulesCollectionModel properyRulesCollectionModel = null;

                // This is a linear search over the groups built so far. Names are compared with
                // ordinal, case-sensitive string equality, so "Name" and "name" form separate
                // groups. The cost grows with the number of rules times the number of distinct
                // properties.
                foreach (IPropertyRulesCollectionModel exRulesColection in ret)
                {
                    if (exRulesColection.PropertyName != rule.PropertyName)
                        continue;

                    // Reusing the found group keeps all rules for one property in a single entry.
                    properyRulesCollectionModel = exRulesColection;
                    break;
                }

                if (properyRulesCollectionModel == null)
                {
                    // The friendly name comes from the first rule seen for a property, and later
                    // rules for that property do not change it. The group is added before the
                    // severity is checked, so a rule with an unhandled severity still leaves a
                    // group, possibly with empty collections.
                    properyRulesCollectionModel = new PropertyRulesCollectionModel();
                    properyRulesCollectionModel.PropertyName = rule.PropertyName;
                    properyRulesCollectionModel.PropertyFriendlyName = rule.PropertyFriendlyName;
                    ret.Add(properyRulesCollectionModel);
                }

                BusinessRuleModel businessRule = new BusinessRuleModel();
                businessRule.Message = rule.Message;
                // exists is reset for every rule, and the check only scans the one collection
                // matching this rule's severity, so the same text can appear once as an error and
                // once as a warning for a property.
                bool exists = false;
                switch (rule.Severity)
                {
                    case ZalsaZo.API.Base.RuleSeverity.Error:
                        //has the message being already added?
                        foreach (var errRule in properyRulesCollectionModel.ErrorRulesCollection)
                        {
                            if (errRule.Message == businessRule.Message)
                                exists = true;
                        }
                        if (!exists)
                            properyRulesCollectionModel.ErrorRulesCollection.Add(businessRule);
                        break;
                    case ZalsaZo.API.Base.RuleSeverity.Warning:
                        //has the message being already added?
                        foreach (var errRule in properyRulesCollectionModel.WarningRulesCollection)
                        {
                            if (errRule.Message == businessRule.Message)
                                exists = true;
                        }
                        if (!exists)
                            properyRulesCollectionModel.WarningRulesCollection.Add(businessRule);
                        break;
                    case ZalsaZo.API.Base.RuleSeverity.Success:
                        //has the message being already added?
                        foreach (var errRule in properyRulesCollectionModel.SuccessRulesCollection)
                        {
                            if (errRule.Message == businessRule.Message)
                                exists = true;
                        }
                        if (!exists)
                            properyRulesCollectionModel.SuccessRulesCollection.Add(businessRule);
                        break;
                    // Severities other than these three add no message.
                    default:
                        break;
                }

            }

            return ret;
        }

        /// <summary>
        /// Uses the same grouping as the ZalsaZo overload, but reads the CSLA rule's Property and
        /// Description members.
        /// </summary>
        public static List<IPropertyRulesCollectionModel> ConvertRules(Csla.Validation.BrokenRulesCollection boRuleList)
        {
            List<IPropertyRulesCollectionModel> ret = new List<IPropertyRulesCollectionModel>();

            if (boRuleList == null)
                return ret;
            foreach (var rule in boRuleList)
            {
                IPropertyRulesCollectionModel properyRulesCollectionModel = null;

                // Lookup uses rule.Property, the same member that set each group's PropertyName
                // below, so matching stays consistent within one call.
                foreach (IPropertyRulesCollectionModel exRulesColection in ret)
                {
                    if (exRulesColection.PropertyName != rule.Property)
                        continue;

                    properyRulesCollectionModel = exRulesColection;
                    break;
                }

                if (properyRulesCollectionModel == null)
                {
                    properyRulesCollectionModel = new PropertyRulesCollectionModel();
                    properyRulesCollectionModel.PropertyName = rule.Property;
                    properyRulesCollectionModel.PropertyFriendlyName = rule.PropertyFriendlyName;
                    ret.Add(properyRulesCollectionModel);
                }

                // Description becomes the message, and the de-duplication below compares only this
                // text, not rule names or other fields.
                BusinessRuleModel businessRule = new BusinessRuleModel();
                businessRule.Message = rule.Description;
                bool exists = false;
                switch (rule.Severity)
                {
                    case Csla.Validation.RuleSeverity.Error:
                        //has the message being already added?
                        foreach (var errRule in properyRulesCollectionModel.ErrorRulesCollection)
                        {
                            if (errRule.Message == businessRule.Message)
                                exists = true;
                        }
                        if (!exists)
                            properyRulesCollectionModel.ErrorRulesCollection.Add(businessRule);
                        break;
                    case Csla.Validation.RuleSeverity.Warning:
                        //has the message being already added?
                        foreach (var errRule in properyRulesCollectionModel.WarningRulesCollection)
                        {
                            if (errRule.Message == businessRule.Message)
                                exists = true;
                        }
                        if (!exists)
                            properyRulesCollectionModel.WarningRulesCollection.Add(businessRule);
                        break;
                    // CSLA's Information severity is filed into the success collection, since it
                    // has no success counterpart of its own.
                    case Csla.Validation.RuleSeverity.Information:
                        //has the message being already added?
                        foreach (var errRule in properyRulesCollectionModel.SuccessRulesCollection)
                        {
                            if (errRule.Message == businessRule.Message)
                                exists = true;
                        }
                        if (!exists)
                            properyRulesCollectionModel.SuccessRulesCollection.Add(businessRule);
                        break;
                    default:
                        break;
                }

            }

            return ret;
        }

        /// <summary>
        /// Uses the same grouping for AllBrokenRules, whose rule text is read from Description.
        /// </summary>
        public static List<IPropertyRulesCollectionModel> ConvertRules(VIP.Base.BaseBO.Common.AllBrokenRules boRuleList)
        {
            List<IPropertyRulesCollectionModel> ret = new List<IPropertyRulesCollectionModel>();

            if (boRuleList == null)
                return ret;
            foreach (var rule in boRuleList)
            {
                IPropertyRulesCollectionModel properyRulesCollectionModel = null;

                foreach (IPropertyRulesCollectionModel exRulesColection in ret)
                {
                    if (exRulesColection.PropertyName != rule.PropertyName)
                        continue;

                    properyRulesCollectionModel = exRulesColection;
                    break;
                }

                // As in the other overloads, the first rule for a property decides its friendly
                // name.
                if (properyRulesCollectionModel == null)
                {
                    properyRulesCollectionModel = new PropertyRulesCollectionModel();
                    properyRulesCollectionModel.PropertyName = rule.PropertyName;
                    properyRulesCollectionModel.PropertyFriendlyName = rule.PropertyFriendlyName;
                    ret.Add(properyRulesCollectionModel);
                }

                BusinessRuleModel businessRule = new BusinessRuleModel();
                businessRule.Message = rule.Description;
                bool exists = false;
                // ErrorType is cast to the ErrorTypeValues enum. A value matching none of ERROR,
                // WARNING or SUCCESS falls to the default branch and adds no message, though its
                // property group has already been created.
                switch ((VIP.Base.BaseBO.Common.AllBrokenRule.ErrorTypeValues)rule.ErrorType)
                {
                    case VIP.Base.BaseBO.Common.AllBrokenRule.ErrorTypeValues.ERROR:
                        //has the message being already added?
                        foreach (var errRule in properyRulesCollectionModel.ErrorRulesCollection)
                        {
                            if (errRule.Message == businessRule.Message)
                                exists = true;
                        }
                        if (!exists)
                            properyRulesCollectionModel.ErrorRulesCollection.Add(businessRule);
                        break;
                    case VIP.Base.BaseBO.Common.AllBrokenRule.ErrorTypeValues.WARNING:
                        //has the message being already added?
                        foreach (var errRule in properyRulesCollectionModel.WarningRulesCollection)
                        {
                            if (errRule.Message == businessRule.Message)
                                exists = true;
                        }
                        if (!exists)
                            properyRulesCollectionModel.WarningRulesCollection.Add(businessRule);
                        break;
                    case VIP.Base.BaseBO.Common.AllBrokenRule.ErrorTypeValues.SUCCESS:
                        //has the message being already added?
                        foreach (var errRule in properyRulesCollectionModel.SuccessRulesCollection)
                        {
                            if (errRule.Message == businessRule.Message)
                                exists = true;
                        }
                        if (!exists)
                            properyRulesCollectionModel.SuccessRulesCollection.Add(businessRule);
                        break;
                    default:
                        break;
                }

            }

            return ret;
        }

        /// <summary>
        /// Builds one SimplePropertyRulesCollectionModel per distinct property name and keeps only
        /// the message of the first rule for that property; severity is ignored. Example: (Name,
        /// "Required") followed by (Name, "Too long") yields one entry for Name with message
        /// "Required".
        /// </summary>
        public static List<SimplePropertyRulesCollectionModel> ConvertSimpleRules(ZalsaZo.API.Base.BusinessRuleList boRuleList)
        {
            List<SimplePropertyRulesCollectionModel> ret = new List<SimplePropertyRulesCollectionModel>();

            if (boRuleList == null)
                return ret;
            foreach (var rule in boRuleList)
            {
                SimplePropertyRulesCollectionModel simpleProperyRulesCollectionModel = null;

                foreach (SimplePropertyRulesCollectionModel exRulesColection in ret)
                {
                    if (exRulesColection.PropertyName != rule.PropertyName)
                        continue;

                    simpleProperyRulesCollectionModel = exRulesColection;
                    break;
                }

                // Only a newly created entry takes a message. A later rule for a property already
                // listed is skipped entirely, so its text is lost from the result.
                if (simpleProperyRulesCollectionModel == null)
                {
                    simpleProperyRulesCollectionModel = new SimplePropertyRulesCollectionModel();
                    simpleProperyRulesCollectionModel.PropertyName = rule.PropertyName;
                    simpleProperyRulesCollectionModel.PropertyFriendlyName = rule.PropertyFriendlyName;
                    simpleProperyRulesCollectionModel.Message = rule.Message;

                    ret.Add(simpleProperyRulesCollectionModel);
                }
            }

            // Entries keep the order in which each property first appears in the input.
            return ret;
        }
    }

}
