/*
 * Turns the human-readable codes on an incoming API model into the numeric IDs the business
 * objects need. It fills IDs that are missing and cross-checks IDs that were sent alongside a
 * code. ResolveCodesToIDs accepts seven model shapes and runs a separate block for each shape the
 * object matches; a generic field model passes the type check but has no lookups here. The
 * employee take-on block works through the entity, employee rule, employee and optional child
 * sections in a fixed order, because later lookups filter by company and company rule IDs resolved
 * earlier. A model that cannot be read ends the call with Success false, while lookup mismatches
 * are added as error rules to the shared result and processing carries on.
 */
using Csla.Core;
using ZalsaZo.DalmeNia.Models;
using ZalsaZo.DalmeNia.Models.Custom;
using System;
using System.Linq;
using VIP.Base.BaseBO.Common.ReadOnly;
using VIP.Base.BaseBO.Company;
using VIP.Base.BaseBO.Entity;
using VIP.Base.BaseBO.Entity.ReadOnly;
using VIP.Base.BaseCsla;
using VIP.BaseInterfaces.BaseBO.Base;
using VIP.BaseInterfaces.WebAPI.Base;

namespace ZalsaZo.DalmeNia.Base.Factories
{
    /// <summary>
    /// Factory Employee class that implements the IAPIFactory interface
    /// </summary>
    public partial class EmployeeTakeOnFactory : APIFactoryBase, IAPIFactory, IDisposable
    {
        /// <summary>
        /// Fills IDs on the posted model in place and reports problems through result. Every
        /// code/ID pair follows the same rule. When the ID fails HasValidValue and a code is given,
        /// the value returned for the code is assigned with no check. When both are given, the code
        /// is resolved again, and a positive value that differs from the ID adds an error rule. For
        /// example, ID 5 with a code resolving to 7 adds an error and keeps 5; a result of 0 keeps
        /// 5 with no error. An empty code skips the pair entirely.
        /// </summary>
        protected override void ResolveCodesToIDs(IResultModel result, object model)
        {
            // Each as-cast gives null unless model is that type or derives from it, and a null
            // model makes every cast null. The blocks below are separate if statements rather than
            // an else-if chain, so each runs only for the shape it matches.
            EmployeeTakeOnModel outerModel = model as EmployeeTakeOnModel;
            AddressModel outerModel1 = model as AddressModel;
            ContactModel outerModel2 = model as ContactModel;
            BankDetailModel outerModel3 = model as BankDetailModel;
            DriversLicenseModel outerModel4 = model as DriversLicenseModel;
            EmployeeRuleHierarchyRelModel outerModel5 = model as EmployeeRuleHierarchyRelModel;
            // EmployeeGenericFieldModel has no lookup block below. Casting it here lets such a
            // model pass the unreadable-object check, so it returns with nothing resolved instead
            // of failing with the read error.
            EmployeeGenericFieldModel model1 = model as EmployeeGenericFieldModel;

            // we have invalid object
            if (outerModel == null && outerModel1 == null && outerModel2 == null && outerModel3 == null && outerModel4 == null &&
                outerModel5 == null && model1 == null)
            {
                // Unlike lookup problems, which only add rules and let the method continue, an
                // unrecognised or null object stops the call at once with Success false and no IDs
                // touched.
                result.Success = false;
                result.Message = "Could not read the Object Supplied.";
                return;
            }

            // genEntity is filled only by the existing-entity override lookup below, and is used
            // there only to copy its GenEntityID onto the model.
            GenEntity genEntity = null;

            //resolve codes for ID's

            if (outerModel != null) // Employee or Employee Take On Model
            {
                // first check if we should override existing entity data
                if (outerModel.ExistingEntityOverride)
                {
                    // Override mode needs the entity code to find the stored entity.
                    // outerModel.GenEntity is read with no null check, so override requests must
                    // carry a GenEntity. A null or empty code ends the call before any code lookup
                    // runs.
                    if (string.IsNullOrEmpty(outerModel.GenEntity.EntityCode))
                    {
                        result.Success = false;
                        result.Message = "Entity Code/ID is mandatory when ExistingEntityOverride = true.";
                        return;
                    }

                    // This entity search builds a custom query condition and reads the entity list
                    // directly, rather than going through ResolveCachableIDfromCode like the other
                    // lookups in this method.
                    CustomQueryConditions _cond = new CustomQueryConditions();
                    // Single quotes in the code are doubled before the code is placed inside the
                    // quoted literal. For example, a code of AB'C becomes the condition EntityCode
                    // = 'AB''C'.
                    _cond.SQLWhere = string.Format("EntityCode = '{0}'", outerModel.GenEntity.EntityCode.Replace("'", "''"));
                    _cond.IgnoreSecurity = true;
                    // Only the first matching entity is taken. If several rows share the code,
                    // which one is used depends on the order of the returned list, and no match
                    // gives null.
                    genEntity = VIPBusinessListBase<GenEntityList, GenEntity>.GetCustom(_cond).FirstOrDefault();

                    // A code that matches no entity is a hard failure here: Success is set false
                    // and the method returns. The later lookups, by contrast, only add error rules
                    // and continue.
                    if (genEntity == null)
                    {
                        result.Success = false;
                        result.Message = "Could not resolve Entity ID from Entity Code.";
                        return;
                    }
                    else
                    {
                        // The found entity's ID is written onto the model. Any GenEntityID the
                        // caller sent is overwritten without being compared, so in override mode
                        // the entity code decides which row is used.
                        outerModel.GenEntity.GenEntityID = genEntity.GenEntityID;
                    }
                }


                //GenEntityTypeID
                if (!outerModel.GenEntity.GenEntityTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel.GenEntity.GenEntityTypeCode))
                {
                    // No usable type ID was sent, so the value returned for GenEntityTypeCode is
                    // assigned as it is. There is no > 0 check on this branch, so the assignment
                    // happens whatever the resolver returns.
                    outerModel.GenEntity.GenEntityTypeID = ResolveCachableIDfromCode(result, "GenEntityTypeList", "GenEntityTypeID", GenEntityType.CodeProperty.Name, outerModel.GenEntity.GenEntityTypeCode, RuleSeverity.Error);
                }
                else if (outerModel.GenEntity.GenEntityTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel.GenEntity.GenEntityTypeCode))
                {
                    // Both a type ID and a type code were sent. The code is resolved on its own so
                    // that the supplied ID can be checked against it.
                    int _tempGenEntityTypeID = ResolveCachableIDfromCode(result, "GenEntityTypeList", "GenEntityTypeID", GenEntityType.CodeProperty.Name, outerModel.GenEntity.GenEntityTypeCode, RuleSeverity.Error);

                    // A positive result that differs from the supplied ID adds an Invalid
                    // GenEntity Type ID rule and leaves the ID as sent. A matching result is
                    // written back unchanged, and a result of 0 or less skips both.
                    if ((_tempGenEntityTypeID > 0) && (!outerModel.GenEntity.GenEntityTypeID.Equals(_tempGenEntityTypeID)))
                        AddBusinessRuleToResult(result, "GenEntityTypeID", "GenEntity Type ID", RuleSeverity.Error, "Invalid GenEntity Type ID");
                    else if (_tempGenEntityTypeID > 0)
                        outerModel.GenEntity.GenEntityTypeID = _tempGenEntityTypeID;
                }

                //GenEntitySubTypeID
                if (!outerModel.GenEntity.GenEntitySubTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel.GenEntity.GenEntitySubTypeCode))
                {
                    // Sub types are looked up on their own code property, and the call passes no
                    // filter. Nothing here ties the sub type to the entity type resolved just
                    // above.
                    outerModel.GenEntity.GenEntitySubTypeID = ResolveCachableIDfromCode(result, "GenEntitySubTypeList", "GenEntitySubTypeID", GenEntitySubType.CodeProperty.Name, outerModel.GenEntity.GenEntitySubTypeCode, RuleSeverity.Error);
                }
                else if (outerModel.GenEntity.GenEntitySubTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel.GenEntity.GenEntitySubTypeCode))
                {
                    // This is the same cross-check as for the entity type. The supplied sub type
                    // ID is kept, and it is flagged only if the code resolves to a different
                    // positive ID.
                    int _tempGenEntitySubTypeID = ResolveCachableIDfromCode(result, "GenEntitySubTypeList", "GenEntitySubTypeID", GenEntitySubType.CodeProperty.Name, outerModel.GenEntity.GenEntitySubTypeCode, RuleSeverity.Error);

                    if ((_tempGenEntitySubTypeID > 0) && (!outerModel.GenEntity.GenEntitySubTypeID.Equals(_tempGenEntitySubTypeID)))
                        AddBusinessRuleToResult(result, "GenEntitySubTypeID", "GenEntity Sub Type ID", RuleSeverity.Error, "Invalid GenEntity Sub Type ID");
                    else if (_tempGenEntitySubTypeID > 0)
                        outerModel.GenEntity.GenEntitySubTypeID = _tempGenEntitySubTypeID;
                }


                // TitleTypeID
                if (!outerModel.GenEntity.TitleTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel.GenEntity.TitleTypeCode))
                    outerModel.GenEntity.TitleTypeID = ResolveCachableIDfromCode(result, "TitleTypeList", "TitleTypeID", TitleType.CodeProperty.Name, outerModel.GenEntity.TitleTypeCode, RuleSeverity.Error); 
                else if (outerModel.GenEntity.TitleTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel.GenEntity.TitleTypeCode))
                {
                    // Title type cross-check. A code resolving to a different positive ID adds an
                    // error rule; a code that does not resolve leaves the supplied TitleTypeID in
                    // place with no rule from this block.
                    int _tempTitleTypeID = ResolveCachableIDfromCode(result, "TitleTypeList", "TitleTypeID", TitleType.CodeProperty.Name, outerModel.GenEntity.TitleTypeCode, RuleSeverity.Error);

                    if ((_tempTitleTypeID > 0) && (!outerModel.GenEntity.TitleTypeID.Equals(_tempTitleTypeID)))
                        AddBusinessRuleToResult(result, "TitleTypeID", "Title Type ID", RuleSeverity.Error, "Invalid Title Type ID");
                    else if (_tempTitleTypeID > 0)
                        outerModel.GenEntity.TitleTypeID = _tempTitleTypeID;
                }

                //MaritalStatusTypeID
                if (!outerModel.GenEntity.MaritalStatusTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel.GenEntity.MaritalStatusTypeCode))
                    outerModel.GenEntity.MaritalStatusTypeID = ResolveCachableIDfromCode(result, "MaritalStatusTypeList", "MaritalStatusTypeID", MaritalStatusType.CodeProperty.Name, outerModel.GenEntity.MaritalStatusTypeCode, RuleSeverity.Error);
                else if (outerModel.GenEntity.MaritalStatusTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel.GenEntity.MaritalStatusTypeCode))
                {
                    // Marital status cross-check. It uses the same list-name, ID-column and
                    // code-property arguments as the fill branch above, so both branches resolve
                    // the code the same way.
                    int _tempMaritalStatusTypeID = ResolveCachableIDfromCode(result, "MaritalStatusTypeList", "MaritalStatusTypeID", MaritalStatusType.CodeProperty.Name, outerModel.GenEntity.MaritalStatusTypeCode, RuleSeverity.Error);

                    if ((_tempMaritalStatusTypeID > 0) && (!outerModel.GenEntity.MaritalStatusTypeID.Equals(_tempMaritalStatusTypeID)))
                        AddBusinessRuleToResult(result, "MaritalStatusTypeID", "Marital Status Type ID", RuleSeverity.Error, "Invalid Marital Status Type ID");
                    else if (_tempMaritalStatusTypeID > 0)
                        outerModel.GenEntity.MaritalStatusTypeID = _tempMaritalStatusTypeID;
                }

                //IdentityTypeID
                if (!outerModel.GenEntity.IdentityTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel.GenEntity.IdentityTypeCode))
                    outerModel.GenEntity.IdentityTypeID = ResolveCachableIDfromCode(result, "IdentityTypeList", "IdentityTypeID", IdentityType.CodeProperty.Name, outerModel.GenEntity.IdentityTypeCode, RuleSeverity.Error);
                else if (outerModel.GenEntity.IdentityTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel.GenEntity.IdentityTypeCode))
                {
                    // Identity type cross-check. A supplied ID of 3 with a code resolving to 3 is
                    // simply reassigned 3, so agreeing values never produce a rule.
                    int _tempIdentityTypeID = ResolveCachableIDfromCode(result, "IdentityTypeList", "IdentityTypeID", IdentityType.CodeProperty.Name, outerModel.GenEntity.IdentityTypeCode, RuleSeverity.Error);

                    if ((_tempIdentityTypeID > 0) && (!outerModel.GenEntity.IdentityTypeID.Equals(_tempIdentityTypeID)))
                        AddBusinessRuleToResult(result, "IdentityTypeID", "Identity Type ID", RuleSeverity.Error, "Invalid Identity Type ID");
                    else if (_tempIdentityTypeID > 0)
                        outerModel.GenEntity.IdentityTypeID = _tempIdentityTypeID;
                }


                //LanguageTypeID
                if (!outerModel.GenEntity.LanguageTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel.GenEntity.LanguageTypeCode))
                    outerModel.GenEntity.LanguageTypeID = ResolveCachableIDfromCode(result, "LanguageTypeList", "LanguageTypeID", LanguageType.LanguageCodeProperty.Name, outerModel.GenEntity.LanguageTypeCode, RuleSeverity.Error);
                else if (outerModel.GenEntity.LanguageTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel.GenEntity.LanguageTypeCode))
                {
                    // Language types match on LanguageCodeProperty rather than a CodeProperty, so
                    // the column name passed here differs from the other entity lookups. The
                    // comparison below follows the usual pattern.
                    int _tempLanguageTypeID = ResolveCachableIDfromCode(result, "LanguageTypeList", "LanguageTypeID", LanguageType.LanguageCodeProperty.Name, outerModel.GenEntity.LanguageTypeCode, RuleSeverity.Error);

                    if ((_tempLanguageTypeID > 0) && (!outerModel.GenEntity.LanguageTypeID.Equals(_tempLanguageTypeID)))
                        AddBusinessRuleToResult(result, "LanguageTypeID", "Language Type ID", RuleSeverity.Error, "Invalid Language Type");
                    else if (_tempLanguageTypeID > 0)
                        outerModel.GenEntity.LanguageTypeID = _tempLanguageTypeID;
                }

                //DisabilityTypeID
                if (!outerModel.GenEntity.DisabilityTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel.GenEntity.DisabilityTypeCode))
                    outerModel.GenEntity.DisabilityTypeID = ResolveCachableIDfromCode(result, "DisabilityTypeList", "DisabilityTypeID", DisabilityType.CodeProperty.Name, outerModel.GenEntity.DisabilityTypeCode, RuleSeverity.Error);
                else if (outerModel.GenEntity.DisabilityTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel.GenEntity.DisabilityTypeCode))
                {
                    // Disability type cross-check. It follows the same compare-then-keep rule as
                    // the other entity lookups, so the model is only written when the resolved ID
                    // is positive.
                    int _tempDisabilityTypeID = ResolveCachableIDfromCode(result, "DisabilityTypeList", "DisabilityTypeID", DisabilityType.CodeProperty.Name, outerModel.GenEntity.DisabilityTypeCode, RuleSeverity.Error);

                    if ((_tempDisabilityTypeID > 0) && (!outerModel.GenEntity.DisabilityTypeID.Equals(_tempDisabilityTypeID)))
                        AddBusinessRuleToResult(result, "DisabilityTypeID", "Disability Type ID", RuleSeverity.Error, "Invalid Disability Type ID");
                    else if (_tempDisabilityTypeID > 0)
                        outerModel.GenEntity.DisabilityTypeID = _tempDisabilityTypeID;
                }

                //EthnicTypeID
                if (!outerModel.GenEntity.EthnicTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel.GenEntity.EthnicTypeCode))
                    outerModel.GenEntity.EthnicTypeID = ResolveCachableIDfromCode(result, "EthnicTypeList", "EthnicTypeID", EthnicType.CodeProperty.Name, outerModel.GenEntity.EthnicTypeCode, RuleSeverity.Error);
                else if (outerModel.GenEntity.EthnicTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel.GenEntity.EthnicTypeCode))
                {
                    // Ethnic type cross-check. The ID sent by the caller wins when the code cannot
                    // be resolved, and is flagged when the code resolves to another positive ID.
                    int _tempEthnicTypeID = ResolveCachableIDfromCode(result, "EthnicTypeList", "EthnicTypeID", EthnicType.CodeProperty.Name, outerModel.GenEntity.EthnicTypeCode, RuleSeverity.Error);

                    if ((_tempEthnicTypeID > 0) && (!outerModel.GenEntity.EthnicTypeID.Equals(_tempEthnicTypeID)))
                        AddBusinessRuleToResult(result, "EthnicTypeID", "Ethnic Type ID", RuleSeverity.Error, "Invalid Ethnic Type ID");
                    else if (_tempEthnicTypeID > 0)
                        outerModel.GenEntity.EthnicTypeID = _tempEthnicTypeID;
                }

                //RaceGroupID
                if (!outerModel.GenEntity.RaceGroupID.HasValidValue() && !string.IsNullOrEmpty(outerModel.GenEntity.RaceGroupCode))
                    outerModel.GenEntity.RaceGroupID = ResolveCachableIDfromCode(result, "RaceGroupList", "RaceGroupID", RaceGroup.CodeProperty.Name, outerModel.GenEntity.RaceGroupCode, RuleSeverity.Error);
                else if (outerModel.GenEntity.RaceGroupID.HasValidValue() && !string.IsNullOrEmpty(outerModel.GenEntity.RaceGroupCode))
                {
                    // Race group cross-check, resolved with the same unfiltered cached lookup form
                    // as the other entity attributes.
                    int _tempRaceGroupID = ResolveCachableIDfromCode(result, "RaceGroupList", "RaceGroupID", RaceGroup.CodeProperty.Name, outerModel.GenEntity.RaceGroupCode, RuleSeverity.Error);

                    if ((_tempRaceGroupID > 0) && (!outerModel.GenEntity.RaceGroupID.Equals(_tempRaceGroupID)))
                        AddBusinessRuleToResult(result, "RaceGroupID", "Race Group ID", RuleSeverity.Error, "Invalid Race Group ID");
                    else if (_tempRaceGroupID > 0)
                        outerModel.GenEntity.RaceGroupID = _tempRaceGroupID;
                }

                //ReligionID
                if (!outerModel.GenEntity.ReligionID.HasValidValue() && !string.IsNullOrEmpty(outerModel.GenEntity.ReligionCode))
                    outerModel.GenEntity.ReligionID = ResolveCachableIDfromCode(result, "ReligionList", "ReligionID", Religion.CodeProperty.Name, outerModel.GenEntity.ReligionCode, RuleSeverity.Error);
                else if (outerModel.GenEntity.ReligionID.HasValidValue() && !string.IsNullOrEmpty(outerModel.GenEntity.ReligionCode))
                {
                    // Religion cross-check. This is the last entity-level lookup before the
                    // employee and rule sections, which run only when an Employee is present.
                    int _tempReligionID = ResolveCachableIDfromCode(result, "ReligionList", "ReligionID", Religion.CodeProperty.Name, outerModel.GenEntity.ReligionCode, RuleSeverity.Error);

                    if ((_tempReligionID > 0) && (!outerModel.GenEntity.ReligionID.Equals(_tempReligionID)))
                        AddBusinessRuleToResult(result, "ReligionID", "Religion ID", RuleSeverity.Error, "Invalid Religion ID");
                    else if (_tempReligionID > 0)
                        outerModel.GenEntity.ReligionID = _tempReligionID;
                }


                /*
                 * We only resolve the look-ups for the first level, if there are child models as well then it is up to the next level in the chain to resolve them; otherwise there would be a lot of duplicate code
                 * and since the child models are what get posted to the database the each child object must be responsible for sorting out its dependancies, regardless of whether it is a direct object or called by the
                 * the first level chain.
                 */

                if (outerModel.Employee != null) // nested employee or parent employee
                {
                    // Rule lookups run only when both Employee and EmployeeRule are present. They
                    // come before the employee's CompanyID block further down, so
                    // Employee.CompanyID here is only what the caller sent.
                    if (outerModel.EmployeeRule != null) // first level and child look-ups
                    {

                        #region EmployeeRulesFirstLevel
                        //EmployeeID
                        if (!outerModel.Employee.EmployeeID.HasValidValue() && !string.IsNullOrEmpty(outerModel.Employee.EmployeeCode))
                        {
                            // The employee is found by its code within the company and company
                            // rule given as codes, taken from Employee.CompanyCode and
                            // EmployeeRule.CompanyRuleCode. The returned value is assigned without
                            // a > 0 check.
                            outerModel.Employee.EmployeeID = ResolveEmployeeIDFromCodeAndCompanyRule(result, outerModel.Employee.EmployeeCode, outerModel.Employee.CompanyCode, outerModel.EmployeeRule.CompanyRuleCode);
                        }
                        else if (outerModel.Employee.EmployeeID.HasValidValue() && !string.IsNullOrEmpty(outerModel.Employee.EmployeeCode))
                        {
                            // For action C, a supplied EmployeeID is cleared to 0 and no lookup or
                            // comparison is made. The code alone then identifies the new employee
                            // record.
                            if (APIHeaderObject.Action == "C")
                            {
                                //EmployeeId == 0 for Create
                                outerModel.Employee.EmployeeID = 0;
                            }
                            else
                            {
                                // Other actions verify the supplied EmployeeID against the code,
                                // company and rule. For example, ID 120 with a code resolving to
                                // 120 passes; resolving to 130 adds an Invalid Employee ID rule
                                // and keeps 120.
                                int _tempEmployeeID = ResolveEmployeeIDFromCodeAndCompanyRule(result, outerModel.Employee.EmployeeCode, outerModel.Employee.CompanyCode, outerModel.EmployeeRule.CompanyRuleCode);

                                if ((_tempEmployeeID > 0) && (!outerModel.Employee.EmployeeID.Equals(_tempEmployeeID)))
                                    AddBusinessRuleToResult(result, "EmployeeID", "Employee ID", RuleSeverity.Error, "Invalid Employee ID");
                                else if (_tempEmployeeID > 0)
                                    outerModel.Employee.EmployeeID = _tempEmployeeID;
                            }
                        }

                        //CompanyRuleID
                        if (!outerModel.EmployeeRule.CompanyRuleID.HasValidValue() && !string.IsNullOrEmpty(outerModel.EmployeeRule.CompanyRuleCode))
                        {
                            //dependant on whether company code is provided as well which is a hidden value so we will take from model first
                            if (!outerModel.Employee.CompanyID.HasValue)
                            {
                                // The employee's CompanyID is still unresolved at this point, so
                                // the company is looked up from its code here. It is passed as the
                                // last argument, the filter for the company rule lookup.
                                int _tempCompanyId = ResolveCachableIDfromCode(result, "CompanyList", "CompanyID", "CompanyCode", outerModel.Employee.CompanyCode, RuleSeverity.Error);
                                // _tempCompanyId is used only as the filter and is not stored on
                                // Employee. The CompanyID block further down resolves the company
                                // code again and fills Employee.CompanyID.
                                outerModel.EmployeeRule.CompanyRuleID = ResolveCachableIDfromCode(result, "CompanyRuleList", "CompanyRuleID", "CompanyRuleCode", outerModel.EmployeeRule.CompanyRuleCode, RuleSeverity.Error, false, _tempCompanyId);
                            }
                            else
                            {
                                // When the caller supplied a CompanyID, it is used directly as the
                                // filter. It is not checked against CompanyCode first; that
                                // comparison happens later in the CompanyID block.
                                outerModel.EmployeeRule.CompanyRuleID = ResolveCachableIDfromCode(result, "CompanyRuleList", "CompanyRuleID", "CompanyRuleCode", outerModel.EmployeeRule.CompanyRuleCode, RuleSeverity.Error, false, outerModel.Employee.CompanyID);     //this is FK filter
                            }
                        }
                        else if (outerModel.EmployeeRule.CompanyRuleID.HasValidValue() && !string.IsNullOrEmpty(outerModel.EmployeeRule.CompanyRuleCode))
                        {
                            // The cross-check first resolves the rule code with the supplied
                            // CompanyID as filter. That value may be null here, because the
                            // company is resolved only further down.
                            int _tempCompanyRuleID = ResolveCachableIDfromCode(result, "CompanyRuleList", "CompanyRuleID", "CompanyRuleCode", outerModel.EmployeeRule.CompanyRuleCode, RuleSeverity.Error, false, outerModel.Employee.CompanyID);     //this is FK filter

                            // With no supplied CompanyID, the value just computed is replaced by a
                            // lookup filtered by the company resolved from CompanyCode. The
                            // comparison below then uses the company-filtered result.
                            if (!outerModel.Employee.CompanyID.HasValue)
                            {
                                // This repeats the company lookup of the fill branch above. It is
                                // needed because this branch does not share that local variable.
                                int _tempCompanyId = ResolveCachableIDfromCode(result, "CompanyList", "CompanyID", "CompanyCode", outerModel.Employee.CompanyCode, RuleSeverity.Error);
                                _tempCompanyRuleID = ResolveCachableIDfromCode(result, "CompanyRuleList", "CompanyRuleID", "CompanyRuleCode", outerModel.EmployeeRule.CompanyRuleCode, RuleSeverity.Error, false, _tempCompanyId);
                            }

                            // A positive rule ID that differs from the supplied CompanyRuleID adds
                            // an Invalid Company Rule ID rule. A matching one is written back.
                            if ((_tempCompanyRuleID > 0) && (!outerModel.EmployeeRule.CompanyRuleID.Equals(_tempCompanyRuleID)))
                                AddBusinessRuleToResult(result, "CompanyRuleID", "Company Rule ID", RuleSeverity.Error, "Invalid Company Rule ID");
                            else if (_tempCompanyRuleID > 0)
                                outerModel.EmployeeRule.CompanyRuleID = _tempCompanyRuleID;
                        }


                        //IncreaseReasonTypeID
                        if (!outerModel.EmployeeRule.IncreaseReasonTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel.EmployeeRule.IncreaseReasonTypeCode))
                            outerModel.EmployeeRule.IncreaseReasonTypeID = ResolveCachableIDfromCode(result, "IncreaseReasonTypeList", "IncreaseReasonTypeID", "Code", outerModel.EmployeeRule.IncreaseReasonTypeCode, RuleSeverity.Error);
                        else if (outerModel.EmployeeRule.IncreaseReasonTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel.EmployeeRule.IncreaseReasonTypeCode))
                        {
                            // Increase reasons are matched on a literal Code column with no
                            // company filter. The result is checked against the supplied
                            // IncreaseReasonTypeID in the usual way.
                            int _tempIncreaseReasonTypeID = ResolveCachableIDfromCode(result, "IncreaseReasonTypeList", "IncreaseReasonTypeID", "Code", outerModel.EmployeeRule.IncreaseReasonTypeCode, RuleSeverity.Error);

                            if ((_tempIncreaseReasonTypeID > 0) && (!outerModel.EmployeeRule.IncreaseReasonTypeID.Equals(_tempIncreaseReasonTypeID)))
                                AddBusinessRuleToResult(result, "IncreaseReasonTypeID", "Increase Reason Type ID", RuleSeverity.Error, "Invalid Increase Reason Type ID");
                            else if (_tempIncreaseReasonTypeID > 0)
                                outerModel.EmployeeRule.IncreaseReasonTypeID = _tempIncreaseReasonTypeID;
                        }

                        //RemunerationDefinitionHeaderID
                        if (!outerModel.EmployeeRule.RemunerationDefinitionHeaderID.HasValidValue() && !string.IsNullOrEmpty(outerModel.EmployeeRule.RemunerationDefinitionHeaderCode))
                            outerModel.EmployeeRule.RemunerationDefinitionHeaderID = ResolveCachableIDfromCode(result, "RemunerationDefinitionHeaderList", "RemunerationDefinitionHeaderID", "Code", 
                                                                                                               outerModel.EmployeeRule.RemunerationDefinitionHeaderCode, RuleSeverity.Error, false, outerModel.Employee.CompanyID,   //filters both by company but also the rule
                                                                                                               outerModel.EmployeeRule.CompanyRuleID);
                        else if (outerModel.EmployeeRule.RemunerationDefinitionHeaderID.HasValidValue() && !string.IsNullOrEmpty(outerModel.EmployeeRule.RemunerationDefinitionHeaderCode))
                        {
                            // Remuneration definition headers are filtered by both the employee's
                            // CompanyID and the CompanyRuleID resolved just above, so this block
                            // must stay after the CompanyRuleID block. Employee.CompanyID is still
                            // only the caller's value here.
                            int _tempRemunerationDefinitionHeaderID = ResolveCachableIDfromCode(result, "RemunerationDefinitionHeaderList", "RemunerationDefinitionHeaderID", "Code", 
                                                                                               outerModel.EmployeeRule.RemunerationDefinitionHeaderCode, RuleSeverity.Error, false, outerModel.Employee.CompanyID,   //filters both by company but also the rule
                                                                                               outerModel.EmployeeRule.CompanyRuleID);

                            // The comparison uses the header ID filtered by company and rule. A
                            // code that exists only under another rule therefore does not resolve,
                            // and the supplied ID is kept.
                            if ((_tempRemunerationDefinitionHeaderID > 0) && (!outerModel.EmployeeRule.RemunerationDefinitionHeaderID.Equals(_tempRemunerationDefinitionHeaderID)))
                                AddBusinessRuleToResult(result, "RemunerationDefinitionHeaderID", "Remuneration Definition Header ID", RuleSeverity.Error, "Invalid Remuneration Definition Header ID");
                            else if (_tempRemunerationDefinitionHeaderID > 0)
                                outerModel.EmployeeRule.RemunerationDefinitionHeaderID = _tempRemunerationDefinitionHeaderID;
                        }

                        //CPFVoluntaryPolicyID
                        if (!outerModel.EmployeeRule.CPFVoluntaryPolicyID.HasValidValue() && !string.IsNullOrEmpty(outerModel.EmployeeRule.CPFVoluntaryPolicyCode))
                            outerModel.EmployeeRule.CPFVoluntaryPolicyID = ResolveCachableIDfromCode(result, "CPFVoluntaryPolicyList", "CPFVoluntaryPolicyID", "Code", outerModel.EmployeeRule.CPFVoluntaryPolicyCode, RuleSeverity.Error);
                        else if (outerModel.EmployeeRule.CPFVoluntaryPolicyID.HasValidValue() && !string.IsNullOrEmpty(outerModel.EmployeeRule.CPFVoluntaryPolicyCode))
                        {
                            // CPF voluntary policy cross-check, using an unfiltered lookup on the
                            // Code column.
                            int _tempCPFVoluntaryPolicyID = ResolveCachableIDfromCode(result, "CPFVoluntaryPolicyList", "CPFVoluntaryPolicyID", "Code", outerModel.EmployeeRule.CPFVoluntaryPolicyCode, RuleSeverity.Error);

                            if ((_tempCPFVoluntaryPolicyID > 0) && (!outerModel.EmployeeRule.CPFVoluntaryPolicyID.Equals(_tempCPFVoluntaryPolicyID)))
                                AddBusinessRuleToResult(result, "CPFVoluntaryPolicyID", "CPF Voluntary Policy ID", RuleSeverity.Error, "Invalid CPF Voluntary Policy ID");
                            else if (_tempCPFVoluntaryPolicyID > 0)
                                outerModel.EmployeeRule.CPFVoluntaryPolicyID = _tempCPFVoluntaryPolicyID;
                        }

                        //SocialSecurityFundTypeID
                        if (!outerModel.EmployeeRule.SocialSecurityFundTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel.EmployeeRule.SocialSecurityFundTypeCode))
                            outerModel.EmployeeRule.SocialSecurityFundTypeID = ResolveCachableIDfromCode(result, "SocialSecurityFundTypeList", "SocialSecurityFundTypeID", "Code", outerModel.EmployeeRule.SocialSecurityFundTypeCode, RuleSeverity.Error);
                        else if (outerModel.EmployeeRule.SocialSecurityFundTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel.EmployeeRule.SocialSecurityFundTypeCode))
                        {
                            // Social security fund type cross-check. This ends the rule-level
                            // lookups; everything after it needs only Employee to be present.
                            int _tempSocialSecurityFundTypeID = ResolveCachableIDfromCode(result, "SocialSecurityFundTypeList", "SocialSecurityFundTypeID", "Code", outerModel.EmployeeRule.SocialSecurityFundTypeCode, RuleSeverity.Error);

                            if ((_tempSocialSecurityFundTypeID > 0) && (!outerModel.EmployeeRule.SocialSecurityFundTypeID.Equals(_tempSocialSecurityFundTypeID)))
                                AddBusinessRuleToResult(result, "SocialSecurityFundTypeID", "Social Security Fund Type ID", RuleSeverity.Error, "Invalid Social Security Fund Type");
                            else if (_tempSocialSecurityFundTypeID > 0)
                                outerModel.EmployeeRule.SocialSecurityFundTypeID = _tempSocialSecurityFundTypeID;
                        }

                        #endregion EmployeeRulesFirstLevel

                    }

                    #region EmployLookups

                    //CompanyID
                    if (!outerModel.Employee.CompanyID.HasValidValue() && !string.IsNullOrEmpty(outerModel.Employee.CompanyCode))
                        outerModel.Employee.CompanyID = ResolveCachableIDfromCode(result, "CompanyList", "CompanyID", "CompanyCode", outerModel.Employee.CompanyCode, RuleSeverity.Error);
                    else if (outerModel.Employee.CompanyID.HasValidValue() && !string.IsNullOrEmpty(outerModel.Employee.CompanyCode))
                    {
                        // CompanyID is resolved here, after the employee rule section. The leave
                        // policy, payment run and earning definition lookups below filter on it,
                        // so those blocks must stay after this one.
                        int _tempCompanyId = ResolveCachableIDfromCode(result, "CompanyList", "CompanyID", "CompanyCode", outerModel.Employee.CompanyCode, RuleSeverity.Error);

                        // A company code resolving to a different positive ID than the supplied
                        // CompanyID adds an Invalid Company ID rule. The later company-filtered
                        // lookups then still use the supplied ID.
                        if ((_tempCompanyId > 0) && (!outerModel.Employee.CompanyID.Equals(_tempCompanyId)))
                            AddBusinessRuleToResult(result, "CompanyID", "Company ID", RuleSeverity.Error, "Invalid Company ID");
                        else if (_tempCompanyId > 0)
                            outerModel.Employee.CompanyID = _tempCompanyId;
                    }

                    //TaxBranchID
                    if (!outerModel.Employee.TaxBranchID.HasValidValue() && !string.IsNullOrEmpty(outerModel.Employee.TaxBranchCode))
                        outerModel.Employee.TaxBranchID = ResolveCachableIDfromCode(result, "TaxBranchList", "TaxBranchID", VIP.Base.BaseBO.Employee.TaxBranch.CodeProperty.Name, outerModel.Employee.TaxBranchCode, RuleSeverity.Error);
                    else if (outerModel.Employee.TaxBranchID.HasValidValue() && !string.IsNullOrEmpty(outerModel.Employee.TaxBranchCode))
                    {
                        // Tax branches match on the TaxBranch code property. The call passes no
                        // company filter.
                        int _tempTaxBranchID = ResolveCachableIDfromCode(result, "TaxBranchList", "TaxBranchID", VIP.Base.BaseBO.Employee.TaxBranch.CodeProperty.Name, outerModel.Employee.TaxBranchCode, RuleSeverity.Error);

                        if ((_tempTaxBranchID > 0) && (!outerModel.Employee.TaxBranchID.Equals(_tempTaxBranchID)))
                            AddBusinessRuleToResult(result, "TaxBranchID", "Tax Branch ID", RuleSeverity.Error, "Invalid Tax Branch ID");
                        else if (_tempTaxBranchID > 0)
                            outerModel.Employee.TaxBranchID = _tempTaxBranchID;
                    }

                    //UIFStatusID
                    if (!outerModel.Employee.UIFStatusID.HasValidValue() && !string.IsNullOrEmpty(outerModel.Employee.UIFStatusCode))
                        outerModel.Employee.UIFStatusID = ResolveCachableIDfromCode(result, "UIFStatusList", "UIFStatusID", VIP.Base.BaseBO.Employee.UIFStatus.CodeProperty.Name, outerModel.Employee.UIFStatusCode, RuleSeverity.Error);
                    else if (outerModel.Employee.UIFStatusID.HasValidValue() && !string.IsNullOrEmpty(outerModel.Employee.UIFStatusCode))
                    {
                        // UIF status cross-check, resolved through the UIFStatus code property
                        // without a filter.
                        int _tempUIFStatusID = ResolveCachableIDfromCode(result, "UIFStatusList", "UIFStatusID", VIP.Base.BaseBO.Employee.UIFStatus.CodeProperty.Name, outerModel.Employee.UIFStatusCode, RuleSeverity.Error);

                        if ((_tempUIFStatusID > 0) && (!outerModel.Employee.UIFStatusID.Equals(_tempUIFStatusID)))
                            AddBusinessRuleToResult(result, "UIFStatusID", "UIF Status ID", RuleSeverity.Error, "Invalid UIF Status ID");
                        else if (_tempUIFStatusID > 0)
                            outerModel.Employee.UIFStatusID = _tempUIFStatusID;
                    }

                    //JobTitleTypeID
                    if (!outerModel.Employee.JobTitleTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel.Employee.JobTitleTypeCode))
                        outerModel.Employee.JobTitleTypeID = ResolveCachableIDfromCode(result, "JobTitleTypeList", "JobTitleTypeID", VIP.Base.BaseBO.Employee.JobTitleType.CodeProperty.Name, outerModel.Employee.JobTitleTypeCode, RuleSeverity.Error);
                    else if (outerModel.Employee.JobTitleTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel.Employee.JobTitleTypeCode))
                    {
                        // Job title type cross-check. The supplied JobTitleTypeID is replaced only
                        // by an equal positive value, so the stored ID never changes on this
                        // branch.
                        int _tempJobTitleTypeID = ResolveCachableIDfromCode(result, "JobTitleTypeList", "JobTitleTypeID", VIP.Base.BaseBO.Employee.JobTitleType.CodeProperty.Name, outerModel.Employee.JobTitleTypeCode, RuleSeverity.Error);

                        if ((_tempJobTitleTypeID > 0) && (!outerModel.Employee.JobTitleTypeID.Equals(_tempJobTitleTypeID)))
                            AddBusinessRuleToResult(result, "JobTitleTypeID", "Job Title Type ID", RuleSeverity.Error, "Invalid Job Title Type ID");
                        else if (_tempJobTitleTypeID > 0)
                            outerModel.Employee.JobTitleTypeID = _tempJobTitleTypeID;
                    }

                    //JobGradeID
                    if (!outerModel.Employee.JobGradeID.HasValidValue() && !string.IsNullOrEmpty(outerModel.Employee.JobGradeCode))
                        outerModel.Employee.JobGradeID = ResolveCachableIDfromCode(result, "JobGradeList", "JobGradeID", VIP.Base.BaseBO.Employee.JobGrade.CodeProperty.Name, outerModel.Employee.JobGradeCode, RuleSeverity.Error);
                    else if (outerModel.Employee.JobGradeID.HasValidValue() && !string.IsNullOrEmpty(outerModel.Employee.JobGradeCode))
                    {
                        // Job grade cross-check, resolved without a company filter even though
                        // CompanyID is available at this point.
                        int _tempJobGradeID = ResolveCachableIDfromCode(result, "JobGradeList", "JobGradeID", VIP.Base.BaseBO.Employee.JobGrade.CodeProperty.Name, outerModel.Employee.JobGradeCode, RuleSeverity.Error);

                        if ((_tempJobGradeID > 0) && (!outerModel.Employee.JobGradeID.Equals(_tempJobGradeID)))
                            AddBusinessRuleToResult(result, "JobGradeID", "Job Grade ID", RuleSeverity.Error, "Invalid Job Grade ID");
                        else if (_tempJobGradeID > 0)
                            outerModel.Employee.JobGradeID = _tempJobGradeID;
                    }

                    //TerminationReasonID
                    if (!outerModel.Employee.TerminationReasonID.HasValidValue() && !string.IsNullOrEmpty(outerModel.Employee.TerminationReasonCode))
                        outerModel.Employee.TerminationReasonID = ResolveCachableIDfromCode(result, "TerminationReasonList", "TerminationReasonID", VIP.Base.BaseBO.Employee.TerminationReason.CodeProperty.Name, outerModel.Employee.TerminationReasonCode, RuleSeverity.Error);
                    else if (outerModel.Employee.TerminationReasonID.HasValidValue() && !string.IsNullOrEmpty(outerModel.Employee.TerminationReasonCode))
                    {
                        // Termination reason cross-check. The temporary variable is named
                        // _temptTerminationReasonID and is used only within this branch.
                        int _temptTerminationReasonID = ResolveCachableIDfromCode(result, "TerminationReasonList", "TerminationReasonID", VIP.Base.BaseBO.Employee.TerminationReason.CodeProperty.Name, outerModel.Employee.TerminationReasonCode, RuleSeverity.Error);

                        if ((_temptTerminationReasonID > 0) && (!outerModel.Employee.TerminationReasonID.Equals(_temptTerminationReasonID)))
                            AddBusinessRuleToResult(result, "TerminationReasonID", "Termination Reason ID", RuleSeverity.Error, "Invalid Termination Reason ID");
                        else if (_temptTerminationReasonID > 0)
                            outerModel.Employee.TerminationReasonID = _temptTerminationReasonID;
                    }

                    //NatureOfContractID
                    if (!outerModel.Employee.NatureOfContractID.HasValidValue() && !string.IsNullOrEmpty(outerModel.Employee.NatureOfContractCode))
                        outerModel.Employee.NatureOfContractID = ResolveCachableIDfromCode(result, "NatureOfContractList", "NatureOfContractID", VIP.Base.BaseBO.Employee.NatureOfContract.CodeProperty.Name, outerModel.Employee.NatureOfContractCode, RuleSeverity.Error);
                    else if (outerModel.Employee.NatureOfContractID.HasValidValue() && !string.IsNullOrEmpty(outerModel.Employee.NatureOfContractCode))
                    {
                        // Nature of contract cross-check. This is the last lookup on Employee
                        // itself before the optional child sections.
                        int _tempNatureOfContractID = ResolveCachableIDfromCode(result, "NatureOfContractList", "NatureOfContractID", VIP.Base.BaseBO.Employee.NatureOfContract.CodeProperty.Name, outerModel.Employee.NatureOfContractCode, RuleSeverity.Error);

                        if ((_tempNatureOfContractID > 0) && (!outerModel.Employee.NatureOfContractID.Equals(_tempNatureOfContractID)))
                            AddBusinessRuleToResult(result, "NatureOfContractID", "Nature Of Contract ID", RuleSeverity.Error, "Invalid Nature Of Contract ID");
                        else if (_tempNatureOfContractID > 0)
                            outerModel.Employee.NatureOfContractID = _tempNatureOfContractID;
                    }

                    #endregion EmployLookups

                    #region EmployeeTax

                    // Each child section below is optional and skipped when null. All of them sit
                    // inside the Employee check, so they are not resolved for a take-on model that
                    // has no Employee.
                    if (outerModel.EmployeeTax != null)
                    {
                        //TaxStatusID
                        if (!outerModel.EmployeeTax.TaxStatusID.HasValidValue() && !string.IsNullOrEmpty(outerModel.EmployeeTax.TaxStatusCode))
                            outerModel.EmployeeTax.TaxStatusID = ResolveCachableIDfromCode(result, "TaxStatusList", "TaxStatusID", VIP.Base.BaseBO.Employee.TaxStatus.CodeProperty.Name, outerModel.EmployeeTax.TaxStatusCode, RuleSeverity.Error);
                        else if (outerModel.EmployeeTax.TaxStatusID.HasValidValue() && !string.IsNullOrEmpty(outerModel.EmployeeTax.TaxStatusCode))
                        {
                            // Tax status cross-check on the EmployeeTax child, resolved through
                            // the TaxStatus code property.
                            int _tempTaxStatusID = ResolveCachableIDfromCode(result, "TaxStatusList", "TaxStatusID", VIP.Base.BaseBO.Employee.TaxStatus.CodeProperty.Name, outerModel.EmployeeTax.TaxStatusCode, RuleSeverity.Error);

                            if ((_tempTaxStatusID > 0) && (!outerModel.EmployeeTax.TaxStatusID.Equals(_tempTaxStatusID)))
                                AddBusinessRuleToResult(result, "TaxStatusID", "Tax Status ID", RuleSeverity.Error, "Invalid Tax Status ID");
                            else if (_tempTaxStatusID > 0)
                                outerModel.EmployeeTax.TaxStatusID = _tempTaxStatusID;
                        }
                    }

                    #endregion EmployeeTax

                    #region EmployeeLeavePolicy

                    // Leave policies are filtered by the employee's CompanyID, which the CompanyID
                    // block above has just filled from CompanyCode when no ID was sent.
                    if (outerModel.EmployeeLeavePolicy != null)
                    {
                        //LeavePolicyID
                        if (!outerModel.EmployeeLeavePolicy.LeavePolicyID.HasValidValue() && !string.IsNullOrEmpty(outerModel.EmployeeLeavePolicy.LeavePolicyCode))
                            outerModel.EmployeeLeavePolicy.LeavePolicyID = ResolveCachableIDfromCode(result, "LeavePolicyList", "LeavePolicyID", VIP.Base.BaseBO.Leave.LeavePolicy.CodeProperty.Name, outerModel.EmployeeLeavePolicy.LeavePolicyCode, RuleSeverity.Error,
                                                                                                     false, outerModel.Employee.CompanyID);
                        else if (outerModel.EmployeeLeavePolicy.LeavePolicyID.HasValidValue() && !string.IsNullOrEmpty(outerModel.EmployeeLeavePolicy.LeavePolicyCode))
                        {
                            // The cross-check uses the same company filter as the fill branch. A
                            // policy code belonging to another company therefore does not resolve,
                            // and the supplied LeavePolicyID stays.
                            int _tempLeavePolicyID = ResolveCachableIDfromCode(result, "LeavePolicyList", "LeavePolicyID", VIP.Base.BaseBO.Leave.LeavePolicy.CodeProperty.Name, outerModel.EmployeeLeavePolicy.LeavePolicyCode, RuleSeverity.Error,
                                                                               false, outerModel.Employee.CompanyID);

                            if ((_tempLeavePolicyID > 0) && (!outerModel.EmployeeLeavePolicy.LeavePolicyID.Equals(_tempLeavePolicyID)))
                                AddBusinessRuleToResult(result, "LeavePolicyID", "Leave Policy ID", RuleSeverity.Error, "Invalid Leave Policy ID");
                            else if (_tempLeavePolicyID > 0)
                                outerModel.EmployeeLeavePolicy.LeavePolicyID = _tempLeavePolicyID;
                        }
                    }

                    #endregion EmployeeLeavePolicy

                    #region EmployeePayslipDef

                    // Payslip definition lookups are both filtered by the employee's CompanyID
                    // resolved above.
                    if (outerModel.PayslipDef != null)
                    {
                        //PaymentRunDefID
                        if (!outerModel.PayslipDef.PaymentRunDefID.HasValidValue() && !string.IsNullOrEmpty(outerModel.PayslipDef.PaymentRunDefCode))
                            outerModel.PayslipDef.PaymentRunDefID = ResolveCachableIDfromCode(result, "PaymentRunDefList", "PaymentRunDefID", VIP.Base.BaseBO.Payroll.PaymentRunDef.CodeProperty.Name, outerModel.PayslipDef.PaymentRunDefCode, RuleSeverity.Error,
                                                                                                     false, outerModel.Employee.CompanyID);
                        else if (outerModel.PayslipDef.PaymentRunDefID.HasValidValue() && !string.IsNullOrEmpty(outerModel.PayslipDef.PaymentRunDefCode))
                        {
                            // Payment run definition cross-check under the company filter. It
                            // gives an Invalid Payment Run Def ID rule only for a differing
                            // positive result.
                            int _tempPaymentRunDefID = ResolveCachableIDfromCode(result, "PaymentRunDefList", "PaymentRunDefID", VIP.Base.BaseBO.Payroll.PaymentRunDef.CodeProperty.Name, outerModel.PayslipDef.PaymentRunDefCode, RuleSeverity.Error,
                                                                               false, outerModel.Employee.CompanyID);

                            if ((_tempPaymentRunDefID > 0) && (!outerModel.PayslipDef.PaymentRunDefID.Equals(_tempPaymentRunDefID)))
                                AddBusinessRuleToResult(result, "PaymentRunDefID", "Payment Run Def ID", RuleSeverity.Error, "Invalid Payment Run Def ID");
                            else if (_tempPaymentRunDefID > 0)
                                outerModel.PayslipDef.PaymentRunDefID = _tempPaymentRunDefID;
                        }

                        //RemunerationEarnDefID
                        if (!outerModel.PayslipDef.RemunerationEarnDefID.HasValidValue() && !string.IsNullOrEmpty(outerModel.PayslipDef.RemunerationEarnDefCode))
                            outerModel.PayslipDef.RemunerationEarnDefID = ResolveCachableIDfromCode(result, "EarningDefList", "EarningDefID", "DefCode", outerModel.PayslipDef.RemunerationEarnDefCode, RuleSeverity.Error,
                                                                                                     false, outerModel.Employee.CompanyID);
                        else if (outerModel.PayslipDef.RemunerationEarnDefID.HasValidValue() && !string.IsNullOrEmpty(outerModel.PayslipDef.RemunerationEarnDefCode))
                        {
                            // RemunerationEarnDefCode is resolved against the earning definition
                            // list's DefCode column. The model property name therefore differs
                            // from the list and column names used in the call.
                            int _tempRemunerationEarnDefID = ResolveCachableIDfromCode(result, "EarningDefList", "EarningDefID", "DefCode", outerModel.PayslipDef.RemunerationEarnDefCode, RuleSeverity.Error,
                                                                               false, outerModel.Employee.CompanyID);

                            if ((_tempRemunerationEarnDefID > 0) && (!outerModel.PayslipDef.RemunerationEarnDefID.Equals(_tempRemunerationEarnDefID)))
                                AddBusinessRuleToResult(result, "RemunerationEarnDefID", "Remuneration Earn Def ID", RuleSeverity.Error, "Invalid Remuneration Earn Def ID");
                            else if (_tempRemunerationEarnDefID > 0)
                                outerModel.PayslipDef.RemunerationEarnDefID = _tempRemunerationEarnDefID;
                        }
                    }

                    #endregion EmployeePayslipDef

                    #region EmployeeIndonesiaFields

                    // The Indonesia report fields are resolved on the Code column with no company
                    // filter.
                    if (outerModel.EmployeeIndonesiaReportFieldsModel != null)
                    {
                        //HealthFacilityID
                        if (!outerModel.EmployeeIndonesiaReportFieldsModel.HealthFacilityID.HasValidValue() && !string.IsNullOrEmpty(outerModel.EmployeeIndonesiaReportFieldsModel.HealthFacilityCode))
                            outerModel.EmployeeIndonesiaReportFieldsModel.HealthFacilityID = ResolveCachableIDfromCode(result, "HealthFacilityList", "HealthFacilityID", "Code", outerModel.EmployeeIndonesiaReportFieldsModel.HealthFacilityCode, RuleSeverity.Error);
                        else if (outerModel.EmployeeIndonesiaReportFieldsModel.HealthFacilityID.HasValidValue() && !string.IsNullOrEmpty(outerModel.EmployeeIndonesiaReportFieldsModel.HealthFacilityCode))
                        {
                            // Health facility cross-check. A differing positive result adds an
                            // Invalid Health Facility ID rule and leaves the supplied ID.
                            int _tempHealthFacilityID = ResolveCachableIDfromCode(result, "HealthFacilityList", "HealthFacilityID", "Code", outerModel.EmployeeIndonesiaReportFieldsModel.HealthFacilityCode, RuleSeverity.Error);

                            if ((_tempHealthFacilityID > 0) && (!outerModel.EmployeeIndonesiaReportFieldsModel.HealthFacilityID.Equals(_tempHealthFacilityID)))
                                AddBusinessRuleToResult(result, "HealthFacilityID", "Health Facility ID", RuleSeverity.Error, "Invalid Health Facility ID");
                            else if (_tempHealthFacilityID > 0)
                                outerModel.EmployeeIndonesiaReportFieldsModel.HealthFacilityID = _tempHealthFacilityID;
                        }

                        //EmploymentStatusID
                        if (!outerModel.EmployeeIndonesiaReportFieldsModel.EmploymentStatusID.HasValidValue() && !string.IsNullOrEmpty(outerModel.EmployeeIndonesiaReportFieldsModel.EmploymentStatusCode))
                            outerModel.EmployeeIndonesiaReportFieldsModel.EmploymentStatusID = ResolveCachableIDfromCode(result, "EmploymentStatusList", "EmploymentStatusID", "Code", outerModel.EmployeeIndonesiaReportFieldsModel.EmploymentStatusCode, RuleSeverity.Error);
                        else if (outerModel.EmployeeIndonesiaReportFieldsModel.EmploymentStatusID.HasValidValue() && !string.IsNullOrEmpty(outerModel.EmployeeIndonesiaReportFieldsModel.EmploymentStatusCode))
                        {
                            // Employment status cross-check, following the same keep-or-flag rule
                            // as the other lookups.
                            int _tempEmploymentStatusID = ResolveCachableIDfromCode(result, "EmploymentStatusList", "EmploymentStatusID", "Code", outerModel.EmployeeIndonesiaReportFieldsModel.EmploymentStatusCode, RuleSeverity.Error);

                            if ((_tempEmploymentStatusID > 0) && (!outerModel.EmployeeIndonesiaReportFieldsModel.EmploymentStatusID.Equals(_tempEmploymentStatusID)))
                                AddBusinessRuleToResult(result, "EmploymentStatusID", "Employment Status ID", RuleSeverity.Error, "Invalid Employment Status ID");
                            else if (_tempEmploymentStatusID > 0)
                                outerModel.EmployeeIndonesiaReportFieldsModel.EmploymentStatusID = _tempEmploymentStatusID;
                        }
                    }

                    #endregion EmployeeIndonesiaFields

                    #region EmployeeFWL 

                    // FWL policy lookups are unfiltered Code lookups on the EmployeeFWL child.
                    if (outerModel.EmployeeFWL != null)
                    {
                        //FWLPolicyID
                        if (!outerModel.EmployeeFWL.FWLPolicyID.HasValidValue() && !string.IsNullOrEmpty(outerModel.EmployeeFWL.FWLPolicyCode))
                            outerModel.EmployeeFWL.FWLPolicyID = ResolveCachableIDfromCode(result, "FWLPolicyList", "FWLPolicyID", "Code", outerModel.EmployeeFWL.FWLPolicyCode, RuleSeverity.Error);
                        else if (outerModel.EmployeeFWL.FWLPolicyID.HasValidValue() && !string.IsNullOrEmpty(outerModel.EmployeeFWL.FWLPolicyCode))
                        {
                            // FWL policy cross-check. This is the last lookup in the take-on
                            // block; the blocks after it handle the other model shapes.
                            int _tempFWLPolicyID = ResolveCachableIDfromCode(result, "FWLPolicyList", "FWLPolicyID", "Code", outerModel.EmployeeFWL.FWLPolicyCode, RuleSeverity.Error);

                            if ((_tempFWLPolicyID > 0) && (!outerModel.EmployeeFWL.FWLPolicyID.Equals(_tempFWLPolicyID)))
                                AddBusinessRuleToResult(result, "FWLPolicyID", "FWL Policy ID", RuleSeverity.Error, "Invalid FWL Policy ID");
                            else if (_tempFWLPolicyID > 0)
                                outerModel.EmployeeFWL.FWLPolicyID = _tempFWLPolicyID;
                        }
                    }

                    #endregion EmployeeFWL

                }
            }
            // The address block uses only the address model's own fields. A take-on model never
            // reaches it, since it does not cast to AddressModel unless the types are related.
            if (outerModel1 != null)
            {
                //DistrictID
                if (!outerModel1.DistrictID.HasValidValue() && !string.IsNullOrEmpty(outerModel1.DistrictCode))
                    outerModel1.DistrictID = ResolveCachableIDfromCode(result, "DistrictList", "DistrictID", "Code", outerModel1.DistrictCode, RuleSeverity.Error);
                else if (outerModel1.DistrictID.HasValidValue() && !string.IsNullOrEmpty(outerModel1.DistrictCode))
                {
                    // District cross-check, an unfiltered lookup on the Code column.
                    int _tempDistrictId = ResolveCachableIDfromCode(result, "DistrictList", "DistrictID", "Code", outerModel1.DistrictCode, RuleSeverity.Error);

                    if ((_tempDistrictId > 0) && (!outerModel1.DistrictID.Equals(_tempDistrictId)))
                        AddBusinessRuleToResult(result, "DistrictID", "District ID", RuleSeverity.Error, "Invalid District ID");
                    else if (_tempDistrictId > 0)
                        outerModel1.DistrictID = _tempDistrictId;
                }


                //AddressServiceTypeID
                if (!outerModel1.AddressServiceTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel1.AddressServiceTypeCode))
                    outerModel1.AddressServiceTypeID = ResolveCachableIDfromCode(result, "AddressServiceTypeList", "AddressServiceTypeID", "Code", outerModel1.AddressServiceTypeCode, RuleSeverity.Error);
                else if (outerModel1.AddressServiceTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel1.AddressServiceTypeCode))
                {
                    // Address service type cross-check, resolved the same way as the district.
                    int _tempAddressServiceTypeID = ResolveCachableIDfromCode(result, "AddressServiceTypeList", "AddressServiceTypeID", "Code", outerModel1.AddressServiceTypeCode, RuleSeverity.Error);

                    if ((_tempAddressServiceTypeID > 0) && (!outerModel1.AddressServiceTypeID.Equals(_tempAddressServiceTypeID)))
                        AddBusinessRuleToResult(result, "AddressServiceTypeID", "Address Service Type ID", RuleSeverity.Error, "Invalid Address Service Type ID");
                    else if (_tempAddressServiceTypeID > 0)
                        outerModel1.AddressServiceTypeID = _tempAddressServiceTypeID;
                }

                //CountryCode 
                if (!string.IsNullOrEmpty(outerModel1.CountryCode))
                {
                    // Country codes are validated but not converted. The code itself is the key
                    // into the cached country parameters, and a miss adds an Invalid Country Code
                    // rule with the model unchanged.
                    Country _country = VIP.Base.BaseBO.Entity.StaticCSLAObjects.CountryParameters.GetByKey(outerModel1.CountryCode);
                    if (_country == null)
                        AddBusinessRuleToResult(result, "CountryCode", "Country Code", RuleSeverity.Error, "Invalid Country Code");
                }

            }
            // Contact models have a single lookup, the contact type, resolved on the Code column.
            if (outerModel2 != null)
            {
                //ContactTypeID
                if (!outerModel2.ContactTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel2.ContactTypeCode))
                    outerModel2.ContactTypeID = ResolveCachableIDfromCode(result, "ContactTypeList", "ContactTypeID", "Code", outerModel2.ContactTypeCode, RuleSeverity.Error);
                else if (outerModel2.ContactTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel2.ContactTypeCode))
                {
                    // Contact type cross-check. A code that cannot be resolved leaves the supplied
                    // ContactTypeID in place.
                    int _tempContactTypeID = ResolveCachableIDfromCode(result, "ContactTypeList", "ContactTypeID", "Code", outerModel2.ContactTypeCode, RuleSeverity.Error);

                    if ((_tempContactTypeID > 0) && (!outerModel2.ContactTypeID.Equals(_tempContactTypeID)))
                        AddBusinessRuleToResult(result, "ContactTypeID", "Contact Type ID", RuleSeverity.Error, "Invalid Contact Type ID");
                    else if (_tempContactTypeID > 0)
                        outerModel2.ContactTypeID = _tempContactTypeID;
                }
            }
            if (outerModel3 != null)
            {
                // The bank is resolved from BankCode through the Bank code property, with the same
                // fill-or-check rule as the other lookups.
                if (!outerModel3.BankID.HasValidValue() && !string.IsNullOrEmpty(outerModel3.BankCode))
                    outerModel3.BankID = ResolveCachableIDfromCode(result, "BankList", "BankID", VIP.Base.BaseBO.Entity.Bank.CodeProperty.Name, outerModel3.BankCode, RuleSeverity.Error);
                else if (outerModel3.BankID.HasValidValue() && !string.IsNullOrEmpty(outerModel3.BankCode))
                {
                    // Bank cross-check. A differing positive result adds a rule under the BankID
                    // property and keeps the supplied BankID.
                    int _tempBankId = ResolveCachableIDfromCode(result, "BankList", "BankID", VIP.Base.BaseBO.Entity.Bank.CodeProperty.Name, outerModel3.BankCode, RuleSeverity.Error);

                    if ((_tempBankId > 0) && (!outerModel3.BankID.Equals(_tempBankId)))
                        AddBusinessRuleToResult(result, "BankID", "Bank ID", RuleSeverity.Error, "Bank ID");
                    else if (_tempBankId > 0)
                        outerModel3.BankID = _tempBankId;
                }

                //AccountTypeID
                if (!outerModel3.AccountTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel3.AccountTypeCode))
                    outerModel3.AccountTypeID = ResolveCachableIDfromCode(result, "AccountTypeList", "AccountTypeID", VIP.Base.BaseBO.Entity.AccountType.CodeProperty.Name, outerModel3.AccountTypeCode, RuleSeverity.Error);
                else if (outerModel3.AccountTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel3.AccountTypeCode))
                {
                    // Account type cross-check, resolved through the AccountType code property.
                    int _tempAccountTypeID = ResolveCachableIDfromCode(result, "AccountTypeList", "AccountTypeID", VIP.Base.BaseBO.Entity.AccountType.CodeProperty.Name, outerModel3.AccountTypeCode, RuleSeverity.Error);

                    if ((_tempAccountTypeID > 0) && (!outerModel3.AccountTypeID.Equals(_tempAccountTypeID)))
                        AddBusinessRuleToResult(result, "AccountTypeID", "Account Type ID", RuleSeverity.Error, "Invalid Account Type ID");
                    else if (_tempAccountTypeID > 0)
                        outerModel3.AccountTypeID = _tempAccountTypeID;
                }

                //BankBranchID
                if (!outerModel3.BankBranchID.HasValidValue() && !string.IsNullOrEmpty(outerModel3.BankBranchCode))
                    outerModel3.BankBranchID = ResolveCachableIDfromCode(result, "BankBranchList", "BankBranchID", VIP.Base.BaseBO.Entity.BankBranch.BranchCodeProperty.Name, outerModel3.BankBranchCode, RuleSeverity.Error);
                else if (outerModel3.BankBranchID.HasValidValue() && !string.IsNullOrEmpty(outerModel3.BankBranchCode))
                {
                    // Branches match on BranchCodeProperty, and the call passes no bank filter.
                    // The branch is therefore resolved independently of the BankID resolved above.
                    int _tempBankBranchID = ResolveCachableIDfromCode(result, "BankBranchList", "BankBranchID", VIP.Base.BaseBO.Entity.BankBranch.BranchCodeProperty.Name, outerModel3.BankBranchCode, RuleSeverity.Error);

                    if ((_tempBankBranchID > 0) && (!outerModel3.BankBranchID.Equals(_tempBankBranchID)))
                        AddBusinessRuleToResult(result, "BankBranchID", "Bank Branch ID", RuleSeverity.Error, "Invalid Bank Branch ID");
                    else if (_tempBankBranchID > 0)
                        outerModel3.BankBranchID = _tempBankBranchID;
                }

                //Currency
                if (!string.IsNullOrEmpty(outerModel3.Ccy))
                {
                    // Like the country code, Ccy is only validated. It is the key into the cached
                    // currency parameters, and a miss adds an Invalid Currency Code rule.
                    Currency _currency = VIP.Base.BaseBO.Common.StaticCSLAObjects.CurrencyParameters.GetByKey(outerModel3.Ccy);
                    if (_currency == null)
                        AddBusinessRuleToResult(result, "Currency", "Currency(Ccy)", RuleSeverity.Error, "Invalid Currency Code");
                }
            }
            // Driver's licence models resolve licence categories and restrictions, and they
            // validate a country code the same way addresses do.
            if (outerModel4 != null)
            {
                //LicenseCategoriesTypeID
                if (!outerModel4.LicenseCategoriesTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel4.LicenseCategoriesTypeCode))
                    outerModel4.LicenseCategoriesTypeID = ResolveCachableIDfromCode(result, "LicenseCategoriesTypeList", "LicenseCategoriesTypeID", "Code", outerModel4.LicenseCategoriesTypeCode, RuleSeverity.Error);
                else if (outerModel4.LicenseCategoriesTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel4.LicenseCategoriesTypeCode))
                {
                    // Licence categories cross-check on the Code column.
                    int _tempLicenseCategoriesTypeID = ResolveCachableIDfromCode(result, "LicenseCategoriesTypeList", "LicenseCategoriesTypeID", "Code", outerModel4.LicenseCategoriesTypeCode, RuleSeverity.Error);

                    if ((_tempLicenseCategoriesTypeID > 0) && (!outerModel4.LicenseCategoriesTypeID.Equals(_tempLicenseCategoriesTypeID)))
                        AddBusinessRuleToResult(result, "LicenseCategoriesTypeID", "License Categories Type ID", RuleSeverity.Error, "Invalid License Categories Type ID");
                    else if (_tempLicenseCategoriesTypeID > 0)
                        outerModel4.LicenseCategoriesTypeID = _tempLicenseCategoriesTypeID;
                }


                //LicenseRestrictionsTypeID
                if (!outerModel4.LicenseRestrictionsTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel4.LicenseRestrictionsTypeCode))
                    outerModel4.LicenseRestrictionsTypeID = ResolveCachableIDfromCode(result, "LicenseRestrictionsTypeList", "LicenseRestrictionsTypeID", "Code", outerModel4.LicenseRestrictionsTypeCode, RuleSeverity.Error);
                else if (outerModel4.LicenseRestrictionsTypeID.HasValidValue() && !string.IsNullOrEmpty(outerModel4.LicenseRestrictionsTypeCode))
                {
                    // Licence restrictions cross-check. A differing positive result adds an
                    // Invalid License Restrictions Type ID rule.
                    int _tempLicenseRestrictionsTypeID = ResolveCachableIDfromCode(result, "LicenseRestrictionsTypeList", "LicenseRestrictionsTypeID", "Code", outerModel4.LicenseRestrictionsTypeCode, RuleSeverity.Error);

                    if ((_tempLicenseRestrictionsTypeID > 0) && (!outerModel4.LicenseRestrictionsTypeID.Equals(_tempLicenseRestrictionsTypeID)))
                        AddBusinessRuleToResult(result, "LicenseRestrictionsTypeID", "License Restrictions Type ID", RuleSeverity.Error, "Invalid License Restrictions Type ID");
                    else if (_tempLicenseRestrictionsTypeID > 0)
                        outerModel4.LicenseRestrictionsTypeID = _tempLicenseRestrictionsTypeID;
                }

                //CountryCode 
                if (!string.IsNullOrEmpty(outerModel4.CountryCode))
                {
                    // Same check as for address countries: the code is looked up by key, and a
                    // miss adds a rule without changing the model.
                    Country _country = VIP.Base.BaseBO.Entity.StaticCSLAObjects.CountryParameters.GetByKey(outerModel4.CountryCode);
                    if (_country == null)
                        AddBusinessRuleToResult(result, "CountryCode", "Country Code", RuleSeverity.Error, "Invalid Country Code");
                }
            }
            // Hierarchy relations go through three stages in order: resolve the header, check that
            // it is linked to the company, then resolve the hierarchy within that header. The
            // later two stages run only while the result has no error rules.
            if (outerModel5 != null)
            {
                //HierarchyHeaderID
                if (!outerModel5.HierarchyHeaderID.HasValidValue() && !string.IsNullOrEmpty(outerModel5.HierarchyHeaderCode))
                    outerModel5.HierarchyHeaderID = ResolveCachableIDfromCode(result, "HierarchyHeaderList", "HierarchyHeaderID", "Code", outerModel5.HierarchyHeaderCode, RuleSeverity.Error);
                else if (outerModel5.HierarchyHeaderID.HasValidValue() && !string.IsNullOrEmpty(outerModel5.HierarchyHeaderCode))
                {
                    // Hierarchy header cross-check, held in a variable named _tempEthnicTypeID. It
                    // follows the same keep-or-flag rule.
                    int _tempEthnicTypeID = ResolveCachableIDfromCode(result, "HierarchyHeaderList", "HierarchyHeaderID", "Code", outerModel5.HierarchyHeaderCode, RuleSeverity.Error);

                    if ((_tempEthnicTypeID > 0) && (!outerModel5.HierarchyHeaderID.Equals(_tempEthnicTypeID)))
                        AddBusinessRuleToResult(result, "HierarchyHeaderID", "Hierarchy Header ID", RuleSeverity.Error, "Invalid Hierarchy Header ID");
                    else if (_tempEthnicTypeID > 0)
                        outerModel5.HierarchyHeaderID = _tempEthnicTypeID;
                }

                //check that the hierarchy header is linked to the company
                if (!result.ContainsErrorRules() && outerModel5.HierarchyHeaderID > 0 )
                {
                    //get the company by company code first

                    ICompany _company = VIP.Base.BaseBO.Company.StaticCSLAObjects.CompanyParameters.GetByCode(outerModel5.CompanyCode);

                    // The company is first found by CompanyCode. Only if that fails is the company
                    // rule code used to reach the rule's company.
                    if (_company == null)
                    {
                        //company not found so go with company rule
                        if (!string.IsNullOrEmpty(outerModel5.CompanyRuleCode))
                        {
                            IVIPBusinessReadOnlyCommonList companyRulesList = VIP.Base.BaseBO.Company.StaticCSLAObjects.CompanyRuleParametersNOSECURITY.FilterCond(VIP.Base.BaseBO.Company.CompanyRule.CompanyRuleCodeProperty.Name, outerModel5.CompanyRuleCode);
                            if (companyRulesList != null && companyRulesList.Count > 0)
                            {
                                // The row is cast to the read-only CompanyRule to read CompanyID.
                                // A non-positive ID leaves _company null.
                                int _tempCompanyId = ((VIP.Base.BaseBO.Company.ReadOnly.CompanyRule)companyRulesList[0]).CompanyID;
                                if (_tempCompanyId > 0)
                                    _company = VIP.Base.BaseBO.Company.StaticCSLAObjects.CompanyParameters.GetByKey(_tempCompanyId);
                            }
                        }
                    }

                    // If neither route finds a company, the link check is skipped and no error is
                    // added, so the header is accepted unchecked.
                    if (_company != null)
                    {
                        bool _companyLinkedToHierarchy = false;

                        // The loop does not stop at a match, so it visits every relation; one
                        // matching HierarchyHeaderID among them is enough to set the flag.
                        foreach (VIP.Base.BaseBO.Company.IHierarchyHeaderCompanyRel _hierarchyHeaderCompanyRel in _company.GetHierarchyHeaderCompanyRelItems())
                        {
                            if (_hierarchyHeaderCompanyRel.HierarchyHeaderID == outerModel5.HierarchyHeaderID)
                                _companyLinkedToHierarchy = true;
                        }

                        // A header not among the company's relations adds an error rule. That
                        // error also stops the hierarchy stage below, because it checks
                        // ContainsErrorRules.
                        if (!_companyLinkedToHierarchy)
                            AddBusinessRuleToResult(result, "HierarchyHeaderID", "Hierarchy Header ID", RuleSeverity.Error, "Hierarchy Header not linked to Company");

                    }

                }

                //Now for the hierarchy id
                if (!result.ContainsErrorRules() && outerModel5.HierarchyHeaderID > 0)
                {
                    // The hierarchy code is searched only inside the list fetched for the
                    // validated header ID, so a code that belongs to another header is not found.
                    VIP.Base.BaseBO.Entity.ReadOnly.HierarchyList hierarchyList = VIP.Base.BaseBO.Entity.StaticCSLAObjects.HierarchyParameters.GetByHierarchyHeaderID(outerModel5.HierarchyHeaderID);

                    // A null or empty list leaves HierarchyID exactly as sent, with no rule added.
                    if (hierarchyList != null && hierarchyList.Count > 0 )
                    {
                        //in this case we need to go through and find ID against code
                        if (!outerModel5.HierarchyID.HasValidValue() && !string.IsNullOrEmpty(outerModel5.HierarchyCode))
                        {
                            // Unlike the cached lookups, a code not found here leaves HierarchyID
                            // unset and adds no rule.
                            Hierarchy _hierarchy = hierarchyList.GetByCode(outerModel5.HierarchyCode);
                            if (_hierarchy != null)
                                outerModel5.HierarchyID = _hierarchy.HierarchyID;
                        }
                        else if (outerModel5.HierarchyID.HasValidValue() && !string.IsNullOrEmpty(outerModel5.HierarchyCode))
                        {
                            // Both an ID and a code were sent, so the code's hierarchy within the
                            // header is compared with the supplied HierarchyID.
                            Hierarchy _hierarchy = hierarchyList.GetByCode(outerModel5.HierarchyCode);
                            if (_hierarchy != null)
                            {
                                // _tempHierarchyId is an int?, and the lifted comparison
                                // _tempHierarchyId > 0 is false when it is null. A null hierarchy
                                // ID therefore neither adds a rule nor overwrites the model.
                                int? _tempHierarchyId = _hierarchy.HierarchyID; 
                                if ((_tempHierarchyId > 0) && (!outerModel5.HierarchyID.Equals(_tempHierarchyId)))
                                    AddBusinessRuleToResult(result, "HierarchyID", "Hierarchy ID", RuleSeverity.Error, "Hierarchy ID");
                                else if (_tempHierarchyId > 0)
                                    outerModel5.HierarchyID = _tempHierarchyId;
                            }
                        }
                    }
                }

            }

        }

    }
}
