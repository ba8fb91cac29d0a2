/*
 * Turns broken-rule lists from three business-object rule sources into per-property web models
 * that group messages by severity. Each ConvertRules overload walks its source once and finds or
 * creates one PropertyRulesCollectionModel per property name in the output list. It then appends a
 * BusinessRuleModel to that entry's error, warning or success collection, chosen by the rule's
 * severity, and skips any message that collection already holds. ConvertSimpleRules builds a flat
 * variant that keeps one message per property. A null source gives an empty list, not null, and
 * entries appear in the order each property is first seen.
 */
using System.Collections.Generic;
using ZalsaZo.API.Base;
using VIP.BaseInterfaces.WebAPI.Base;

namespace ZalsaZo.WebAPI.Base.Validation
{
    public class ValidationUtils
    {
        /// <summary>
        /// Groups BusinessRuleList entries by PropertyName. The friendly name comes from the first
        /// rule seen for a property, and later rules for that property never change it.
        /// </summary>
        public static List<IPropertyRulesCollectionModel> ConvertRules(BusinessRuleList boRuleList)
        {
            List<IPropertyRulesCollectionModel> iprlist = new List<IPropertyRulesCollectionModel>();

            // A null source returns the new empty list, so the result of every overload is never
            // null.
            if (boRuleList == null)
            {
                return iprlist;
            }

            foreach (BusinessRule br in boRuleList)
            {
                IPropertyRulesCollectionModel list = null;

                // Linear search by case-sensitive string equality, so "Qty" and "qty" become
                // separate entries. The cost grows with the number of distinct properties already
                // collected.
                foreach (IPropertyRulesCollectionModel prl in iprlist)
                {
                    if (prl.PropertyName == br.PropertyName)
                    {
                        list = prl;
                        break;
                    }
                }

                if (list == null)
                {
                    // A new property entry is added at the end of the list. For example, rules for
                    // Qty, Price, Qty produce two entries, Qty then Price, and both Qty rules go
                    // under the first.
                    list = new ZalsaZo.DalmeNia.Models.PropertyRulesCollectionModel();
                    list.PropertyName = br.PropertyName;
                    list.PropertyFriendlyName = br.PropertyFriendlyName;
                    iprlist.Add(list);
                }

                // A fresh rule model is built for every source rule, even one that is then dropped
                // as a duplicate.
                ZalsaZo.DalmeNia.Models.BusinessRuleModel rule = new ZalsaZo.DalmeNia.Models.BusinessRuleModel();
                rule.Message = br.Message;

                bool exists = false;

                // Severities other than Error, Warning and Success match no case, so such a rule
                // adds nothing. Its property entry has already been created, though, and stays in
                // the output, possibly with all collections empty.
                switch (br.Severity)
                {
                    case RuleSeverity.Error:
                        // The duplicate check compares message text only within the same severity
                        // collection, so one message may appear under both Error and Warning. The
                        // loop keeps scanning after a match. The cast needs every stored item to
                        // be a BusinessRuleModel, which holds for items this method adds.
                        foreach (IBusinessRuleModel existingrule in list.ErrorRulesCollection)
                        {
                            if (((ZalsaZo.DalmeNia.Models.BusinessRuleModel)existingrule).Message == rule.Message)
                            {
                                exists = true;
                            }
                        }
                        if (!exists)
                        {
                            list.ErrorRulesCollection.Add(rule);
                        }
                        break;
                    case RuleSeverity.Warning:
                        foreach (IBusinessRuleModel existingrule in list.WarningRulesCollection)
                        {
                            if (((ZalsaZo.DalmeNia.Models.BusinessRuleModel)existingrule).Message == rule.Message)
                            {
                                exists = true;
                            }
                        }
                        if (!exists)
                        {
                            list.WarningRulesCollection.Add(rule);
                        }
                        break;
                    // Success rules go to SuccessRulesCollection under the same per-collection
                    // de-duplication.
                    case RuleSeverity.Success:
                        foreach (IBusinessRuleModel existingrule in list.SuccessRulesCollection)
                        {
                            if (((ZalsaZo.DalmeNia.Models.BusinessRuleModel)existingrule).Message == rule.Message)
                            {
                                exists = true;
                            }
                        }
                        if (!exists)
                        {
                            list.SuccessRulesCollection.Add(rule);
                        }
                        break;
                }
            }

            return iprlist;
        }

        /// <summary>
        /// Applies the same grouping to a Csla BrokenRulesCollection. It keys on
        /// BrokenRule.Property and takes the message text from Description instead of Message.
        /// </summary>
        public static List<IPropertyRulesCollectionModel> ConvertRules(Csla.Validation.BrokenRulesCollection boRuleList)
        {
            List<IPropertyRulesCollectionModel> iprlist = new List<IPropertyRulesCollectionModel>();

            if (boRuleList == null)
            {
                return iprlist;
            }

            foreach (Csla.Validation.BrokenRule br in boRuleList)
            {
                IPropertyRulesCollectionModel list = null;

                foreach (IPropertyRulesCollectionModel prl in iprlist)
                {
                    if (prl.PropertyName == br.Property)
                    {
                        list = prl;
                        break;
                    }
                }

                if (list == null)
                {
                    list = new ZalsaZo.DalmeNia.Models.PropertyRulesCollectionModel();
                    list.PropertyName = br.Property;
                    list.PropertyFriendlyName = br.PropertyFriendlyName;
                    iprlist.Add(list);
                }

                ZalsaZo.DalmeNia.Models.BusinessRuleModel rule = new ZalsaZo.DalmeNia.Models.BusinessRuleModel();
                rule.Message = br.Description;

                bool exists = false;

                // Csla severities are matched case by case, so any severity without a case here is
                // dropped after its property entry exists.
                switch (br.Severity)
                {
                    case Csla.Validation.RuleSeverity.Error:
                        foreach (IBusinessRuleModel existingrule in list.ErrorRulesCollection)
                        {
                            if (((ZalsaZo.DalmeNia.Models.BusinessRuleModel)existingrule).Message == rule.Message)
                            {
                                exists = true;
                            }
                        }
                        if (!exists)
                        {
                            list.ErrorRulesCollection.Add(rule);
                        }
                        break;
                    case Csla.Validation.RuleSeverity.Warning:
                        foreach (IBusinessRuleModel existingrule in list.WarningRulesCollection)
                        {
                            if (((ZalsaZo.DalmeNia.Models.BusinessRuleModel)existingrule).Message == rule.Message)
                            {
                                exists = true;
                            }
                        }
                        if (!exists)
                        {
                            list.WarningRulesCollection.Add(rule);
                        }
                        break;
                    // Csla's Information severity lands in the success collection.
                    case Csla.Validation.RuleSeverity.Information:
                        foreach (IBusinessRuleModel existingrule in list.SuccessRulesCollection)
                        {
                            if (((ZalsaZo.DalmeNia.Models.BusinessRuleModel)existingrule).Message == rule.Message)
                            {
                                exists = true;
                            }
                        }
                        if (!exists)
                        {
                            list.SuccessRulesCollection.Add(rule);
                        }
                        break;
                }
            }

            return iprlist;
        }

        /// <summary>
        /// Applies the same grouping to AllBrokenRules, keyed by PropertyName, with the message
        /// text taken from Description.
        /// </summary>
        public static List<IPropertyRulesCollectionModel> ConvertRules(VIP.Base.BaseBO.Common.AllBrokenRules boRuleList)
        {
            List<IPropertyRulesCollectionModel> iprlist = new List<IPropertyRulesCollectionModel>();

            if (boRuleList == null)
            {
                return iprlist;
            }

            foreach (VIP.Base.BaseBO.Common.AllBrokenRule br in boRuleList)
            {
                IPropertyRulesCollectionModel list = null;

                foreach (IPropertyRulesCollectionModel prl in iprlist)
                {
                    if (prl.PropertyName == br.PropertyName)
                    {
                        list = prl;
                        break;
                    }
                }

                if (list == null)
                {
                    list = new ZalsaZo.DalmeNia.Models.PropertyRulesCollectionModel();
                    list.PropertyName = br.PropertyName;
                    list.PropertyFriendlyName = br.PropertyFriendlyName;
                    iprlist.Add(list);
                }

                ZalsaZo.DalmeNia.Models.BusinessRuleModel rule = new ZalsaZo.DalmeNia.Models.BusinessRuleModel();
                rule.Message = br.Description;

                bool exists = false;

                // ErrorType is cast to ErrorTypeValues before the switch. Values other than Error,
                // Warning and OtherSuccess add no rule, but they leave the property entry already
                // created.
                switch ((VIP.Base.BaseBO.Common.AllBrokenRule.ErrorTypeValues) br.ErrorType)
                {
                    case VIP.Base.BaseBO.Common.AllBrokenRule.ErrorTypeValues.Error:
                        foreach (IBusinessRuleModel existingrule in list.ErrorRulesCollection)
                        {
                            if (((ZalsaZo.DalmeNia.Models.BusinessRuleModel)existingrule).Message == rule.Message)
                            {
                                exists = true;
                            }
                        }
                        if (!exists)
                        {
                            list.ErrorRulesCollection.Add(rule);
                        }
                        break;
                    case VIP.Base.BaseBO.Common.AllBrokenRule.ErrorTypeValues.Warning:
                        foreach (IBusinessRuleModel existingrule in list.WarningRulesCollection)
                        {
                            if (((ZalsaZo.DalmeNia.Models.BusinessRuleModel)existingrule).Message == rule.Message)
                            {
                                exists = true;
                            }
                        }
                        if (!exists)
                        {
                            list.WarningRulesCollection.Add(rule);
                        }
                        break;
                    // OtherSuccess maps to the success collection, with the same duplicate check
                    // as the other severities.
                    case VIP.Base.BaseBO.Common.AllBrokenRule.ErrorTypeValues.OtherSuccess:
                        foreach (IBusinessRuleModel existingrule in list.SuccessRulesCollection)
                        {
                            if (((ZalsaZo.DalmeNia.Models.BusinessRuleModel)existingrule).Message == rule.Message)
                            {
                                exists = true;
                            }
                        }
                        if (!exists)
                        {
                            list.SuccessRulesCollection.Add(rule);
                        }
                        break;
                }
            }

            return iprlist;
        }

        /// <summary>
        /// Builds the flat form: one SimplePropertyRulesCollectionModel per property with a single
        /// Message and no severity split. Rules of every severity are treated alike here.
        /// </summary>
        public static List<Sage.Base.WebAPI.Base.Models.SimplePropertyRulesCollectionModel> ConvertSimpleRules(BusinessRuleList boRuleList)
        {
            List<Sage.Base.WebAPI.Base.Models.SimplePropertyRulesCollectionModel> iprslist = new List<Sage.Base.WebAPI.Base.Models.SimplePropertyRulesCollectionModel>();

            // As in the other conversions, null input gives an empty list rather than null.
            if (boRuleList == null)
            {
                return iprslist;
            }

            foreach (BusinessRule br in boRuleList)
            {
                Sage.Base.WebAPI.Base.Models.SimplePropertyRulesCollectionModel list = null;

                // The lookup uses the same case-sensitive property-name match as the grouped
                // conversions.
                foreach (Sage.Base.WebAPI.Base.Models.SimplePropertyRulesCollectionModel prl in iprslist)
                {
                    if (prl.PropertyName == br.PropertyName)
                    {
                        list = prl;
                        break;
                    }
                }

                // Only the first rule for a property sets Message, and later rules for that
                // property are matched and discarded. For example, two Qty rules, "Required" then
                // "Too large", give one Qty entry carrying "Required", and a Price rule after them
                // adds a second entry.
                if (list == null)
                {
                    list = new Sage.Base.WebAPI.Base.Models.SimplePropertyRulesCollectionModel();
                    list.PropertyName = br.PropertyName;
                    list.PropertyFriendlyName = br.PropertyFriendlyName;
                    list.Message = br.Message;
                    iprslist.Add(list);
                }
            }

            return iprslist;
        }
    }
}
