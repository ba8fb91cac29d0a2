/*
 * Fills in the database IDs that an employee take-on request carries only as codes, and checks any
 * IDs the caller did send against those codes. ResolveCodesToIDs casts the incoming object to each
 * model type it knows and goes on only when at least one cast succeeds. Sections exist for
 * employee take-on, address, contact, bank detail, driver's licence and employee hierarchy
 * relation models. Each section writes resolved IDs back into the same object and records problems
 * on the shared IResultModel. Most lookups go through ResolveCachableIDfromCode with a list name,
 * an ID column and a code column, and some are scoped by a company or company rule ID worked out
 * earlier, so the order of the steps matters. Country, currency, entity, employee and hierarchy
 * values use their own lookups, and GetCompanyIdFromCode resolves company codes without passing
 * its rules on to the caller.
 */
using Csla;
using ZalsaZo.DalmeNia.Models;
using ZalsaZo.DalmeNia.Models.Custom;
using System.Data.SqlClient;
using System.Linq;
using System;
using VIP.Base.BaseCsla;

using VIP.BaseInterfaces.WebAPI.Base;
using VIP.Base.BaseBO.Entity;

namespace ZalsaZo.DalmeNia.Base.Factories
{
    public partial class EmployeeFullFactory : APIFactoryBase, IAPIFactory, IDisposable
    {

        /// <summary>
        /// Changes model in place and reports through result. A field whose ID is missing but whose
        /// code is present gets the ID the code resolves to. A field with both is checked, and a
        /// mismatch adds an error rule. A field with neither is left alone. Most problems are added
        /// as rules and processing carries on, so one call can report many errors. Only the
        /// unreadable-model case and the two ExistingEntityOverride checks set Success to false and
        /// write Message. The instance's isUpdate value changes how the required fields and
        /// EmployeeID are handled.
        /// </summary>
        protected override void ResolveCodesToIDs(IResultModel result, object model)
        {
            // Each as cast gives null when model is of another type or is itself null, so a null
            // model ends up in the failure branch below rather than throwing.
            EmployeeTakeOnModel eModel = model as EmployeeTakeOnModel;
            AddressModel eAddModel = model as AddressModel;
            ContactModel eCnModel = model as ContactModel;
            BankDetailModel eBankDeModel = model as BankDetailModel;
            DriversLicenseModel eDrivLicModel = model as DriversLicenseModel;
            EmployeeRuleHierarchyRelModel eHiRlModel = model as EmployeeRuleHierarchyRelModel;
            EmployeeGenericFieldModel eGenModel = model as EmployeeGenericFieldModel;

            // No cast matched. The failure goes into Success and Message rather than a business
            // rule, and nothing else in the method runs, because all other work sits in the else
            // branch.
            if (eModel == null && eAddModel == null && eCnModel == null && eBankDeModel == null && eDrivLicModel == null && eHiRlModel == null && eGenModel==null)
            {
                result.Success = false;
                result.Message = "Could not read the Object Supplied.";
            }
            else
            {


                #region EmployeeTakeOnModel

                if (eModel != null)
                {


                    // With ExistingEntityOverride the caller names an entity that has to be found
                    // by GenEntity.EntityCode. The lookup runs before every other field, so a
                    // failure here stops the whole method before any code is resolved.
                    if (eModel.ExistingEntityOverride)
                    {
                        // An empty entity code ends the method at once with Success false. None of
                        // the GenEntity, employee or other fields below are resolved on this call.
                        if (string.IsNullOrEmpty(eModel.GenEntity.EntityCode))
                        {
                            result.Success = false;
                            result.Message = "Entity Code/ID is mandatory when ExistingEntityOverride = true.";
                            return;
                        }

                        // The criteria carry a raw SQL WHERE fragment rather than a typed filter,
                        // so the code value has to be escaped by hand on the next line.
                        var queryCriteria = new VIP.Base.BaseCsla.CustomQueryConditions();
                        // The code is placed inside a SQL string literal with each single quote
                        // doubled, so it cannot end the literal early: a code AB'C becomes
                        // EntityCode = 'AB''C'.
                        queryCriteria.SQLWhere = string.Format("EntityCode = '{0}'", eModel.GenEntity.EntityCode.Replace("'", "''"));
                        queryCriteria.IgnoreSecurity = true;

                        // FirstOrDefault takes the first entity when several share the code and
                        // gives null when none does, which the next check turns into an error.
                        var genEntity = VIP.Base.BaseBO.Entity.GenEntityList.GetCustom(queryCriteria).FirstOrDefault();

                        if (genEntity == null)
                        {
                            result.Success = false;
                            result.Message = "Could not resolve Entity ID from Entity Code.";
                            return;
                        }
                        // Only GenEntityID is taken from the found entity. Every other GenEntity
                        // field keeps what the caller sent and goes through the same code
                        // resolution as a new entity.
                        eModel.GenEntity.GenEntityID = genEntity.GenEntityID;
                    }


                    #region GenEntity

                    // This is the pattern every lookup field follows. When the ID has no value
                    // that HasValidValue accepts and a code is present, the ID becomes whatever
                    // the code resolves to. ResolveCachableIDfromCode receives result and
                    // RuleSeverity.Error, so any report of an unknown code is left to it. When
                    // neither ID nor code is sent, the field is not touched.
                    if (!BaseUtil.HasValidValue(eModel.GenEntity.GenEntityTypeID) && !string.IsNullOrEmpty(eModel.GenEntity.GenEntityTypeCode))
                    {
                        eModel.GenEntity.GenEntityTypeID = ResolveCachableIDfromCode(result, "GenEntityTypeList", "GenEntityTypeID", GenEntityType.CodeProperty.Name, eModel.GenEntity.GenEntityTypeCode, RuleSeverity.Error, false);
                    }
                    else
                    {
                        // Both ID and code were sent, so the code is resolved and checked against
                        // the ID. Example: GenEntityTypeID 4 with a code that resolves to 7 adds
                        // Invalid GenEntity Type ID and leaves 4. A code that resolves to 4 writes
                        // 4 back. A result of zero or less triggers neither branch, and the
                        // caller's ID stays.
                        if (BaseUtil.HasValidValue(eModel.GenEntity.GenEntityTypeID) && !string.IsNullOrEmpty(eModel.GenEntity.GenEntityTypeCode))
                        {
                            int GenEntityTypeID = ResolveCachableIDfromCode(result, "GenEntityTypeList", "GenEntityTypeID", GenEntityType.CodeProperty.Name, eModel.GenEntity.GenEntityTypeCode, RuleSeverity.Error, false);
                            if (GenEntityTypeID > 0 && eModel.GenEntity.GenEntityTypeID != GenEntityTypeID) AddBusinessRuleToResult(result, "GenEntityTypeID", "GenEntity Type ID", RuleSeverity.Error, "Invalid GenEntity Type ID");
                            else if (GenEntityTypeID > 0) eModel.GenEntity.GenEntityTypeID = GenEntityTypeID;
                        }
                    }



                    // The sub type is resolved from its own code alone. No GenEntityTypeID is
                    // passed as a scope, so this code does not check that the sub type belongs to
                    // the type resolved above.
                    if (!BaseUtil.HasValidValue(eModel.GenEntity.GenEntitySubTypeID) && !string.IsNullOrEmpty(eModel.GenEntity.GenEntitySubTypeCode))
                    {
                        eModel.GenEntity.GenEntitySubTypeID = ResolveCachableIDfromCode(result, "GenEntitySubTypeList", "GenEntitySubTypeID", GenEntitySubType.CodeProperty.Name, eModel.GenEntity.GenEntitySubTypeCode, RuleSeverity.Error, false);
                    }
                    else
                    {
                        if (BaseUtil.HasValidValue(eModel.GenEntity.GenEntitySubTypeID) && !string.IsNullOrEmpty(eModel.GenEntity.GenEntitySubTypeCode))
                        {
                            int GenEntitySubTypeID = ResolveCachableIDfromCode(result, "GenEntitySubTypeList", "GenEntitySubTypeID", GenEntitySubType.CodeProperty.Name, eModel.GenEntity.GenEntitySubTypeCode, RuleSeverity.Error, false);
                            if (GenEntitySubTypeID > 0 && eModel.GenEntity.GenEntitySubTypeID != GenEntitySubTypeID) AddBusinessRuleToResult(result, "GenEntitySubTypeID", "GenEntity Sub Type ID", RuleSeverity.Error, "Invalid GenEntity Sub Type ID");
                            else if (GenEntitySubTypeID > 0) eModel.GenEntity.GenEntitySubTypeID = GenEntitySubTypeID;
                        }
                    }



                    // The code column for this lookup is the name of TitleType.CodeProperty rather
                    // than a literal. Renaming that property changes the field the cached list is
                    // searched on.
                    if (!BaseUtil.HasValidValue(eModel.GenEntity.TitleTypeID) && !string.IsNullOrEmpty(eModel.GenEntity.TitleTypeCode))
                    {
                        eModel.GenEntity.TitleTypeID = ResolveCachableIDfromCode(result, "TitleTypeList", "TitleTypeID", TitleType.CodeProperty.Name, eModel.GenEntity.TitleTypeCode, RuleSeverity.Error, false);
                    }
                    else
                    {
                        if (BaseUtil.HasValidValue(eModel.GenEntity.TitleTypeID) && !string.IsNullOrEmpty(eModel.GenEntity.TitleTypeCode))
                        {
                            int TitleTypeID = ResolveCachableIDfromCode(result, "TitleTypeList", "TitleTypeID", TitleType.CodeProperty.Name, eModel.GenEntity.TitleTypeCode, RuleSeverity.Error, false);
                            if (TitleTypeID > 0 && eModel.GenEntity.TitleTypeID != TitleTypeID) AddBusinessRuleToResult(result, "TitleTypeID", "Title Type ID", RuleSeverity.Error, "Invalid Title Type ID");
                            else if (TitleTypeID > 0) eModel.GenEntity.TitleTypeID = TitleTypeID;
                        }
                    }


                    // Marital status follows the same fill-or-check rule. An ID sent with no code
                    // skips both branches, so it reaches the save without any check here.
                    if (!BaseUtil.HasValidValue(eModel.GenEntity.MaritalStatusTypeID) && !string.IsNullOrEmpty(eModel.GenEntity.MaritalStatusTypeCode))
                    {
                        eModel.GenEntity.MaritalStatusTypeID = ResolveCachableIDfromCode(result, "MaritalStatusTypeList", "MaritalStatusTypeID", MaritalStatusType.CodeProperty.Name, eModel.GenEntity.MaritalStatusTypeCode, RuleSeverity.Error, false);
                    }
                    else
                    {
                        if (BaseUtil.HasValidValue(eModel.GenEntity.MaritalStatusTypeID) && !string.IsNullOrEmpty(eModel.GenEntity.MaritalStatusTypeCode))
                        {
                            int MaritalStatusTypeID = ResolveCachableIDfromCode(result, "MaritalStatusTypeList", "MaritalStatusTypeID", MaritalStatusType.CodeProperty.Name, eModel.GenEntity.MaritalStatusTypeCode, RuleSeverity.Error, false);
                            if (MaritalStatusTypeID > 0 && eModel.GenEntity.MaritalStatusTypeID != MaritalStatusTypeID) AddBusinessRuleToResult(result, "MaritalStatusTypeID", "Marital Status Type ID", RuleSeverity.Error, "Invalid Marital Status Type ID");
                            else if (MaritalStatusTypeID > 0) eModel.GenEntity.MaritalStatusTypeID = MaritalStatusTypeID;
                        }
                    }


                    // Identity type is resolved the same way. Example: IdentityTypeID unset with a
                    // code that resolves to 2 sets it to 2 and adds nothing to result from this
                    // code.
                    if (!BaseUtil.HasValidValue(eModel.GenEntity.IdentityTypeID) && !string.IsNullOrEmpty(eModel.GenEntity.IdentityTypeCode))
                    {
                        eModel.GenEntity.IdentityTypeID = ResolveCachableIDfromCode(result, "IdentityTypeList", "IdentityTypeID", IdentityType.CodeProperty.Name, eModel.GenEntity.IdentityTypeCode, RuleSeverity.Error, false);
                    }
                    else
                    {
                        if (BaseUtil.HasValidValue(eModel.GenEntity.IdentityTypeID) && !string.IsNullOrEmpty(eModel.GenEntity.IdentityTypeCode))
                        {
                            int IdentityTypeID = ResolveCachableIDfromCode(result, "IdentityTypeList", "IdentityTypeID", IdentityType.CodeProperty.Name, eModel.GenEntity.IdentityTypeCode, RuleSeverity.Error, false);
                            if (IdentityTypeID > 0 && eModel.GenEntity.IdentityTypeID != IdentityTypeID) AddBusinessRuleToResult(result, "IdentityTypeID", "Identity Type ID", RuleSeverity.Error, "Invalid Identity Type ID");
                            else if (IdentityTypeID > 0) eModel.GenEntity.IdentityTypeID = IdentityTypeID;
                        }
                    }



                    // On create the language code itself is required. The check looks only at
                    // LanguageTypeCode, so a create that sends LanguageTypeID alone still gets the
                    // "is required" rule. The rule is keyed by the LanguageTypeID property name
                    // and friendly name, so it attaches to the ID field.
                    if (!isUpdate && string.IsNullOrEmpty(eModel.GenEntity.LanguageTypeCode))
                    {
                        AddBusinessRuleToResult(result, GenEntity.LanguageTypeIDProperty.Name, GenEntity.LanguageTypeIDProperty.FriendlyName, RuleSeverity.Error, $"{GenEntity.LanguageTypeIDProperty.FriendlyName} is required");
                    }

                    // Language is matched on the LanguageCode property of LanguageType, not a
                    // generic Code property as the other type lists use.
                    if (!BaseUtil.HasValidValue(eModel.GenEntity.LanguageTypeID) && !string.IsNullOrEmpty(eModel.GenEntity.LanguageTypeCode))
                    {
                        eModel.GenEntity.LanguageTypeID = ResolveCachableIDfromCode(result, "LanguageTypeList", "LanguageTypeID", LanguageType.LanguageCodeProperty.Name, eModel.GenEntity.LanguageTypeCode, RuleSeverity.Error, false);
                    }
                    else
                    {
                        if (BaseUtil.HasValidValue(eModel.GenEntity.LanguageTypeID) && !string.IsNullOrEmpty(eModel.GenEntity.LanguageTypeCode))
                        {
                            // The mismatch message here reads "Invalid Language Type" and is keyed
                            // by the literal LanguageTypeID. The create check above uses the
                            // property's own name, so both rules land on the same field only while
                            // those names agree.
                            int LanguageTypeID = ResolveCachableIDfromCode(result, "LanguageTypeList", "LanguageTypeID", LanguageType.LanguageCodeProperty.Name, eModel.GenEntity.LanguageTypeCode, RuleSeverity.Error, false);
                            if (LanguageTypeID > 0 && eModel.GenEntity.LanguageTypeID != LanguageTypeID) AddBusinessRuleToResult(result, "LanguageTypeID", "Language Type ID", RuleSeverity.Error, "Invalid Language Type");
                            else if (LanguageTypeID > 0) eModel.GenEntity.LanguageTypeID = LanguageTypeID;
                        }
                    }




                    // Nationality is only checked for presence on create. No ID is taken from
                    // NationalityCountryCode in this method, and no lookup checks that the code is
                    // known.
                    if (!isUpdate && string.IsNullOrEmpty(eModel.GenEntity.NationalityCountryCode))
                    {
                        AddBusinessRuleToResult(result, GenEntity.NationalityCountryCodeProperty.Name, GenEntity.NationalityCountryCodeProperty.FriendlyName, RuleSeverity.Error, $"{GenEntity.NationalityCountryCodeProperty.FriendlyName} is required");
                    }



                    // Disability type follows the same pattern. On update, where the required
                    // checks above are skipped, a missing code simply leaves DisabilityTypeID as
                    // sent.
                    if (!BaseUtil.HasValidValue(eModel.GenEntity.DisabilityTypeID) && !string.IsNullOrEmpty(eModel.GenEntity.DisabilityTypeCode))
                    {
                        eModel.GenEntity.DisabilityTypeID = ResolveCachableIDfromCode(result, "DisabilityTypeList", "DisabilityTypeID", DisabilityType.CodeProperty.Name, eModel.GenEntity.DisabilityTypeCode, RuleSeverity.Error, false);
                    }
                    else
                    {
                        if (BaseUtil.HasValidValue(eModel.GenEntity.DisabilityTypeID) && !string.IsNullOrEmpty(eModel.GenEntity.DisabilityTypeCode))
                        {
                            int DisabilityTypeID = ResolveCachableIDfromCode(result, "DisabilityTypeList", "DisabilityTypeID", DisabilityType.CodeProperty.Name, eModel.GenEntity.DisabilityTypeCode, RuleSeverity.Error, false);
                            if (DisabilityTypeID > 0 && eModel.GenEntity.DisabilityTypeID != DisabilityTypeID) AddBusinessRuleToResult(result, "DisabilityTypeID", "Disability Type ID", RuleSeverity.Error, "Invalid Disability Type ID");
                            else if (DisabilityTypeID > 0) eModel.GenEntity.DisabilityTypeID = DisabilityTypeID;
                        }
                    }


                    // Ethnic type is resolved against EthnicTypeList with no scope. The compare
                    // branch runs only when both ID and code are present.
                    if (!BaseUtil.HasValidValue(eModel.GenEntity.EthnicTypeID) && !string.IsNullOrEmpty(eModel.GenEntity.EthnicTypeCode))
                    {
                        eModel.GenEntity.EthnicTypeID = ResolveCachableIDfromCode(result, "EthnicTypeList", "EthnicTypeID", EthnicType.CodeProperty.Name, eModel.GenEntity.EthnicTypeCode, RuleSeverity.Error, false);
                    }
                    else
                    {
                        if (BaseUtil.HasValidValue(eModel.GenEntity.EthnicTypeID) && !string.IsNullOrEmpty(eModel.GenEntity.EthnicTypeCode))
                        {
                            int EthnicTypeID = ResolveCachableIDfromCode(result, "EthnicTypeList", "EthnicTypeID", EthnicType.CodeProperty.Name, eModel.GenEntity.EthnicTypeCode, RuleSeverity.Error, false);
                            if (EthnicTypeID > 0 && eModel.GenEntity.EthnicTypeID != EthnicTypeID) AddBusinessRuleToResult(result, "EthnicTypeID", "Ethnic Type ID", RuleSeverity.Error, "Invalid Ethnic Type ID");
                            else if (EthnicTypeID > 0) eModel.GenEntity.EthnicTypeID = EthnicTypeID;
                        }
                    }


                    // Race group uses the same fill-or-check logic. Example: RaceGroupID 3 with a
                    // code that resolves to 3 passes silently and writes 3 back.
                    if (!BaseUtil.HasValidValue(eModel.GenEntity.RaceGroupID) && !string.IsNullOrEmpty(eModel.GenEntity.RaceGroupCode))
                    {
                        eModel.GenEntity.RaceGroupID = ResolveCachableIDfromCode(result, "RaceGroupList", "RaceGroupID", RaceGroup.CodeProperty.Name, eModel.GenEntity.RaceGroupCode, RuleSeverity.Error, false);
                    }
                    else
                    {
                        if (BaseUtil.HasValidValue(eModel.GenEntity.RaceGroupID) && !string.IsNullOrEmpty(eModel.GenEntity.RaceGroupCode))
                        {
                            int RaceGroupID = ResolveCachableIDfromCode(result, "RaceGroupList", "RaceGroupID", RaceGroup.CodeProperty.Name, eModel.GenEntity.RaceGroupCode, RuleSeverity.Error, false);
                            if (RaceGroupID > 0 && eModel.GenEntity.RaceGroupID != RaceGroupID) AddBusinessRuleToResult(result, "RaceGroupID", "Race Group ID", RuleSeverity.Error, "Invalid Race Group ID");
                            else if (RaceGroupID > 0) eModel.GenEntity.RaceGroupID = RaceGroupID;
                        }
                    }


                    // Religion is the last GenEntity field. Everything up to here runs whether or
                    // not Employee is present on the take-on model.
                    if (!BaseUtil.HasValidValue(eModel.GenEntity.ReligionID) && !string.IsNullOrEmpty(eModel.GenEntity.ReligionCode))
                    {
                        eModel.GenEntity.ReligionID = ResolveCachableIDfromCode(result, "ReligionList", "ReligionID", Religion.CodeProperty.Name, eModel.GenEntity.ReligionCode, RuleSeverity.Error, false);
                    }
                    else
                    {
                        if (BaseUtil.HasValidValue(eModel.GenEntity.ReligionID) && !string.IsNullOrEmpty(eModel.GenEntity.ReligionCode))
                        {
                            int ReligionID = ResolveCachableIDfromCode(result, "ReligionList", "ReligionID", Religion.CodeProperty.Name, eModel.GenEntity.ReligionCode, RuleSeverity.Error, false);
                            if (ReligionID > 0 && eModel.GenEntity.ReligionID != ReligionID) AddBusinessRuleToResult(result, "ReligionID", "Religion ID", RuleSeverity.Error, "Invalid Religion ID");
                            else if (ReligionID > 0) eModel.GenEntity.ReligionID = ReligionID;
                        }
                    }

                    #endregion


                    // Everything from here to the end of the take-on section needs Employee.
                    // Without it, EmployeeRule, EmployeeTax, EmployeeLeavePolicy, PayslipDef, the
                    // Indonesia report fields and EmployeeFWL are all skipped, even when they were
                    // sent, and no rule says so.
                    if (eModel.Employee != null)
                    {


                        // EmployeeRule guards the EmployeeID lookup as well as the rule fields,
                        // because the employee is found through CompanyRuleCode. The company and
                        // other employee fields after this block run either way.
                        if (eModel.EmployeeRule != null)
                        {
                            #region EmployeeModel

                            if (!BaseUtil.HasValidValue(eModel.Employee.EmployeeID) && !string.IsNullOrEmpty(eModel.Employee.EmployeeCode))
                            {
                                // The employee is looked up by the employee code together with the
                                // company code and company rule code. The same employee code under
                                // a different company rule can therefore resolve to a different
                                // ID, or to none.
                                eModel.Employee.EmployeeID = ResolveEmployeeIDFromCodeAndCompanyRule(result, eModel.Employee.EmployeeCode, eModel.Employee.CompanyCode, eModel.EmployeeRule.CompanyRuleCode);
                            }
                            else
                            {
                                if (BaseUtil.HasValidValue(eModel.Employee.EmployeeID) && !string.IsNullOrEmpty(eModel.Employee.EmployeeCode))
                                {
                                    // On create, a sent EmployeeID is reset to 0 whenever
                                    // EmployeeCode is also sent, and no lookup is made. An ID sent
                                    // without a code falls through both branches and is kept.
                                    if (!isUpdate)
                                    {
                                        eModel.Employee.EmployeeID = 0;
                                    }
                                    else
                                    {
                                        // On update, the three codes have to point at the same
                                        // employee as the ID. Example: EmployeeID 120 with codes
                                        // that resolve to 135 adds Invalid Employee ID and keeps
                                        // 120. Codes that resolve to 120 write 120 back.
                                        int EmployeeID = ResolveEmployeeIDFromCodeAndCompanyRule(
                                                                            result,
                                                                            eModel.Employee.EmployeeCode,
                                                                            eModel.Employee.CompanyCode,
                                                                            eModel.EmployeeRule.CompanyRuleCode);

                                        if (EmployeeID > 0 && eModel.Employee.EmployeeID != EmployeeID) AddBusinessRuleToResult(result, "EmployeeID", "Employee ID", RuleSeverity.Error, "Invalid Employee ID");
                                        else if (EmployeeID > 0) eModel.Employee.EmployeeID = EmployeeID;
                                    }
                                }
                            }

                            // Company rule codes are resolved within a company, which is passed as
                            // the last argument. Employee.CompanyID is only filled from
                            // CompanyCode further down, so when the caller sent just CompanyCode,
                            // the company is resolved inline here and used only as the scope of
                            // this lookup.
                            if (!BaseUtil.HasValidValue(eModel.EmployeeRule.CompanyRuleID) && !string.IsNullOrEmpty(eModel.EmployeeRule.CompanyRuleCode))
                            {
                                if (!eModel.Employee.CompanyID.HasValue)
                                {
                                    // cmpId is not stored on Employee. CompanyID there is set by
                                    // the company block after this one, so the company is looked
                                    // up twice on this path.
                                    var cmpId = ResolveCachableIDfromCode(result, "CompanyList", "CompanyID", "CompanyCode", eModel.Employee.CompanyCode, RuleSeverity.Error, false);
                                    eModel.EmployeeRule.CompanyRuleID = ResolveCachableIDfromCode(result, "CompanyRuleList", "CompanyRuleID", "CompanyRuleCode", eModel.EmployeeRule.CompanyRuleCode, RuleSeverity.Error, false, cmpId);
                                }
                                else
                                {
                                    eModel.EmployeeRule.CompanyRuleID = ResolveCachableIDfromCode(result, "CompanyRuleList", "CompanyRuleID", "CompanyRuleCode", eModel.EmployeeRule.CompanyRuleCode, RuleSeverity.Error, false, eModel.Employee.CompanyID);
                                }
                            }
                            else
                            {
                                if (BaseUtil.HasValidValue(eModel.EmployeeRule.CompanyRuleID) && !string.IsNullOrEmpty(eModel.EmployeeRule.CompanyRuleCode))
                                {


                                    // The first lookup uses Employee.CompanyID as it stands. When
                                    // that has no value, the result is replaced by a second lookup
                                    // scoped by the company resolved from CompanyCode. The ID
                                    // compared below is therefore scoped by whichever company
                                    // could be found.
                                    int CompanyRuleID = ResolveCachableIDfromCode(result, "CompanyRuleList", "CompanyRuleID", "CompanyRuleCode", eModel.EmployeeRule.CompanyRuleCode, RuleSeverity.Error, false, eModel.Employee.CompanyID);
                                    if (!eModel.Employee.CompanyID.HasValue)
                                    {
                                        var cmpId = ResolveCachableIDfromCode(result, "CompanyList", "CompanyID", "CompanyCode", eModel.Employee.CompanyCode, RuleSeverity.Error, false);
                                        CompanyRuleID = ResolveCachableIDfromCode(result, "CompanyRuleList", "CompanyRuleID", "CompanyRuleCode", eModel.EmployeeRule.CompanyRuleCode, RuleSeverity.Error, false, cmpId);
                                    }
                                    // Example: CompanyRuleID 9 with a code that resolves to 9
                                    // within the company writes 9 back. A code that resolves to 12
                                    // adds Invalid Company Rule ID and leaves 9 for the lookups
                                    // below.
                                    if (CompanyRuleID > 0 && eModel.EmployeeRule.CompanyRuleID != CompanyRuleID) AddBusinessRuleToResult(result, "CompanyRuleID", "Company Rule ID", RuleSeverity.Error, "Invalid Company Rule ID");
                                    else if (CompanyRuleID > 0) eModel.EmployeeRule.CompanyRuleID = CompanyRuleID;
                                }
                            }



                            // Increase reason, CPF voluntary policy and social security fund type
                            // are looked up by a literal Code column with no company or rule
                            // scope, so the same code gives the same ID for every company.
                            if (!BaseUtil.HasValidValue(eModel.EmployeeRule.IncreaseReasonTypeID) && !string.IsNullOrEmpty(eModel.EmployeeRule.IncreaseReasonTypeCode))
                            {
                                eModel.EmployeeRule.IncreaseReasonTypeID = ResolveCachableIDfromCode(result, "IncreaseReasonTypeList", "IncreaseReasonTypeID",
                                    "Code", eModel.EmployeeRule.IncreaseReasonTypeCode, RuleSeverity.Error, false);
                            }
                            else
                            {
                                if (BaseUtil.HasValidValue(eModel.EmployeeRule.IncreaseReasonTypeID) && !string.IsNullOrEmpty(eModel.EmployeeRule.IncreaseReasonTypeCode))
                                {
                                    int IncreaseReasonTypeID = ResolveCachableIDfromCode(result, "IncreaseReasonTypeList", "IncreaseReasonTypeID",
                                   "Code", eModel.EmployeeRule.IncreaseReasonTypeCode, RuleSeverity.Error, false);
                                    if (IncreaseReasonTypeID > 0 &&
                                        eModel.EmployeeRule.IncreaseReasonTypeID != IncreaseReasonTypeID) AddBusinessRuleToResult(result, "IncreaseReasonTypeID", "Increase Reason Type ID", RuleSeverity.Error, "Invalid Increase Reason Type ID");
                                    else if (IncreaseReasonTypeID > 0) eModel.EmployeeRule.IncreaseReasonTypeID = IncreaseReasonTypeID;
                                }
                            }


                            if (!BaseUtil.HasValidValue(eModel.EmployeeRule.RemunerationDefinitionHeaderID) && !string.IsNullOrEmpty(eModel.EmployeeRule.RemunerationDefinitionHeaderCode))
                            {
                                // Remuneration definition headers are scoped by both company and
                                // company rule. The CompanyRuleID resolved just above is passed
                                // in, so this block must stay after it. Employee.CompanyID is
                                // passed as it stands and is only filled from CompanyCode later in
                                // this method.
                                eModel.EmployeeRule.RemunerationDefinitionHeaderID = ResolveCachableIDfromCode(result, "RemunerationDefinitionHeaderList", "RemunerationDefinitionHeaderID",
                                    "Code", eModel.EmployeeRule.RemunerationDefinitionHeaderCode, RuleSeverity.Error, false, eModel.Employee.CompanyID, eModel.EmployeeRule.CompanyRuleID);
                            }
                            else
                            {
                                if (BaseUtil.HasValidValue(eModel.EmployeeRule.RemunerationDefinitionHeaderID) && !string.IsNullOrEmpty(eModel.EmployeeRule.RemunerationDefinitionHeaderCode))
                                {
                                    // The compare lookup uses the same two scope values as the
                                    // fill branch, so a header code that exists only under another
                                    // company rule does not resolve here, and the existing ID is
                                    // kept without a rule from this code.
                                    int RemunerationDefinitionHeaderID = ResolveCachableIDfromCode(result, "RemunerationDefinitionHeaderList", "RemunerationDefinitionHeaderID",
                                  "Code", eModel.EmployeeRule.RemunerationDefinitionHeaderCode, RuleSeverity.Error, false, eModel.Employee.CompanyID, eModel.EmployeeRule.CompanyRuleID);
                                    if (RemunerationDefinitionHeaderID > 0 &&
                                        eModel.EmployeeRule.RemunerationDefinitionHeaderID != RemunerationDefinitionHeaderID) AddBusinessRuleToResult(result, "RemunerationDefinitionHeaderID", "Remuneration Definition Header ID", RuleSeverity.Error, "Invalid Remuneration Definition Header ID");
                                    else if (RemunerationDefinitionHeaderID > 0) eModel.EmployeeRule.RemunerationDefinitionHeaderID = RemunerationDefinitionHeaderID;
                                }
                            }


                            // As with every field, a code that resolves to zero or less leaves
                            // CPFVoluntaryPolicyID in place in the compare branch. In the fill
                            // branch the ID takes the returned value whatever it is.
                            if (!BaseUtil.HasValidValue(eModel.EmployeeRule.CPFVoluntaryPolicyID) && !string.IsNullOrEmpty(eModel.EmployeeRule.CPFVoluntaryPolicyCode))
                            {
                                eModel.EmployeeRule.CPFVoluntaryPolicyID = ResolveCachableIDfromCode(result, "CPFVoluntaryPolicyList", "CPFVoluntaryPolicyID", "Code", eModel.EmployeeRule.CPFVoluntaryPolicyCode, RuleSeverity.Error, false);
                            }
                            else
                            {
                                if (BaseUtil.HasValidValue(eModel.EmployeeRule.CPFVoluntaryPolicyID) && !string.IsNullOrEmpty(eModel.EmployeeRule.CPFVoluntaryPolicyCode))
                                {
                                    int CPFVoluntaryPolicyID = ResolveCachableIDfromCode(result, "CPFVoluntaryPolicyList", "CPFVoluntaryPolicyID", "Code", eModel.EmployeeRule.CPFVoluntaryPolicyCode, RuleSeverity.Error, false);
                                    if (CPFVoluntaryPolicyID > 0 &&
                                        eModel.EmployeeRule.CPFVoluntaryPolicyID != CPFVoluntaryPolicyID) AddBusinessRuleToResult(result, "CPFVoluntaryPolicyID", "CPF Voluntary Policy ID", RuleSeverity.Error, "Invalid CPF Voluntary Policy ID");
                                    else if (CPFVoluntaryPolicyID > 0) eModel.EmployeeRule.CPFVoluntaryPolicyID = CPFVoluntaryPolicyID;
                                }
                            }


                            // Social security fund type uses the same unscoped Code lookup. Its
                            // mismatch rule is keyed by SocialSecurityFundTypeID.
                            if (!BaseUtil.HasValidValue(eModel.EmployeeRule.SocialSecurityFundTypeID) && !string.IsNullOrEmpty(eModel.EmployeeRule.SocialSecurityFundTypeCode))
                            {
                                eModel.EmployeeRule.SocialSecurityFundTypeID = ResolveCachableIDfromCode(result, "SocialSecurityFundTypeList", "SocialSecurityFundTypeID", "Code", eModel.EmployeeRule.SocialSecurityFundTypeCode, RuleSeverity.Error, false);
                            }
                            else
                            {
                                if (BaseUtil.HasValidValue(eModel.EmployeeRule.SocialSecurityFundTypeID) && !string.IsNullOrEmpty(eModel.EmployeeRule.SocialSecurityFundTypeCode))
                                {
                                    int SocialSecurityFundTypeID = ResolveCachableIDfromCode(result, "SocialSecurityFundTypeList", "SocialSecurityFundTypeID", "Code", eModel.EmployeeRule.SocialSecurityFundTypeCode, RuleSeverity.Error, false);
                                    if (SocialSecurityFundTypeID > 0 &&
                                        eModel.EmployeeRule.SocialSecurityFundTypeID != SocialSecurityFundTypeID) AddBusinessRuleToResult(result, "SocialSecurityFundTypeID", "Social Security Fund Type ID", RuleSeverity.Error, "Invalid Social Security Fund Type");
                                    else if (SocialSecurityFundTypeID > 0) eModel.EmployeeRule.SocialSecurityFundTypeID = SocialSecurityFundTypeID;
                                }
                            }

                            #endregion
                        }



                        // The company is resolved through GetCompanyIdFromCode, which keeps its
                        // rules in a local result, so an unknown company code adds nothing to
                        // result here. In the fill branch CompanyID then becomes null. In the
                        // compare branch a null makes CompanyID > 0 false, so neither the rule nor
                        // the assignment runs.
                        if (!BaseUtil.HasValidValue(eModel.Employee.CompanyID) && !string.IsNullOrEmpty(eModel.Employee.CompanyCode))
                        {
                            eModel.Employee.CompanyID = GetCompanyIdFromCode(eModel.Employee.CompanyCode);
                        }
                        else
                        {
                            if (BaseUtil.HasValidValue(eModel.Employee.CompanyID) && !string.IsNullOrEmpty(eModel.Employee.CompanyCode))
                            {
                                int? CompanyID = GetCompanyIdFromCode(eModel.Employee.CompanyCode);
                                // Example: CompanyID 2 with CompanyCode resolving to 5 adds
                                // Invalid Company ID and keeps 2. An unknown code gives null and
                                // leaves 2 with no rule.
                                if ((CompanyID > 0) && (eModel.Employee.CompanyID != CompanyID)) AddBusinessRuleToResult(result, "CompanyID", "Company ID", RuleSeverity.Error, "Invalid Company ID");
                                else if (CompanyID > 0) eModel.Employee.CompanyID = CompanyID;
                            }
                        }


                        // Tax branch, UIF status, job title, job grade, termination reason and
                        // nature of contract take their code column from the CodeProperty of the
                        // matching VIP.Base.BaseBO.Employee type. None of them passes a company
                        // scope.
                        if (!BaseUtil.HasValidValue(eModel.Employee.TaxBranchID) && !string.IsNullOrEmpty(eModel.Employee.TaxBranchCode))
                        {
                            eModel.Employee.TaxBranchID = ResolveCachableIDfromCode(result, "TaxBranchList", "TaxBranchID", VIP.Base.BaseBO.Employee.TaxBranch.CodeProperty.Name, eModel.Employee.TaxBranchCode, RuleSeverity.Error, false);
                        }
                        else
                        {
                            if (BaseUtil.HasValidValue(eModel.Employee.TaxBranchID) && !string.IsNullOrEmpty(eModel.Employee.TaxBranchCode))
                            {
                                int TaxBranchID = ResolveCachableIDfromCode(result, "TaxBranchList", "TaxBranchID", VIP.Base.BaseBO.Employee.TaxBranch.CodeProperty.Name, eModel.Employee.TaxBranchCode, RuleSeverity.Error, false);
                                if (TaxBranchID > 0 && eModel.Employee.TaxBranchID != TaxBranchID) AddBusinessRuleToResult(result, "TaxBranchID", "Tax Branch ID", RuleSeverity.Error, "Invalid Tax Branch ID");
                                else if (TaxBranchID > 0) eModel.Employee.TaxBranchID = TaxBranchID;
                            }
                        }


                        // UIF status is resolved without reference to TaxBranchID or any other
                        // field, so the steps in this group can be reordered without changing
                        // results.
                        if (!BaseUtil.HasValidValue(eModel.Employee.UIFStatusID) && !string.IsNullOrEmpty(eModel.Employee.UIFStatusCode))
                        {
                            eModel.Employee.UIFStatusID = ResolveCachableIDfromCode(result, "UIFStatusList", "UIFStatusID", VIP.Base.BaseBO.Employee.UIFStatus.CodeProperty.Name, eModel.Employee.UIFStatusCode, RuleSeverity.Error, false);
                        }
                        else
                        {
                            if (BaseUtil.HasValidValue(eModel.Employee.UIFStatusID) && !string.IsNullOrEmpty(eModel.Employee.UIFStatusCode))
                            {
                                int UIFStatusID = ResolveCachableIDfromCode(result, "UIFStatusList", "UIFStatusID", VIP.Base.BaseBO.Employee.UIFStatus.CodeProperty.Name, eModel.Employee.UIFStatusCode, RuleSeverity.Error, false);
                                if (UIFStatusID > 0 && eModel.Employee.UIFStatusID != UIFStatusID) AddBusinessRuleToResult(result, "UIFStatusID", "UIF Status ID", RuleSeverity.Error, "Invalid UIF Status ID");
                                else if (UIFStatusID > 0) eModel.Employee.UIFStatusID = UIFStatusID;
                            }
                        }


                        // Job title type follows the same fill-or-check logic against
                        // JobTitleTypeList.
                        if (!BaseUtil.HasValidValue(eModel.Employee.JobTitleTypeID) && !string.IsNullOrEmpty(eModel.Employee.JobTitleTypeCode))
                        {
                            eModel.Employee.JobTitleTypeID = ResolveCachableIDfromCode(result, "JobTitleTypeList", "JobTitleTypeID", VIP.Base.BaseBO.Employee.JobTitleType.CodeProperty.Name, eModel.Employee.JobTitleTypeCode, RuleSeverity.Error, false);
                        }
                        else
                        {
                            if (BaseUtil.HasValidValue(eModel.Employee.JobTitleTypeID) && !string.IsNullOrEmpty(eModel.Employee.JobTitleTypeCode))
                            {
                                int JobTitleTypeID = ResolveCachableIDfromCode(result, "JobTitleTypeList", "JobTitleTypeID", VIP.Base.BaseBO.Employee.JobTitleType.CodeProperty.Name, eModel.Employee.JobTitleTypeCode, RuleSeverity.Error, false);
                                if (JobTitleTypeID > 0 && eModel.Employee.JobTitleTypeID != JobTitleTypeID) AddBusinessRuleToResult(result, "JobTitleTypeID", "Job Title Type ID", RuleSeverity.Error, "Invalid Job Title Type ID");
                                else if (JobTitleTypeID > 0) eModel.Employee.JobTitleTypeID = JobTitleTypeID;
                            }
                        }


                        // Job grade is not tied to the job title resolved above. Each code is
                        // checked only against its own list.
                        if (!BaseUtil.HasValidValue(eModel.Employee.JobGradeID) && !string.IsNullOrEmpty(eModel.Employee.JobGradeCode))
                        {
                            eModel.Employee.JobGradeID = ResolveCachableIDfromCode(result, "JobGradeList", "JobGradeID", VIP.Base.BaseBO.Employee.JobGrade.CodeProperty.Name, eModel.Employee.JobGradeCode, RuleSeverity.Error, false);
                        }
                        else
                        {
                            if (BaseUtil.HasValidValue(eModel.Employee.JobGradeID) && !string.IsNullOrEmpty(eModel.Employee.JobGradeCode))
                            {
                                int JobGradeID = ResolveCachableIDfromCode(result, "JobGradeList", "JobGradeID", VIP.Base.BaseBO.Employee.JobGrade.CodeProperty.Name, eModel.Employee.JobGradeCode, RuleSeverity.Error, false);
                                if (JobGradeID > 0 && eModel.Employee.JobGradeID != JobGradeID) AddBusinessRuleToResult(result, "JobGradeID", "Job Grade ID", RuleSeverity.Error, "Invalid Job Grade ID");
                                else if (JobGradeID > 0) eModel.Employee.JobGradeID = JobGradeID;
                            }
                        }


                        // Termination reason is resolved whenever a code is sent, whether the call
                        // is a create or an update.
                        if (!BaseUtil.HasValidValue(eModel.Employee.TerminationReasonID) && !string.IsNullOrEmpty(eModel.Employee.TerminationReasonCode))
                        {
                            eModel.Employee.TerminationReasonID = ResolveCachableIDfromCode(result, "TerminationReasonList", "TerminationReasonID", VIP.Base.BaseBO.Employee.TerminationReason.CodeProperty.Name, eModel.Employee.TerminationReasonCode, RuleSeverity.Error, false);
                        }
                        else
                        {
                            if (BaseUtil.HasValidValue(eModel.Employee.TerminationReasonID) && !string.IsNullOrEmpty(eModel.Employee.TerminationReasonCode))
                            {
                                int TerminationReasonID = ResolveCachableIDfromCode(result, "TerminationReasonList", "TerminationReasonID", VIP.Base.BaseBO.Employee.TerminationReason.CodeProperty.Name, eModel.Employee.TerminationReasonCode, RuleSeverity.Error, false);
                                if (TerminationReasonID > 0 && eModel.Employee.TerminationReasonID != TerminationReasonID) AddBusinessRuleToResult(result, "TerminationReasonID", "Termination Reason ID", RuleSeverity.Error, "Invalid Termination Reason ID");
                                else if (TerminationReasonID > 0) eModel.Employee.TerminationReasonID = TerminationReasonID;
                            }
                        }


                        // Nature of contract is the last plain employee field before the optional
                        // child objects.
                        if (!BaseUtil.HasValidValue(eModel.Employee.NatureOfContractID) && !string.IsNullOrEmpty(eModel.Employee.NatureOfContractCode))
                        {
                            eModel.Employee.NatureOfContractID = ResolveCachableIDfromCode(result, "NatureOfContractList", "NatureOfContractID", VIP.Base.BaseBO.Employee.NatureOfContract.CodeProperty.Name, eModel.Employee.NatureOfContractCode, RuleSeverity.Error, false);
                        }
                        else
                        {
                            if (BaseUtil.HasValidValue(eModel.Employee.NatureOfContractID) && !string.IsNullOrEmpty(eModel.Employee.NatureOfContractCode))
                            {
                                int NatureOfContractID = ResolveCachableIDfromCode(result, "NatureOfContractList", "NatureOfContractID", VIP.Base.BaseBO.Employee.NatureOfContract.CodeProperty.Name, eModel.Employee.NatureOfContractCode, RuleSeverity.Error, false);
                                if (NatureOfContractID > 0 && eModel.Employee.NatureOfContractID != NatureOfContractID) AddBusinessRuleToResult(result, "NatureOfContractID", "Nature Of Contract ID", RuleSeverity.Error, "Invalid Nature Of Contract ID");
                                else if (NatureOfContractID > 0) eModel.Employee.NatureOfContractID = NatureOfContractID;
                            }
                        }




                        // Tax status is handled only when EmployeeTax is present. A null
                        // EmployeeTax skips it without any rule.
                        if (eModel.EmployeeTax != null)
                        {
                            if (!BaseUtil.HasValidValue(eModel.EmployeeTax.TaxStatusID) && !string.IsNullOrEmpty(eModel.EmployeeTax.TaxStatusCode))
                            {
                                eModel.EmployeeTax.TaxStatusID = ResolveCachableIDfromCode(result, "TaxStatusList", "TaxStatusID", VIP.Base.BaseBO.Employee.TaxStatus.CodeProperty.Name, eModel.EmployeeTax.TaxStatusCode, RuleSeverity.Error, false);
                            }
                            else
                            {
                                if (BaseUtil.HasValidValue(eModel.EmployeeTax.TaxStatusID) && !string.IsNullOrEmpty(eModel.EmployeeTax.TaxStatusCode))
                                {
                                    int TaxStatusID = ResolveCachableIDfromCode(result, "TaxStatusList", "TaxStatusID", VIP.Base.BaseBO.Employee.TaxStatus.CodeProperty.Name, eModel.EmployeeTax.TaxStatusCode, RuleSeverity.Error, false);
                                    if (TaxStatusID > 0 && eModel.EmployeeTax.TaxStatusID != TaxStatusID) AddBusinessRuleToResult(result, "TaxStatusID", "Tax Status ID", RuleSeverity.Error, "Invalid Tax Status ID");
                                    else if (TaxStatusID > 0) eModel.EmployeeTax.TaxStatusID = TaxStatusID;
                                }
                            }
                        }


                        // The leave policy is looked up through the CodeProperty of
                        // VIP.Base.BaseBO.Leave.LeavePolicy, with no company scope, and only when
                        // EmployeeLeavePolicy is present.
                        if (eModel.EmployeeLeavePolicy != null)
                        {
                            if (!BaseUtil.HasValidValue(eModel.EmployeeLeavePolicy.LeavePolicyID) && !string.IsNullOrEmpty(eModel.EmployeeLeavePolicy.LeavePolicyCode))
                            {
                                eModel.EmployeeLeavePolicy.LeavePolicyID = ResolveCachableIDfromCode(result, "LeavePolicyList", "LeavePolicyID", VIP.Base.BaseBO.Leave.LeavePolicy.CodeProperty.Name, eModel.EmployeeLeavePolicy.LeavePolicyCode, RuleSeverity.Error, false);
                            }
                            else
                            {
                                if (BaseUtil.HasValidValue(eModel.EmployeeLeavePolicy.LeavePolicyID) && !string.IsNullOrEmpty(eModel.EmployeeLeavePolicy.LeavePolicyCode))
                                {
                                    int LeavePolicyID = ResolveCachableIDfromCode(result, "LeavePolicyList", "LeavePolicyID", VIP.Base.BaseBO.Leave.LeavePolicy.CodeProperty.Name, eModel.EmployeeLeavePolicy.LeavePolicyCode, RuleSeverity.Error, false);
                                    if (LeavePolicyID > 0 && eModel.EmployeeLeavePolicy.LeavePolicyID != LeavePolicyID) AddBusinessRuleToResult(result, "LeavePolicyID", "Leave Policy ID", RuleSeverity.Error, "Invalid Leave Policy ID");
                                    else if (LeavePolicyID > 0) eModel.EmployeeLeavePolicy.LeavePolicyID = LeavePolicyID;
                                }
                            }
                        }


                        if (eModel.PayslipDef != null)
                        {

                            #region PayslipDefModel

                            // Payment run definitions are scoped by Employee.CompanyID. By this
                            // point that has been filled from CompanyCode when the caller sent
                            // only the code, so these lookups rely on running after the company
                            // block above.
                            if (!BaseUtil.HasValidValue(eModel.PayslipDef.PaymentRunDefID) && !string.IsNullOrEmpty(eModel.PayslipDef.PaymentRunDefCode))
                            {
                                eModel.PayslipDef.PaymentRunDefID = ResolveCachableIDfromCode(result, "PaymentRunDefList", "PaymentRunDefID", VIP.Base.BaseBO.Payroll.PaymentRunDef.CodeProperty.Name, eModel.PayslipDef.PaymentRunDefCode, RuleSeverity.Error, false, eModel.Employee.CompanyID);
                            }
                            else
                            {
                                if (BaseUtil.HasValidValue(eModel.PayslipDef.PaymentRunDefID) && !string.IsNullOrEmpty(eModel.PayslipDef.PaymentRunDefCode))
                                {
                                    int PaymentRunDefID = ResolveCachableIDfromCode(result, "PaymentRunDefList", "PaymentRunDefID", VIP.Base.BaseBO.Payroll.PaymentRunDef.CodeProperty.Name, eModel.PayslipDef.PaymentRunDefCode, RuleSeverity.Error, false, eModel.Employee.CompanyID);
                                    if (PaymentRunDefID > 0 && eModel.PayslipDef.PaymentRunDefID != PaymentRunDefID) AddBusinessRuleToResult(result, "PaymentRunDefID", "Payment Run Def ID", RuleSeverity.Error, "Invalid Payment Run Def ID");
                                    else if (PaymentRunDefID > 0) eModel.PayslipDef.PaymentRunDefID = PaymentRunDefID;
                                }
                            }


                            if (!BaseUtil.HasValidValue(eModel.PayslipDef.RemunerationEarnDefID) && !string.IsNullOrEmpty(eModel.PayslipDef.RemunerationEarnDefCode))
                            {
                                // The earning definition for RemunerationEarnDefID is looked up in
                                // EarningDefList, with the ID column EarningDefID and the code
                                // column DefCode rather than Code, and is scoped by the same
                                // company.
                                eModel.PayslipDef.RemunerationEarnDefID = ResolveCachableIDfromCode(result, "EarningDefList", "EarningDefID", "DefCode", eModel.PayslipDef.RemunerationEarnDefCode, RuleSeverity.Error, false, eModel.Employee.CompanyID);
                            }
                            else
                            {
                                if (BaseUtil.HasValidValue(eModel.PayslipDef.RemunerationEarnDefID) && !string.IsNullOrEmpty(eModel.PayslipDef.RemunerationEarnDefCode))
                                {
                                    int RemunerationEarnDefID = ResolveCachableIDfromCode(result, "EarningDefList", "EarningDefID", "DefCode", eModel.PayslipDef.RemunerationEarnDefCode, RuleSeverity.Error, false, eModel.Employee.CompanyID);
                                    // A mismatch is keyed by RemunerationEarnDefID, the model's
                                    // field name, not by the list's EarningDefID column name.
                                    if (RemunerationEarnDefID > 0 && eModel.PayslipDef.RemunerationEarnDefID != RemunerationEarnDefID) AddBusinessRuleToResult(result, "RemunerationEarnDefID", "Remuneration Earn Def ID", RuleSeverity.Error, "Invalid Remuneration Earn Def ID");
                                    else if (RemunerationEarnDefID > 0) eModel.PayslipDef.RemunerationEarnDefID = RemunerationEarnDefID;
                                }
                            }

                            #endregion
                        }


                        if (eModel.EmployeeIndonesiaReportFieldsModel != null)
                        {

                            #region EmployeeIndonesiaReportFieldsModel

                            // Health facility and employment status for the Indonesia report
                            // fields are looked up by a literal Code column with no scope, and
                            // only when that child model is present.
                            if (!BaseUtil.HasValidValue(eModel.EmployeeIndonesiaReportFieldsModel.HealthFacilityID) && !string.IsNullOrEmpty(eModel.EmployeeIndonesiaReportFieldsModel.HealthFacilityCode))
                            {
                                eModel.EmployeeIndonesiaReportFieldsModel.HealthFacilityID = ResolveCachableIDfromCode(result, "HealthFacilityList", "HealthFacilityID", "Code", eModel.EmployeeIndonesiaReportFieldsModel.HealthFacilityCode, RuleSeverity.Error, false);
                            }
                            else
                            {
                                if (BaseUtil.HasValidValue(eModel.EmployeeIndonesiaReportFieldsModel.HealthFacilityID) && !string.IsNullOrEmpty(eModel.EmployeeIndonesiaReportFieldsModel.HealthFacilityCode))
                                {
                                    int HealthFacilityID = ResolveCachableIDfromCode(result, "HealthFacilityList", "HealthFacilityID", "Code", eModel.EmployeeIndonesiaReportFieldsModel.HealthFacilityCode, RuleSeverity.Error, false);
                                    if (HealthFacilityID > 0 && eModel.EmployeeIndonesiaReportFieldsModel.HealthFacilityID != HealthFacilityID) AddBusinessRuleToResult(result, "HealthFacilityID", "Health Facility ID", RuleSeverity.Error, "Invalid Health Facility ID");
                                    else if (HealthFacilityID > 0) eModel.EmployeeIndonesiaReportFieldsModel.HealthFacilityID = HealthFacilityID;
                                }
                            }


                            // Employment status is resolved separately from the Employee fields,
                            // so it is not checked against NatureOfContractID or
                            // TerminationReasonID.
                            if (!BaseUtil.HasValidValue(eModel.EmployeeIndonesiaReportFieldsModel.EmploymentStatusID) && !string.IsNullOrEmpty(eModel.EmployeeIndonesiaReportFieldsModel.EmploymentStatusCode))
                            {
                                eModel.EmployeeIndonesiaReportFieldsModel.EmploymentStatusID = ResolveCachableIDfromCode(result, "EmploymentStatusList", "EmploymentStatusID", "Code", eModel.EmployeeIndonesiaReportFieldsModel.EmploymentStatusCode, RuleSeverity.Error, false);
                            }
                            else
                            {
                                if (BaseUtil.HasValidValue(eModel.EmployeeIndonesiaReportFieldsModel.EmploymentStatusID) && !string.IsNullOrEmpty(eModel.EmployeeIndonesiaReportFieldsModel.EmploymentStatusCode))
                                {
                                    int EmploymentStatusID = ResolveCachableIDfromCode(result, "EmploymentStatusList", "EmploymentStatusID", "Code", eModel.EmployeeIndonesiaReportFieldsModel.EmploymentStatusCode, RuleSeverity.Error, false);
                                    if (EmploymentStatusID > 0 && eModel.EmployeeIndonesiaReportFieldsModel.EmploymentStatusID != EmploymentStatusID) AddBusinessRuleToResult(result, "EmploymentStatusID", "Employment Status ID", RuleSeverity.Error, "Invalid Employment Status ID");
                                    else if (EmploymentStatusID > 0) eModel.EmployeeIndonesiaReportFieldsModel.EmploymentStatusID = EmploymentStatusID;
                                }
                            }
                            #endregion
                        }

                        if(eModel.EmployeeFWL != null)
                        {
                            #region EmployeeFWLModel

                            // The FWL policy is resolved only when EmployeeFWL is present, by a
                            // literal Code column with no company scope.
                            if (!BaseUtil.HasValidValue(eModel.EmployeeFWL.FWLPolicyID) && !string.IsNullOrEmpty(eModel.EmployeeFWL.FWLPolicyCode))
                            {
                                eModel.EmployeeFWL.FWLPolicyID = ResolveCachableIDfromCode(result, "FWLPolicyList", "FWLPolicyID", "Code", eModel.EmployeeFWL.FWLPolicyCode, RuleSeverity.Error, false);
                            }
                            else
                            {
                                if (BaseUtil.HasValidValue(eModel.EmployeeFWL.FWLPolicyID) && !string.IsNullOrEmpty(eModel.EmployeeFWL.FWLPolicyCode))
                                {
                                    int FWLPolicyID = ResolveCachableIDfromCode(result, "FWLPolicyList", "FWLPolicyID", "Code", eModel.EmployeeFWL.FWLPolicyCode, RuleSeverity.Error, false);
                                    if (FWLPolicyID > 0 && eModel.EmployeeFWL.FWLPolicyID != FWLPolicyID) AddBusinessRuleToResult(result, "FWLPolicyID", "FWL Policy ID", RuleSeverity.Error, "Invalid FWL Policy ID");
                                    else if (FWLPolicyID > 0) eModel.EmployeeFWL.FWLPolicyID = FWLPolicyID;
                                }
                            }
                            #endregion
                        }


                    }

                }

                #endregion

                #region AddressModel
                // The address, contact, bank, licence and hierarchy sections each work on their
                // own model type and share only result. None of them reads take-on data or
                // isUpdate.
                if (eAddModel != null)
                {



                    // District is resolved by code with no country scope, so CountryCode below
                    // plays no part in which DistrictID is chosen.
                    if (!BaseUtil.HasValidValue(eAddModel.DistrictID) && !string.IsNullOrEmpty(eAddModel.DistrictCode))
                    {
                        eAddModel.DistrictID = ResolveCachableIDfromCode(result, "DistrictList", "DistrictID", "Code", eAddModel.DistrictCode, RuleSeverity.Error, false);
                    }
                    else
                    {
                        if (BaseUtil.HasValidValue(eAddModel.DistrictID) && !string.IsNullOrEmpty(eAddModel.DistrictCode))
                        {
                            int DistrictID = ResolveCachableIDfromCode(result, "DistrictList", "DistrictID", "Code", eAddModel.DistrictCode, RuleSeverity.Error, false);
                            if (DistrictID > 0 && eAddModel.DistrictID != DistrictID) AddBusinessRuleToResult(result, "DistrictID", "District ID", RuleSeverity.Error, "Invalid District ID");
                            else if (DistrictID > 0) eAddModel.DistrictID = DistrictID;
                        }
                    }


                    // Address service type follows the same fill-or-check rule against
                    // AddressServiceTypeList.
                    if (!BaseUtil.HasValidValue(eAddModel.AddressServiceTypeID) && !string.IsNullOrEmpty(eAddModel.AddressServiceTypeCode))
                    {
                        eAddModel.AddressServiceTypeID = ResolveCachableIDfromCode(result, "AddressServiceTypeList", "AddressServiceTypeID", "Code", eAddModel.AddressServiceTypeCode, RuleSeverity.Error, false);
                    }
                    else
                    {
                        if (BaseUtil.HasValidValue(eAddModel.AddressServiceTypeID) && !string.IsNullOrEmpty(eAddModel.AddressServiceTypeCode))
                        {
                            int AddressServiceTypeID = ResolveCachableIDfromCode(result, "AddressServiceTypeList", "AddressServiceTypeID", "Code", eAddModel.AddressServiceTypeCode, RuleSeverity.Error, false);
                            if (AddressServiceTypeID > 0 && eAddModel.AddressServiceTypeID != AddressServiceTypeID) AddBusinessRuleToResult(result, "AddressServiceTypeID", "Address Service Type ID", RuleSeverity.Error, "Invalid Address Service Type ID");
                            else if (AddressServiceTypeID > 0) eAddModel.AddressServiceTypeID = AddressServiceTypeID;
                        }
                    }



                    // Country codes are not turned into IDs. The code is only looked up by key in
                    // CountryParameters, a miss adds Invalid Country Code, and the code is kept as
                    // sent either way.
                    if (!string.IsNullOrEmpty(eAddModel.CountryCode))
                    {
                        var existingCountryItems = VIP.Base.BaseBO.Entity.StaticCSLAObjects.CountryParameters.GetByKey(eAddModel.CountryCode);
                        if (existingCountryItems == null)
                        {
                            AddBusinessRuleToResult(result, "CountryCode", "Country Code", RuleSeverity.Error, "Invalid Country Code");
                        }
                    }
                }
                #endregion


                #region ContactModel
                if (eCnModel != null)
                {
                    // Contact type is the only lookup on a contact. An ID sent with no code passes
                    // through unchecked.
                    if (!BaseUtil.HasValidValue(eCnModel.ContactTypeID) && !string.IsNullOrEmpty(eCnModel.ContactTypeCode))
                    {
                        eCnModel.ContactTypeID = ResolveCachableIDfromCode(result, "ContactTypeList", "ContactTypeID", "Code", eCnModel.ContactTypeCode, RuleSeverity.Error, false);
                    }
                    else
                    {
                        if (BaseUtil.HasValidValue(eCnModel.ContactTypeID) && !string.IsNullOrEmpty(eCnModel.ContactTypeCode))
                        {
                            int ContactTypeID = ResolveCachableIDfromCode(result, "ContactTypeList", "ContactTypeID", "Code", eCnModel.ContactTypeCode, RuleSeverity.Error, false);
                            if (ContactTypeID > 0 && eCnModel.ContactTypeID != ContactTypeID) AddBusinessRuleToResult(result, "ContactTypeID", "Contact Type ID", RuleSeverity.Error, "Invalid Contact Type ID");
                            else if (ContactTypeID > 0) eCnModel.ContactTypeID = ContactTypeID;
                        }
                    }
                }
                #endregion


                #region BankDetailModel
                if (eBankDeModel != null)
                {



                    // The bank is matched on the name of Bank.CodeProperty. The resolved BankID is
                    // not passed to the branch lookup below.
                    if (!BaseUtil.HasValidValue(eBankDeModel.BankID) && !string.IsNullOrEmpty(eBankDeModel.BankCode))
                    {
                        eBankDeModel.BankID = ResolveCachableIDfromCode(result, "BankList", "BankID", Bank.CodeProperty.Name, eBankDeModel.BankCode, RuleSeverity.Error, false);
                    }
                    else
                    {
                        if (BaseUtil.HasValidValue(eBankDeModel.BankID) && !string.IsNullOrEmpty(eBankDeModel.BankCode))
                        {
                            int BankID = ResolveCachableIDfromCode(result, "BankList", "BankID", Bank.CodeProperty.Name, eBankDeModel.BankCode, RuleSeverity.Error, false);
                            if (BankID > 0 && eBankDeModel.BankID != BankID) AddBusinessRuleToResult(result, "BankID", "Bank ID", RuleSeverity.Error, "Bank ID");
                            else if (BankID > 0) eBankDeModel.BankID = BankID;
                        }
                    }


                    // Account type is resolved independently of bank and branch.
                    if (!BaseUtil.HasValidValue(eBankDeModel.AccountTypeID) && !string.IsNullOrEmpty(eBankDeModel.AccountTypeCode))
                    {
                        eBankDeModel.AccountTypeID = ResolveCachableIDfromCode(result, "AccountTypeList", "AccountTypeID", AccountType.CodeProperty.Name, eBankDeModel.AccountTypeCode, RuleSeverity.Error, false);
                    }
                    else
                    {
                        if (BaseUtil.HasValidValue(eBankDeModel.AccountTypeID) && !string.IsNullOrEmpty(eBankDeModel.AccountTypeCode))
                        {
                            int AccountTypeID = ResolveCachableIDfromCode(result, "AccountTypeList", "AccountTypeID", AccountType.CodeProperty.Name, eBankDeModel.AccountTypeCode, RuleSeverity.Error, false);
                            if (AccountTypeID > 0 && eBankDeModel.AccountTypeID != AccountTypeID) AddBusinessRuleToResult(result, "AccountTypeID", "Account Type ID", RuleSeverity.Error, "Invalid Account Type ID");
                            else if (AccountTypeID > 0) eBankDeModel.AccountTypeID = AccountTypeID;
                        }
                    }


                    // Branches are matched on the BranchCode property and no BankID is passed as
                    // scope, so the branch is found by its code alone.
                    if (!BaseUtil.HasValidValue(eBankDeModel.BankBranchID) && !string.IsNullOrEmpty(eBankDeModel.BankBranchCode))
                    {
                        eBankDeModel.BankBranchID = ResolveCachableIDfromCode(result, "BankBranchList", "BankBranchID", BankBranch.BranchCodeProperty.Name, eBankDeModel.BankBranchCode, RuleSeverity.Error, false);
                    }
                    else
                    {
                        if (BaseUtil.HasValidValue(eBankDeModel.BankBranchID) && !string.IsNullOrEmpty(eBankDeModel.BankBranchCode))
                        {
                            int BankBranchID = ResolveCachableIDfromCode(result, "BankBranchList", "BankBranchID", BankBranch.BranchCodeProperty.Name, eBankDeModel.BankBranchCode, RuleSeverity.Error, false);
                            if (BankBranchID > 0 && eBankDeModel.BankBranchID != BankBranchID) AddBusinessRuleToResult(result, "BankBranchID", "Bank Branch ID", RuleSeverity.Error, "Invalid Bank Branch ID");
                            else if (BankBranchID > 0) eBankDeModel.BankBranchID = BankBranchID;
                        }
                    }


                    // Currency is checked by key in the Common CurrencyParameters list. Like
                    // country, it is only checked, never converted, and an unknown Ccy adds
                    // Invalid Currency Code.
                    if (!string.IsNullOrEmpty(eBankDeModel.Ccy))
                    {
                        var existingCurrencyItems = VIP.Base.BaseBO.Common.StaticCSLAObjects.CurrencyParameters.GetByKey(eBankDeModel.Ccy);
                        if (existingCurrencyItems == null)
                        {
                            AddBusinessRuleToResult(result, "Currency", "Currency(Ccy)", RuleSeverity.Error, "Invalid Currency Code");
                        }
                    }
                }
                #endregion



                #region DriversLicenseModel

                if (eDrivLicModel != null)
                {

                    // Licence category and restriction types use a literal Code column and are
                    // resolved independently of each other.
                    if (!BaseUtil.HasValidValue(eDrivLicModel.LicenseCategoriesTypeID) && !string.IsNullOrEmpty(eDrivLicModel.LicenseCategoriesTypeCode))
                    {
                        eDrivLicModel.LicenseCategoriesTypeID = ResolveCachableIDfromCode(result, "LicenseCategoriesTypeList", "LicenseCategoriesTypeID", "Code", eDrivLicModel.LicenseCategoriesTypeCode, RuleSeverity.Error, false);
                    }
                    else
                    {
                        if (BaseUtil.HasValidValue(eDrivLicModel.LicenseCategoriesTypeID) && !string.IsNullOrEmpty(eDrivLicModel.LicenseCategoriesTypeCode))
                        {
                            int LicenseCategoriesTypeID = ResolveCachableIDfromCode(result, "LicenseCategoriesTypeList", "LicenseCategoriesTypeID", "Code", eDrivLicModel.LicenseCategoriesTypeCode, RuleSeverity.Error, false);
                            if (LicenseCategoriesTypeID > 0 && eDrivLicModel.LicenseCategoriesTypeID != LicenseCategoriesTypeID) AddBusinessRuleToResult(result, "LicenseCategoriesTypeID", "License Categories Type ID", RuleSeverity.Error, "Invalid License Categories Type ID");
                            else if (LicenseCategoriesTypeID > 0) eDrivLicModel.LicenseCategoriesTypeID = LicenseCategoriesTypeID;
                        }
                    }


                    if (!BaseUtil.HasValidValue(eDrivLicModel.LicenseRestrictionsTypeID) && !string.IsNullOrEmpty(eDrivLicModel.LicenseRestrictionsTypeCode))
                    {
                        eDrivLicModel.LicenseRestrictionsTypeID = ResolveCachableIDfromCode(result, "LicenseRestrictionsTypeList", "LicenseRestrictionsTypeID", "Code", eDrivLicModel.LicenseRestrictionsTypeCode, RuleSeverity.Error, false);
                    }
                    else
                    {
                        if (BaseUtil.HasValidValue(eDrivLicModel.LicenseRestrictionsTypeID) && !string.IsNullOrEmpty(eDrivLicModel.LicenseRestrictionsTypeCode))
                        {
                            int LicenseRestrictionsTypeID = ResolveCachableIDfromCode(result, "LicenseRestrictionsTypeList", "LicenseRestrictionsTypeID", "Code", eDrivLicModel.LicenseRestrictionsTypeCode, RuleSeverity.Error, false);
                            if (LicenseRestrictionsTypeID > 0 && eDrivLicModel.LicenseRestrictionsTypeID != LicenseRestrictionsTypeID) AddBusinessRuleToResult(result, "LicenseRestrictionsTypeID", "License Restrictions Type ID", RuleSeverity.Error, "Invalid License Restrictions Type ID");
                            else if (LicenseRestrictionsTypeID > 0) eDrivLicModel.LicenseRestrictionsTypeID = LicenseRestrictionsTypeID;
                        }
                    }



                    // This is the same key check against CountryParameters as the address country,
                    // with the rule also keyed by CountryCode.
                    if (!string.IsNullOrEmpty(eDrivLicModel.CountryCode))
                    {
                        var existingCountryItems = VIP.Base.BaseBO.Entity.StaticCSLAObjects.CountryParameters.GetByKey(eDrivLicModel.CountryCode);
                        if (existingCountryItems == null)
                        {
                            AddBusinessRuleToResult(result, "CountryCode", "Country Code", RuleSeverity.Error, "Invalid Country Code");
                        }
                    }
                }

                #endregion

                #region EmployeeHierarchyRelModel

                if (eHiRlModel != null)
                {
                    // The hierarchy header is resolved first because the company link check and
                    // the hierarchy lookup below both need a positive HierarchyHeaderID.
                    if (!BaseUtil.HasValidValue(eHiRlModel.HierarchyHeaderID) && !string.IsNullOrEmpty(eHiRlModel.HierarchyHeaderCode))
                    {
                        eHiRlModel.HierarchyHeaderID = ResolveCachableIDfromCode(result, "HierarchyHeaderList", "HierarchyHeaderID", "Code", eHiRlModel.HierarchyHeaderCode, RuleSeverity.Error, false);
                    }
                    else
                    {
                        if (BaseUtil.HasValidValue(eHiRlModel.HierarchyHeaderID) && !string.IsNullOrEmpty(eHiRlModel.HierarchyHeaderCode))
                        {
                            int HierarchyHeaderID = ResolveCachableIDfromCode(result, "HierarchyHeaderList", "HierarchyHeaderID", "Code", eHiRlModel.HierarchyHeaderCode, RuleSeverity.Error, false);
                            if (HierarchyHeaderID > 0 && eHiRlModel.HierarchyHeaderID != HierarchyHeaderID) AddBusinessRuleToResult(result, "HierarchyHeaderID", "Hierarchy Header ID", RuleSeverity.Error, "Invalid Hierarchy Header ID");
                            else if (HierarchyHeaderID > 0) eHiRlModel.HierarchyHeaderID = HierarchyHeaderID;
                        }

                    }

                    // The header-to-company link is checked only when result has no error rule yet
                    // and a positive header ID is known. A bad header code, or any earlier error
                    // in result, skips the check.
                    if (!result.ContainsErrorRules() && eHiRlModel.HierarchyHeaderID > 0)
                    {
                        var company = VIP.Base.BaseBO.Company.StaticCSLAObjects.CompanyParameters.GetByCode(eHiRlModel.CompanyCode);
                        if (company == null && !string.IsNullOrEmpty(eHiRlModel.CompanyRuleCode))
                        {
                            var companyRules = (VIP.Base.BaseBO.Company.StaticCSLAObjects.CompanyRuleParametersNOSECURITY).FilterCond(VIP.Base.BaseBO.Company.CompanyRule.CompanyRuleCodeProperty.Name, eHiRlModel.CompanyRuleCode, false);
                            if (companyRules != null && companyRules.Count > 0)
                            {
                                // Only the first matching rule counts. Its CompanyID comes from
                                // the read-only CompanyRule item, and a non-positive ID leaves
                                // company null.
                                int ruleCompanyID = ((VIP.Base.BaseBO.Company.ReadOnly.CompanyRule)companyRules[0]).CompanyID;
                                if (ruleCompanyID > 0) company = VIP.Base.BaseBO.Company.StaticCSLAObjects.CompanyParameters.GetByKey(ruleCompanyID);
                            }
                        }

                        // When neither code leads to a company, the link check is skipped and no
                        // rule is added, so the header is accepted without a company check.
                        if (company != null)
                        {
                            bool found = false;
                            // This is a linear scan of the company's header relations. Example:
                            // relations to headers 3 and 8 with HierarchyHeaderID 8 set found to
                            // true on the second item and stop the loop.
                            foreach (var headerCompanyRel in company.GetHierarchyHeaderCompanyRelItems())
                            {
                                if ((headerCompanyRel as VIP.Base.BaseBO.Company.IHierarchyHeaderCompanyRel).HierarchyHeaderID == eHiRlModel.HierarchyHeaderID)
                                {
                                    found = true;
                                    break;
                                }
                            }

                            if (!found) AddBusinessRuleToResult(result, "HierarchyHeaderID", "Hierarchy Header ID", RuleSeverity.Error, "Hierarchy Header not linked to Company");
                        }

                    }


                    // The guard is checked again because the link check may have just added an
                    // error. A header not linked to the company therefore stops hierarchy
                    // resolution as well.
                    if (!result.ContainsErrorRules() && eHiRlModel.HierarchyHeaderID > 0)
                    {
                        // Hierarchies are looked up inside the header's own list, so a hierarchy
                        // code only matches entries under HierarchyHeaderID. A null or empty list
                        // leaves HierarchyID as sent.
                        VIP.Base.BaseBO.Entity.ReadOnly.HierarchyList hList = VIP.Base.BaseBO.Entity.StaticCSLAObjects.HierarchyParameters.GetByHierarchyHeaderID(eHiRlModel.HierarchyHeaderID);
                        // The list is cast to Collection of Hierarchy so that Count can be read
                        // from it.
                        if (hList != null && ((System.Collections.ObjectModel.Collection<VIP.Base.BaseBO.Entity.ReadOnly.Hierarchy>)hList).Count > 0)
                        {
                            if (!BaseUtil.HasValidValue(eHiRlModel.HierarchyID) && !string.IsNullOrEmpty(eHiRlModel.HierarchyCode))
                            {
                                // Unlike the cached lookups, an unknown hierarchy code adds no
                                // rule here. HierarchyID simply stays unset.
                                var hValue = hList.GetByCode(eHiRlModel.HierarchyCode);
                                if (hValue != null) eHiRlModel.HierarchyID = hValue.HierarchyID;
                            }
                            else
                            {
                                if (BaseUtil.HasValidValue(eHiRlModel.HierarchyID) && !string.IsNullOrEmpty(eHiRlModel.HierarchyCode))
                                {
                                    // The compare branch also skips silently when the code is not
                                    // in this header's list, so an ID with a stray code is kept
                                    // unchecked.
                                    var hValue = hList.GetByCode(eHiRlModel.HierarchyCode);
                                    if (hValue != null)
                                    {
                                        int HierarchyID = hValue.HierarchyID;
                                        // Example: HierarchyID 11 with a code that maps to 14
                                        // under this header adds an error rule on HierarchyID and
                                        // keeps 11.
                                        if (HierarchyID > 0 && eHiRlModel.HierarchyID != HierarchyID) AddBusinessRuleToResult(result, "HierarchyID", "Hierarchy ID", RuleSeverity.Error, "Hierarchy ID");
                                        else if (HierarchyID > 0) eHiRlModel.HierarchyID = HierarchyID;
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Resolves a company code to its CompanyID from the cached company list. It records no rule:
        /// a code that does not resolve gives null, so the caller keeps the CompanyID it had.
        /// </summary>
        private int? GetCompanyIdFromCode(string companyCode)
        {
            // Any rules the lookup raises go into this local ResultModel, which is dropped on
            // return, so they never reach the caller's result.
            IResultModel companyResult = new ResultModel();
            int companyID = ResolveCachableIDfromCode(companyResult, "CompanyList", "CompanyID", "CompanyCode", companyCode, RuleSeverity.Error, false);
            // A non-positive ID from the lookup becomes null, so callers can compare the result
            // with > 0 and a miss fails that test.
            if (companyID > 0) return companyID;
            return null;
        }
    }
}
