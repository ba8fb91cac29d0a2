/*
 * Turns broken-rule lists into per-property result models. Each of the three ConvertRules
 * overloads walks its input once and finds or creates one PropertyRulesCollectionModel per
 * property name. It wraps each rule description in a BusinessRuleModel and files it under errors,
 * warnings or successes by severity, skipping a message already present in that bucket. The
 * BrokenRulesCollection and List<BrokenRule> overloads read Property and Severity, while the
 * AllBrokenRules overload reads PropertyName and ErrorType. A null input gives an empty list.
 */
using System.Collections.Generic;
using Csla.Validation;
using ZalsaZo.DalmeNia.Models;
using VIP.Base.BaseBO.Common;
using VIP.BaseInterfaces.WebAPI.Base;

namespace ZalsaZo.DalmeNia.Validation
{
    /// <summary>
    /// Static helpers with no shared state, so each call builds and returns a new list.
    /// </summary>
    public class ValidationUtils
    {
        /// <summary>
        /// Example: the rules Name/Error "Required", Name/Error "Required", Name/Warning "Too
        /// short" and Age/Information "Valid" give two entries. Name gets one error and one
        /// warning, and Age gets one success.
        /// </summary>
        public static List<IPropertyRulesCollectionModel> ConvertRules(BrokenRulesCollection boRuleList)
        {
            List<IPropertyRulesCollectionModel> retVal = new List<IPropertyRulesCollectionModel>();

            // Null yields an empty list, never null, so callers can loop over the result without a
            // check.
            if (boRuleList == null)
                return retVal;

            foreach (BrokenRule br in boRuleList)
            {
                IPropertyRulesCollectionModel propRules = null;
                // Linear search by exact property name, with two null names counting as equal.
                // Entries keep the order in which each property was first seen.
                foreach (IPropertyRulesCollectionModel pr in retVal)
                {
                    if (pr.PropertyName != br.Property)
                        continue;

                    propRules = pr;
                    break;
                }

                // The friendly name comes from the first rule seen for each property; later rules
                // for that property do not change it.
                if(propRules == null)
                {
                    propRules = new PropertyRulesCollectionModel();
                    propRules.PropertyName = br.Property;
                    propRules.PropertyFriendlyName = br.PropertyFriendlyName;
                    retVal.Add(propRules);
                }

                // A new BusinessRuleModel is made for every rule, even one that is then dropped as
                // a duplicate.
                BusinessRuleModel brule = new BusinessRuleModel();
                brule.Message = br.Description;
                // Duplicates are matched by exact message text within one property and one
                // severity bucket, so the same text as both an error and a warning is kept in
                // both.
                bool contains = false;
                switch (br.Severity)
                {
                    case RuleSeverity.Error:
                        foreach (BusinessRuleModel error in propRules.ErrorRulesCollection)
                        {
                            if (error.Message == brule.Message)
                                contains = true;
                        }
                        if(!contains)
                            propRules.ErrorRulesCollection.Add(brule);
                        break;
                    case RuleSeverity.Warning:
                        foreach (BusinessRuleModel warning in propRules.WarningRulesCollection)
                        {
                            if (warning.Message == brule.Message)
                                contains = true;
                        }
                        if (!contains)
                            propRules.WarningRulesCollection.Add(brule);
                        break;
                    // Information severity goes into SuccessRulesCollection. A severity that
                    // matches no case adds no message, though the property entry has already been
                    // created.
                    case RuleSeverity.Information:
                        foreach (BusinessRuleModel success in propRules.SuccessRulesCollection)
                        {
                            if (success.Message == brule.Message)
                                contains = true;
                        }
                        if (!contains)
                            propRules.SuccessRulesCollection.Add(brule);
                        break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Same algorithm for AllBrokenRules, reading PropertyName and ErrorType instead of
        /// Property and Severity.
        /// </summary>
        public static List<IPropertyRulesCollectionModel> ConvertRules(AllBrokenRules boRuleList)
        {
            List<IPropertyRulesCollectionModel> retVal = new List<IPropertyRulesCollectionModel>();

            if (boRuleList == null)
                return retVal;

            foreach (AllBrokenRule br in boRuleList)
            {
                IPropertyRulesCollectionModel propRules = null;
                foreach (IPropertyRulesCollectionModel pr in retVal)
                {
                    if (pr.PropertyName != br.PropertyName)
                        continue;

                    propRules = pr;
                    break;
                }

                // A property whose rules all have unmatched error types still gets an entry.
                if (propRules == null)
                {
                    propRules = new PropertyRulesCollectionModel();
                    propRules.PropertyName = br.PropertyName;
                    propRules.PropertyFriendlyName = br.PropertyFriendlyName;
                    retVal.Add(propRules);
                }

                BusinessRuleModel brule = new BusinessRuleModel();
                brule.Message = br.Description;
                bool contains = false;
                // ErrorTypeValues.Information maps to SuccessRulesCollection, as Information
                // severity does in the other overloads.
                switch (br.ErrorType)
                {
                    case AllBrokenRule.ErrorTypeValues.Error:
                        foreach (BusinessRuleModel error in propRules.ErrorRulesCollection)
                        {
                            if (error.Message == brule.Message)
                                contains = true;
                        }
                        if (!contains)
                            propRules.ErrorRulesCollection.Add(brule);
                        break;
                    case AllBrokenRule.ErrorTypeValues.Warning:
                        foreach (BusinessRuleModel warning in propRules.WarningRulesCollection)
                        {
                            if (warning.Message == brule.Message)
                                contains = true;
                        }
                        if (!contains)
                            propRules.WarningRulesCollection.Add(brule);
                        break;
                    case AllBrokenRule.ErrorTypeValues.Information:
                        foreach (BusinessRuleModel success in propRules.SuccessRulesCollection)
                        {
                            if (success.Message == brule.Message)
                                contains = true;
                        }
                        if (!contains)
                            propRules.SuccessRulesCollection.Add(brule);
                        break;
                }
            }

            return retVal;
        }


        /// <summary>
        /// Same algorithm as the BrokenRulesCollection overload, applied to a plain list of Csla
        /// BrokenRule items.
        /// </summary>
        public static List<IPropertyRulesCollectionModel> ConvertRules(List<BrokenRule> boRuleList)
        {
            List<IPropertyRulesCollectionModel> retVal = new List<IPropertyRulesCollectionModel>();

            if (boRuleList == null)
                return retVal;

            // Each item must be non-null, since its Property is read directly.
            foreach (BrokenRule br in boRuleList)
            {
                IPropertyRulesCollectionModel propRules = null;
                foreach (IPropertyRulesCollectionModel pr in retVal)
                {
                    if (pr.PropertyName != br.Property)
                        continue;

                    propRules = pr;
                    break;
                }

                if (propRules == null)
                {
                    propRules = new PropertyRulesCollectionModel();
                    propRules.PropertyName = br.Property;
                    propRules.PropertyFriendlyName = br.PropertyFriendlyName;
                    retVal.Add(propRules);
                }

                BusinessRuleModel brule = new BusinessRuleModel();
                brule.Message = br.Description;
                bool contains = false;
                // Routing by severity and the duplicate check are the same as in the first
                // overload.
                switch (br.Severity)
                {
                    case RuleSeverity.Error:
                        foreach (BusinessRuleModel error in propRules.ErrorRulesCollection)
                        {
                            if (error.Message == brule.Message)
                                contains = true;
                        }
                        if (!contains)
                            propRules.ErrorRulesCollection.Add(brule);
                        break;
                    case RuleSeverity.Warning:
                        foreach (BusinessRuleModel warning in propRules.WarningRulesCollection)
                        {
                            if (warning.Message == brule.Message)
                                contains = true;
                        }
                        if (!contains)
                            propRules.WarningRulesCollection.Add(brule);
                        break;
                    case RuleSeverity.Information:
                        foreach (BusinessRuleModel success in propRules.SuccessRulesCollection)
                        {
                            if (success.Message == brule.Message)
                                contains = true;
                        }
                        if (!contains)
                            propRules.SuccessRulesCollection.Add(brule);
                        break;
                }
            }

            return retVal;
        }
    }
}
