/*
 * Applies a JSON update to an existing position, stored as an HREntity business object, and
 * returns a ResultModel that carries either the saved position or the messages that stopped it.
 * The payload is read three ways: as a search model that locates the record, as a full
 * PositionMaintenanceModel that holds the values, and as a raw JToken tree whose keys show which
 * fields the caller actually sent. After the record is found and its status checked, each section
 * is resolved against lookup tables by ID or code and written into the entity or its child
 * relation lists. The same resolved IDs and codes are echoed into a separate response model.
 * Validation messages gather in one list handed to the result; some checks return at once, others
 * only add a message and let processing continue. The only Save call is at the end and runs only
 * for a valid, savable entity with no gathered error rules, so every early return skips it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZalsaZo.DalmeNia.Base.Factories;
using ZalsaZo.DalmeNia.Models;
using ZalsaZo.DalmeNia.Models.Custom;
using ZalsaZo.DalmeNia.Utils;
using VIP.Base.BaseBO.Common;
using VIP.Base.BaseBO.Company;
using VIP.Base.BaseBO.Employee;
using VIP.Base.BaseBO.Equity;
using VIP.Base.BaseBO.Entity;
using VIP.Base.BaseBO.Job;
using VIP.Base.BaseBO.Skills;
using VIP.Base.BaseBO.SkillsEquity;
using VIP.Base.BaseBO.EmployeeTransaction;
using VIP.Base.BaseBO.Payroll;
using VIP.Base.BaseBO.Performance;
using VIP.Base.BaseCsla;
using VIP.Base.Localizer;
using VIP.BaseInterfaces.WebAPI.Base;


namespace ZalsaZo.DalmeNia.Factories
{
    public partial class PositionMaintenanceFactory : APIFactoryBase
    {
        /// <summary>
        /// Takes the request body as an untyped object and turns it into JSON text before any
        /// parsing. The method is marked async but contains no await, so the task it returns is
        /// already complete when the call comes back. Success stays false on every path except the
        /// one that saves, and Data is set only on that path.
        /// </summary>
        public async Task<IResultModel> UpdatePositionMaintenance(object data)
        {
            var rules = new List<IPropertyRulesCollectionModel>();
            // rules is the list given to the result as BusinessRules, and every validation message
            // below is added to rules. Success starts false and is set to true in exactly one
            // place, after Save.
            var result = new ResultModel { Success = false, BusinessRules = rules };
            // Convert.ToString turns a null body into an empty string. In that case the
            // deserialization block is skipped, model keeps its empty default and
            // positionMaintenanceModels stays null.
            var jsonString = Convert.ToString(data);
            // A default instance, so the reads of HREntityID and PositionCode further down have an
            // object to work on even when no JSON text arrived.
            var model = new Models.Custom.PositionMaintenanceSearchModel();
            PositionMaintenanceModel positionMaintenanceModels = null;
            if (!string.IsNullOrEmpty(jsonString))
            {
                try
                {
                    // The same JSON text is read into two shapes. This search model supplies only
                    // the HREntityID and PositionCode used to find the record; the next call fills
                    // the full model, which carries every section of values to apply.
                    model = JsonConvert.DeserializeObject<Models.Custom.PositionMaintenanceSearchModel>(jsonString);
                    positionMaintenanceModels = JsonConvert.DeserializeObject<PositionMaintenanceModel>(jsonString);
                }
                catch (Exception e)
                {
                    // Malformed JSON or a type mismatch in either deserialization ends the call
                    // here. Only the exception message is returned, Success is still false and no
                    // business rules are added.
                    result.Message = e.Message;
                    return result;
                }
            }

            var searchConditionsMet = false;


            
            // Holds the SQL WHERE text that HREntityList.GetCustom uses to find the one position
            // being updated.
            var customQuery = new CustomQueryConditions();
            // Response model. Each section copies the entries it processed into this object, with
            // IDs and codes replaced by the resolved lookup values. The object becomes result.Data
            // only after a successful save.
            var position = new PositionMaintenanceModel();
            // The untyped parse keeps the original set of keys. Typed deserialization turns a
            // missing field into its default value, so many checks below ask this tree whether a
            // key such as points or essential was really sent before they overwrite a stored
            // value.
            dynamic request = JsonConvert.DeserializeObject(jsonString);

            // A present, non-null hrEntityID key means the record is located by ID. Only when the
            // key is missing or JSON null does the search fall back to the position code.
            JToken hrEntityIdToken = request.SelectToken("hrEntityID");


            // Example: an hrEntityID of 42 builds the clause HREntityID = 42. An hrEntityID of 0
            // takes the error branch even when a positionCode is also sent, because the presence
            // of the key alone selects this branch.
            if (hrEntityIdToken != null && hrEntityIdToken.Type != JTokenType.Null)
            {
                if (model.HREntityID != null && model.HREntityID > 0)
                {
                    // The column name comes from the registered property name rather than a
                    // literal. The value is the numeric ID, so it is written without quotes.
                    customQuery.SQLWhere = $"{HREntity.HREntityIDProperty.Name} = {model.HREntityID.Value}";

                }
                else
                {
                    // An ID key that is present but null, zero or negative in the model ends the
                    // call with a single "not found" rule on the HREntityID property.
                    var property = HREntity.HREntityIDProperty;

                    rules.Add(new PropertyRulesCollectionModel()
                    {
                        PropertyName = property.Name,
                        PropertyFriendlyName = property.FriendlyName,
                        ErrorRulesCollection = new List<IBusinessRuleModel>()
                        {
                            new BusinessRuleModel()
                            {
                                Message = $"{property.FriendlyName} not found"
                            }
                        }
                    });

                    return result;

                }

            }
            else
            {
                // Without an hrEntityID key, PositionCode is the only way to find the record. A
                // null or empty code ends the call with a "not found" rule on Code.
                if (!string.IsNullOrEmpty(model.PositionCode))
                {
                    // Single quotes in the code are doubled before the code is placed inside the
                    // quoted literal. Example: a code of AB'C produces Code = 'AB''C'.
                    customQuery.SQLWhere = HREntity.CodeProperty.Name + " = '" + model.PositionCode.Replace("'", "''") + "'";

                }
                else
                {
                    var property = HREntity.CodeProperty;

                    rules.Add(new PropertyRulesCollectionModel()
                    {
                        PropertyName = property.Name,
                        PropertyFriendlyName = property.FriendlyName,
                        ErrorRulesCollection = new List<IBusinessRuleModel>()
                        {
                            new BusinessRuleModel()
                            {
                                Message = $"{property.FriendlyName} not found"
                            }
                        }
                    });

                    return result;
                }
            }


            // Takes the first row that matches the clause, or null when no row matches. If several
            // rows match, only the first one is updated.
            var positionMaintenanceHeader = HREntityList.GetCustom(customQuery).FirstOrDefault();

            if (positionMaintenanceHeader != null)
            {
                // The cross-check runs only when an ID above zero and a non-null PositionCode both
                // came in. Example: the record found for ID 42 has code P1 but the payload says
                // P2, so the call returns with the conflict message.
                if (model.HREntityID != null && model.HREntityID > 0 && model.PositionCode != null)
                {
                    if (positionMaintenanceHeader.HREntityID != model.HREntityID || positionMaintenanceHeader.Code != model.PositionCode)
                    {
                        result.Success = false;
                        result.Message = "PositionCode and HREntityID is in conflict";
                        return result;
                    }
                }
            }
            else
            {
                // No row matched. The call stops with a plain message rather than a property rule,
                // so nothing is added to rules.
                result.Success = false;
                result.Message = "Could not resolve PositionCode/HREntityID  Code (Data sent)";
                return result;
            }


            // All of these lookups run before any section is applied, and they read
            // OtherInformation and HeaderDetails of the full model, so both must be non-null at
            // this point. Each call is given an ID, a code and the name of the code property to
            // match on. The sections below apply a result only when it is not null.
            var company = VIP.Base.BaseBO.Company.StaticCSLAObjects.CompanyParameters.GetByKeyOrCode(positionMaintenanceHeader.CompanyID, positionMaintenanceModels.OtherInformation.Company, Company.CompanyCodeProperty.Name);
            var companyRule = VIP.Base.BaseBO.Company.StaticCSLAObjects.CompanyRuleParameters.GetByKeyOrCode(positionMaintenanceHeader.CompanyRuleID, positionMaintenanceModels.OtherInformation.CompanyRule, VIP.Base.BaseBO.Company.CompanyRule.CompanyRuleCodeProperty.Name);
            var natureOfPosition = VIP.Base.BaseBO.Employee.StaticCSLAObjects.NatureOfContractParameters.GetByKeyOrCode(positionMaintenanceModels.HeaderDetails.NatureOfPositionID, positionMaintenanceModels.HeaderDetails.NatureOfPosition, NatureOfContract.CodeProperty.Name);
            // The two calls at the top of this group pair the record's stored CompanyID and
            // CompanyRuleID with codes from the payload. CompanyID and CompanyRule here use the
            // IDs sent in the payload, and these are the values the other-information section
            // writes to the entity.
            var CompanyID = VIP.Base.BaseBO.Company.StaticCSLAObjects.CompanyParameters.GetByKeyOrCode(positionMaintenanceModels.OtherInformation.CompanyID, positionMaintenanceModels.OtherInformation.Company, Company.CompanyCodeProperty.Name);
            var CompanyRule = VIP.Base.BaseBO.Company.StaticCSLAObjects.CompanyRuleParameters.GetByKeyOrCode(positionMaintenanceModels.OtherInformation.CompanyRuleID, positionMaintenanceModels.OtherInformation.CompanyRule, VIP.Base.BaseBO.Company.CompanyRule.CompanyRuleCodeProperty.Name);
            var jobTitleDesc = VIP.Base.BaseBO.Employee.StaticCSLAObjects.JobTitleTypeParameters.GetByKeyOrCode(positionMaintenanceModels.OtherInformation.JobTitleID, positionMaintenanceModels.OtherInformation.JobTitle, JobTitleType.CodeProperty.Name);
            var function = VIP.Base.BaseBO.Job.StaticCSLAObjects.FunctionParameters.GetByKeyOrCode(positionMaintenanceModels.OtherInformation.FunctionID, positionMaintenanceModels.OtherInformation.Function, Function.CodeProperty.Name);
            var jobgrade = VIP.Base.BaseBO.Employee.StaticCSLAObjects.JobGradeParameters.GetByKeyOrCode(positionMaintenanceModels.OtherInformation.JobGradeID, positionMaintenanceModels.OtherInformation.JobGrade, JobGrade.CodeProperty.Name);
            var jobgeneral = VIP.Base.BaseBO.Job.StaticCSLAObjects.JobGeneralParameters.GetByKeyOrCode(positionMaintenanceModels.OtherInformation.JobGeneralID, positionMaintenanceModels.OtherInformation.JobGeneral, JobGeneral.CodeProperty.Name);
            var competencyRatingType = VIP.Base.BaseBO.Job.StaticCSLAObjects.RatingTypeParameters.GetByKeyOrCode(positionMaintenanceModels.OtherInformation.CompetencyRatingTypeID, positionMaintenanceModels.OtherInformation.CompetencyRatingType, RatingType.CodeProperty.Name);
            var keyPerformanceRatingType = VIP.Base.BaseBO.Job.StaticCSLAObjects.RatingTypeParameters.GetByKeyOrCode(positionMaintenanceModels.OtherInformation.KeyPerformanceRatingTypeID, positionMaintenanceModels.OtherInformation.KeyPerformanceRatingType, RatingType.CodeProperty.Name);
            var competencySetupType = VIP.Base.BaseBO.Job.StaticCSLAObjects.CompetencySetupTypeParameters.GetByKeyOrCode(positionMaintenanceModels.OtherInformation.CompetencySetupTypeID, positionMaintenanceModels.OtherInformation.CompetencySetupType, CompetencySetupType.CodeProperty.Name);
            var performanceSetupType = VIP.Base.BaseBO.Job.StaticCSLAObjects.KeyPerformanceSetupTypeParameters.GetByKeyOrCode(positionMaintenanceModels.OtherInformation.PerformanceSetupTypeID, positionMaintenanceModels.OtherInformation.PerformanceSetupType, KeyPerformanceSetupType.CodeProperty.Name);
            var levelOfWork = VIP.Base.BaseBO.Job.StaticCSLAObjects.LevelOfComplexityParameters.GetByKeyOrCode(positionMaintenanceModels.OtherInformation.LevelOfWorkID, positionMaintenanceModels.OtherInformation.LevelOfWork, LevelOfComplexity.CodeProperty.Name);
            var payscale = VIP.Base.BaseBO.Payroll.StaticCSLAObjects.PayScaleParameters.GetByKeyOrCode(positionMaintenanceModels.OtherInformation.PayScaleID, positionMaintenanceModels.OtherInformation.PayScale, PayScale.CodeProperty.Name);
            var zoneItem = VIP.Base.BaseBO.Common.StaticCSLAObjects.ZoneCodeParameters.GetByKeyOrCode(positionMaintenanceModels.OtherInformation.ZoneCodeID, positionMaintenanceModels.OtherInformation.ZoneCode, ZoneCode.CodeProperty.Name);
            // Resolves the reports-to position named in headerDetails. The header section writes
            // its ID into ReportsToHREntityID, and the reports-to section later reads that field
            // back.
            var reportsToPosition = VIP.Base.BaseBO.Job.StaticCSLAObjects.HREntitiesParameters.GetByKeyOrCode(positionMaintenanceModels.HeaderDetails.ReportsToPositionID, positionMaintenanceModels.HeaderDetails.ReportsToPosition, HREntity.CodeProperty.Name);
            var keyPerformanceIndicator = VIP.Base.BaseBO.Job.StaticCSLAObjects.KeyPerformanceIndicatorParameters.GetByKey(positionMaintenanceHeader.ReportsToHREntityID);
            var earningDef = VIP.Base.BaseBO.Payroll.StaticCSLAObjects.EarningDefParameters.GetByKeyOrCode(positionMaintenanceModels.OtherInformation.AffectedEarningLineID, positionMaintenanceModels.OtherInformation.AffectedEarningLine, EarningDef.DefCodeProperty.Name);
            var criticalPosition = VIP.Base.BaseBO.Job.StaticCSLAObjects.CriticalPositionParameters.GetByKeyOrCode(positionMaintenanceModels.OtherInformation.CriticalPositionID, positionMaintenanceModels.OtherInformation.CriticalPosition, CriticalPosition.CodeProperty.Name);
            // The job template is itself an HREntity and is resolved through the same
            // HREntitiesParameters lookup as the reports-to position.
            var jobtemplate = VIP.Base.BaseBO.Job.StaticCSLAObjects.HREntitiesParameters.GetByKeyOrCode(positionMaintenanceModels.HeaderDetails.JobTemplateID, positionMaintenanceModels.HeaderDetails.JobTemplate, HREntity.CodeProperty.Name);



            //Creating main header
            var mapper = new Mapper();
            // The header was already checked for null, so this guard only adds the HREntityID > 0
            // condition. Every section from the status check through the reports-to list runs
            // inside it; the broken-rule merge and the save further down run either way.
            if (positionMaintenanceHeader != null && positionMaintenanceHeader.HREntityID > 0)
            {


                // Only a record whose stored status is FL, VT or RS may be changed. Any other
                // status, null included, ends the call with an Error rule on PositionStatus passed
                // to AddBusinessRuleToResult.
                if (positionMaintenanceHeader.PositionStatus != "FL" &&
                    positionMaintenanceHeader.PositionStatus != "VT" &&
                    positionMaintenanceHeader.PositionStatus != "RS")
                {
                    string errorMessage = "Positions cannot be added or modified.";
                    result.Success = false;
                    AddBusinessRuleToResult(result, HREntity.PositionStatusProperty.Name,
                        HREntity.PositionStatusProperty.FriendlyName, RuleSeverity.Error, errorMessage);
                    return result;
                }

                // Header checks and assignments run only when headerDetails was sent and is not
                // JSON null.
                JToken headerToken = request.SelectToken("headerDetails");

                if (headerToken != null && headerToken.Type != JTokenType.Null)
                {
                    // The required header fields share one rule. An absent key is ignored, but a
                    // key sent as null or as an empty string adds an "is missing" rule. These
                    // rules do not return: processing goes on and the messages stay in rules for
                    // the final check before Save.
                    JToken positionStatusToken = headerToken.SelectToken("positionStatus");

                    if (positionStatusToken != null)
                    {
                        // Value<string>() yields null for a JSON null, so both null and "" count
                        // as missing. A string of spaces passes, because only null and empty are
                        // tested.
                        if (String.IsNullOrEmpty(positionStatusToken.Value<string>()))
                        {
                            var property = HREntity.PositionStatusProperty;

                            rules.Add(new PropertyRulesCollectionModel()
                            {
                                PropertyName = property.Name,
                                PropertyFriendlyName = property.FriendlyName,
                                ErrorRulesCollection = new List<IBusinessRuleModel>()
                                {
                                    new BusinessRuleModel()
                                    {
                                        Message = $"{property.FriendlyName} is missing"
                                    }
                                }
                            });
                        }
                    }

                    // The long description is checked with the same presence-then-empty test. Its
                    // message uses the property's friendly name.
                    JToken longDescriptionToken = headerToken.SelectToken("longDescription");

                    if (longDescriptionToken != null)
                    {
                        if (String.IsNullOrEmpty(longDescriptionToken.Value<string>()))
                        {
                            var property = HREntity.LongDescriptionProperty;

                            rules.Add(new PropertyRulesCollectionModel()
                            {
                                PropertyName = property.Name,
                                PropertyFriendlyName = property.FriendlyName,
                                ErrorRulesCollection = new List<IBusinessRuleModel>()
                                {
                                    new BusinessRuleModel()
                                    {
                                        Message = $"{property.FriendlyName} is missing"
                                    }
                                }
                            });
                        }
                    }

                    // The short description is checked the same way. Each missing field adds its
                    // own rule entry, so several can be reported at once.
                    JToken shortDescriptionToken = headerToken.SelectToken("shortDescription");

                    if (shortDescriptionToken != null)
                    {
                        if (String.IsNullOrEmpty(shortDescriptionToken.Value<string>()))
                        {
                            var property = HREntity.ShortDescriptionProperty;

                            rules.Add(new PropertyRulesCollectionModel()
                            {
                                PropertyName = property.Name,
                                PropertyFriendlyName = property.FriendlyName,
                                ErrorRulesCollection = new List<IBusinessRuleModel>()
                                {
                                    new BusinessRuleModel()
                                    {
                                        Message = $"{property.FriendlyName} is missing"
                                    }
                                }
                            });
                        }
                    }


                    // An empty code is reported here, yet the assignment further down still copies
                    // that code onto the entity. The entity then holds the empty code while the
                    // rule stays in rules.
                    JToken codeToken = headerToken.SelectToken("code");

                    if (codeToken != null)
                    {
                        if (String.IsNullOrEmpty(codeToken.Value<string>()))
                        {
                            var property = HREntity.CodeProperty;

                            rules.Add(new PropertyRulesCollectionModel()
                            {
                                PropertyName = property.Name,
                                PropertyFriendlyName = property.FriendlyName,
                                ErrorRulesCollection = new List<IBusinessRuleModel>()
                                {
                                    new BusinessRuleModel()
                                    {
                                        Message = $"{property.FriendlyName} is missing"
                                    }
                                }
                            });
                        }
                    }


                    // status is checked separately from positionStatus and reported against
                    // HREntity.StatusProperty.
                    JToken statusToken = headerToken.SelectToken("status");

                    if (statusToken != null)
                    {
                        if (String.IsNullOrEmpty(statusToken.Value<string>()))
                        {
                            var property = HREntity.StatusProperty;

                            rules.Add(new PropertyRulesCollectionModel()
                            {
                                PropertyName = property.Name,
                                PropertyFriendlyName = property.FriendlyName,
                                ErrorRulesCollection = new List<IBusinessRuleModel>()
                                {
                                    new BusinessRuleModel()
                                    {
                                        Message = $"{property.FriendlyName} is missing"
                                    }
                                }
                            });
                        }
                    }

                    // SetObjectProperty is called once for each public property of HREntity. It
                    // receives result, the header-details type, the header-details object as
                    // source, the entity as target, and the JsonPropertyList that travels with the
                    // header details.
                    var t = positionMaintenanceModels.HeaderDetails.GetType();
                    foreach (var prop in typeof(HREntity).GetProperties())
                    {
                        SetObjectProperty(result, t, prop, positionMaintenanceModels.HeaderDetails, positionMaintenanceHeader, positionMaintenanceModels.HeaderDetails.JsonPropertyList);
                    }



                    // VacancyDate is overwritten only when the model has a value, so leaving it
                    // out keeps the stored date.
                    if (positionMaintenanceModels.HeaderDetails.VacancyDate != null)
                    {
                        positionMaintenanceHeader.VacancyDate = positionMaintenanceModels.HeaderDetails.VacancyDate;
                    }


                    // Unlike VacancyDate, these three fields are assigned without a presence
                    // check. Whatever the model holds for them replaces the stored values.
                    positionMaintenanceHeader.Code = positionMaintenanceModels.HeaderDetails.Code;
                    positionMaintenanceHeader.ShortDescription = positionMaintenanceModels.HeaderDetails.ShortDescription;
                    positionMaintenanceHeader.LongDescription = positionMaintenanceModels.HeaderDetails.LongDescription;

                    // The response carries the located record's ID, whichever way the record was
                    // found.
                    position.HeaderDetails.HREntityId = positionMaintenanceHeader.HREntityID;

                    // Each resolved lookup is written twice: its ID onto the entity, and its ID
                    // plus code onto the response header. A caller that sent only a code therefore
                    // gets the ID back, and a caller that sent only an ID gets the code.
                    if (jobtemplate != null)
                    {
                        position.HeaderDetails.JobTemplateID = jobtemplate.HREntityID;
                        position.HeaderDetails.JobTemplate = jobtemplate.Code;
                        positionMaintenanceHeader.HREntityTemplateID = jobtemplate.HREntityID;
                    }

                    // The nature of the position is stored as a NatureOfContract ID.
                    if (natureOfPosition != null)
                    {
                        position.HeaderDetails.NatureOfPositionID = natureOfPosition.NatureOfContractID;
                        position.HeaderDetails.NatureOfPosition = natureOfPosition.Code;
                        positionMaintenanceHeader.NatureOfPositionID = natureOfPosition.NatureOfContractID;
                    }

                    // Setting ReportsToHREntityID here changes what the reports-to section reads
                    // when it fills display values for each of its entries.
                    if (reportsToPosition != null)
                    {
                        position.HeaderDetails.ReportsToPositionID = reportsToPosition.HREntityID;
                        position.HeaderDetails.ReportsToPosition = reportsToPosition.Code;
                        positionMaintenanceHeader.ReportsToHREntityID = reportsToPosition.HREntityID;
                    }
                    // Placed after all header assignments, so the entity handed to the mapper
                    // already carries the changes made above.
                    mapper.Copy(positionMaintenanceHeader, position.HeaderDetails, false);
                }


            



            // The other-information section does not depend on headerDetails. It runs whenever its
            // own key is present and not null, even if no header was sent.
            JToken otherinformationToken = request.SelectToken("otherInformation");

                if (otherinformationToken != null && otherinformationToken.Type != JTokenType.Null)
                {
                    // Uses the same missing-value rule as the header checks, reported against the
                    // entity's CompanyRuleID property.
                    JToken companyRuleIDToken = otherinformationToken.SelectToken("companyRuleID");

                    if (companyRuleIDToken != null)
                    {
                        // A numeric token is converted to its text form, so a companyRuleID of 5
                        // passes. Only a null or an empty string fails.
                        if (String.IsNullOrEmpty(companyRuleIDToken.Value<string>()))
                        {
                            var property = HREntity.CompanyRuleIDProperty;

                            rules.Add(new PropertyRulesCollectionModel()
                            {
                                PropertyName = property.Name,
                                PropertyFriendlyName = property.FriendlyName,
                                ErrorRulesCollection = new List<IBusinessRuleModel>()
                                {
                                    new BusinessRuleModel()
                                    {
                                        Message = $"{property.FriendlyName} is missing"
                                    }
                                }
                            });
                        }
                    }

                    // A missing companyID is reported against CompanyID. As with the header
                    // checks, the call does not stop here.
                    JToken companyIDToken = otherinformationToken.SelectToken("companyID");

                    if (companyIDToken != null)
                    {
                        if (String.IsNullOrEmpty(companyIDToken.Value<string>()))
                        {
                            var property = HREntity.CompanyIDProperty;

                            rules.Add(new PropertyRulesCollectionModel()
                            {
                                PropertyName = property.Name,
                                PropertyFriendlyName = property.FriendlyName,
                                ErrorRulesCollection = new List<IBusinessRuleModel>()
                                {
                                    new BusinessRuleModel()
                                    {
                                        Message = $"{property.FriendlyName} is missing"
                                    }
                                }
                            });
                        }
                    }

                    // jobTitle is checked under its code key, while the rule names the
                    // JobTitleTypeID property.
                    JToken jobTitleToken = otherinformationToken.SelectToken("jobTitle");

                    if (jobTitleToken != null)
                    {
                        if (String.IsNullOrEmpty(jobTitleToken.Value<string>()))
                        {
                            var property = HREntity.JobTitleTypeIDProperty;

                            rules.Add(new PropertyRulesCollectionModel()
                            {
                                PropertyName = property.Name,
                                PropertyFriendlyName = property.FriendlyName,
                                ErrorRulesCollection = new List<IBusinessRuleModel>()
                                {
                                    new BusinessRuleModel()
                                    {
                                        Message = $"{property.FriendlyName} is missing"
                                    }
                                }
                            });
                        }
                    }

                    // Here the type and the source object given to SetObjectProperty are those of
                    // the raw otherInformation token, not the deserialized OtherInformation model.
                    // The target is the entity, the properties walked are those of
                    // HREntityComponentRel, and the list passed is the model's JsonPropertyList.
                    var t = otherinformationToken.GetType();
                    foreach (var prop in typeof(HREntityComponentRel).GetProperties())
                    {
                        SetObjectProperty(result, t, prop, otherinformationToken, positionMaintenanceHeader, positionMaintenanceModels.OtherInformation.JsonPropertyList);
                    }

                    // The entity receives the resolved company ID and the response the resolved
                    // company code. The same pattern follows for the company rule.
                    if (CompanyID != null)
                    {
                        positionMaintenanceHeader.CompanyID = CompanyID.CompanyID;
                        position.OtherInformation.Company = CompanyID.CompanyCode;
                    }

                    if (CompanyRule != null)
                    {
                        positionMaintenanceHeader.CompanyRuleID = CompanyRule.CompanyRuleID;
                        position.OtherInformation.CompanyRule = CompanyRule.CompanyRuleCode;
                    }

                    // LinkedToEmployee is copied without a presence check, so when the key is
                    // omitted the entity gets whatever value the model holds.
                    positionMaintenanceHeader.LinkedToEmployee = positionMaintenanceModels.OtherInformation.LinkedToEmployee;

                    // From here on each lookup follows the same pattern. A null result leaves the
                    // entity field as it was, and this code does not set the matching response
                    // field.
                    if (zoneItem != null)
                    {
                        positionMaintenanceHeader.ZoneCodeID = zoneItem.ZoneCodeID;
                        position.OtherInformation.ZoneCode = zoneItem.Code;
                    }

                    if (jobTitleDesc != null)
                    {
                        positionMaintenanceHeader.JobTitleTypeID = jobTitleDesc.JobTitleTypeID;
                        position.OtherInformation.JobTitle = jobTitleDesc.Code;
                    }

                    if (function != null)
                    {
                        positionMaintenanceHeader.FunctionID = function.FunctionID;
                        position.OtherInformation.Function = function.Code;
                    }

                    if (jobgrade != null)
                    {
                        positionMaintenanceHeader.JobGradeID = jobgrade.JobGradeID;
                        position.OtherInformation.JobGrade = jobgrade.Code;
                    }

                    if (jobgeneral != null)
                    {
                        positionMaintenanceHeader.JobGeneralID = jobgeneral.JobGeneralID;
                        position.OtherInformation.JobGeneral = jobgeneral.Code;
                    }

                    // The competency and key-performance rating types share the RatingType lookup
                    // but are written to different entity fields.
                    if (competencyRatingType != null)
                    {
                        positionMaintenanceHeader.CompetencyRatingTypeID = competencyRatingType.RatingTypeID;
                        position.OtherInformation.CompetencyRatingType = competencyRatingType.Code;
                    }

                    if (competencySetupType != null)
                    {
                        positionMaintenanceHeader.CompetencySetupTypeID = competencySetupType.CompetencySetupTypeID;
                        position.OtherInformation.CompetencySetupType = competencySetupType.Code;
                    }

                    if (keyPerformanceRatingType != null)
                    {
                        positionMaintenanceHeader.KeyPerformanceRatingTypeID = keyPerformanceRatingType.RatingTypeID;
                        position.OtherInformation.KeyPerformanceRatingType = keyPerformanceRatingType.Code;
                    }

                    if (performanceSetupType != null)
                    {
                        positionMaintenanceHeader.KeyPerformanceSetupTypeID =
                            performanceSetupType.KeyPerformanceSetupTypeID;
                        position.OtherInformation.PerformanceSetupType = performanceSetupType.Code;
                    }

                    // The level of work is stored from a LevelOfComplexity record, as
                    // LevelOfWorkID.
                    if (levelOfWork != null)
                    {
                        positionMaintenanceHeader.LevelOfWorkID = levelOfWork.LevelOfComplexityID;
                        position.OtherInformation.LevelOfWork = levelOfWork.Code;
                    }

                    if (criticalPosition != null)
                    {
                        positionMaintenanceHeader.CriticalPositionID = criticalPosition.CriticalPositionID;
                        position.OtherInformation.CriticalPosition = criticalPosition.Code;
                    }

                    if (payscale != null)
                    {
                        positionMaintenanceHeader.PayScaleID = payscale.PayScaleID;
                        position.OtherInformation.PayScale = payscale.Code;
                    }

                    // The affected earning line is matched on the earning definition's DefCode and
                    // stored as AffectedEarnDefID.
                    if (earningDef != null)
                    {
                        positionMaintenanceHeader.AffectedEarnDefID = earningDef.EarningDefID;
                        position.OtherInformation.AffectedEarningLine = earningDef.DefCode;
                    }

                    // Copies from the entity into the response's OtherInformation after all the
                    // assignments above have been made.
                    mapper.Copy(positionMaintenanceHeader, position.OtherInformation, false);
                }

            
                //Setting up HR Entity Hierarchy Relations
                    if (positionMaintenanceModels.HierarchyInformation != null && positionMaintenanceModels.HierarchyInformation.Count > 0)
                    {
                        //fetching HREntityHierarchyRel list
                        positionMaintenanceHeader.FetchHREntityHierarchyRelItems();

                        //Intialize instance of HREntityHierarchyRel can be either an existing one or new .
                        HREntityHierarchyRel hierarchiesRel = new HREntityHierarchyRel();
                        // These holders live outside the loop, so each pass overwrites them.
                        // hierarchiesRel starts as a standalone HREntityHierarchyRel, created here
                        // and not taken from the entity's list.
                        VIP.Base.BaseBO.Entity.ReadOnly.Hierarchy hierarchies = null;
                        VIP.Base.BaseBO.Entity.ReadOnly.HierarchyHeader hierarchieheader = null;
                        VIP.Base.BaseBO.Company.ReadOnly.HierarchyHeaderCompanyRel hierarchyheadercomp = null;
                        // i pairs each model entry with the entry at the same index in the raw
                        // hierarchyInformation array. This relies on both lists having the same
                        // order and length.
                        int i = 0;          
                        foreach (PositionMaintenanceHierarchyInformation suppliedHierachyInfo in positionMaintenanceModels.HierarchyInformation)
                        {

                        // The array token is looked up again on every pass; it is the same token
                        // each time.
                        JToken hierarchyToken = request.SelectToken("hierarchyInformation");

                        if (hierarchyToken != null && hierarchyToken.Type != JTokenType.Null)
                        {
                            // Whether this entry carries the relationship-ID key decides between
                            // update and insert. Example: the first entry sends 7 and the entity's
                            // list holds item 7, so that item is updated; a second entry without
                            // the key gets a new item for this entity.
                            JToken hierarchyTokenID = hierarchyToken[i].SelectToken("hrEntityHierarchyRelationshipID");
                            if (hierarchyTokenID != null && hierarchyTokenID.Type != JTokenType.Null)
                                {

                                    // In this section an ID below 1 adds a rule but does not
                                    // return, unlike the not-found case just below.
                                    if (suppliedHierachyInfo.HREntityHierarchyRelationshipID < 1)
                                    {
                                        var property = HREntityHierarchyRel.HREntityHierarchyRelIDProperty;

                                        rules.Add(new PropertyRulesCollectionModel()
                                        {
                                            PropertyName = property.Name,
                                            PropertyFriendlyName = property.FriendlyName,
                                            ErrorRulesCollection = new List<IBusinessRuleModel>()
                                        {
                                            new BusinessRuleModel()
                                            {
                                                Message = $"{property.FriendlyName} is missing or invalid"
                                            }
                                        }
                                        });
                                    }
                                    else
                                    {
                                        // The ID is looked up among the relation items on the
                                        // entity. If no item has that ID, the call ends with the
                                        // "missing or invalid" rule.
                                        hierarchiesRel = positionMaintenanceHeader.HREntityHierarchyRelItems.GetByKey(suppliedHierachyInfo.HREntityHierarchyRelationshipID); //find HREntityHierarchyRelationshipID from HREntity HREntityHierarchyRelItems
                                        if (hierarchiesRel == null)
                                        {
                                            var property = HREntityHierarchyRel.HREntityHierarchyRelIDProperty;

                                            rules.Add(new PropertyRulesCollectionModel()
                                            {
                                                PropertyName = property.Name,
                                                PropertyFriendlyName = property.FriendlyName,
                                                ErrorRulesCollection = new List<IBusinessRuleModel>()
                                        {
                                            new BusinessRuleModel()
                                            {
                                                Message = $"{property.FriendlyName} is missing or invalid"
                                            }
                                        }
                                            });

                                            return result;
                                        }
                                    }
                                }
                                else //Add new hierarchyRelationship
                                {
                                    // A new relation item is created in the entity's list, and the
                                    // owning entity's ID is set on it explicitly.
                                    hierarchiesRel = positionMaintenanceHeader.HREntityHierarchyRelItems.AddNew();
                                    hierarchiesRel.HREntityID = positionMaintenanceHeader.HREntityID;

                                }
                            }
                            // The hierarchy is resolved first. Its HierarchyHeaderID is then read
                            // without a null check, so this lookup must succeed before the header
                            // lookup can run.
                            hierarchies = VIP.Base.BaseBO.Entity.StaticCSLAObjects.HierarchyParameters.GetByKeyOrCode(suppliedHierachyInfo.HierarchyID, suppliedHierachyInfo.Hierarchy, VIP.Base.BaseBO.Entity.Hierarchy.HierarchyCodeProperty.Name);
                            hierarchieheader = VIP.Base.BaseBO.Entity.StaticCSLAObjects.HierarchyHeaderParameters.GetByKeyOrCode(hierarchies.HierarchyHeaderID, suppliedHierachyInfo.HierarchyHeader, HierarchyHeader.CodeProperty.Name);
                            // Takes the first company relation whose header ID matches the
                            // resolved header, or null if none matches.
                            hierarchyheadercomp = VIP.Base.BaseBO.Company.StaticCSLAObjects.HierarchyHeaderCompanyRelParameters.Where(h => h.HierarchyHeaderID == hierarchieheader.HierarchyHeaderID).FirstOrDefault();

                        if (hierarchies != null)
                        {
                            // The resolved hierarchy ID goes onto the relation. Both the ID and
                            // the code are written back into the supplied entry, which is echoed
                            // in the response.
                            hierarchiesRel.HierarchyID = hierarchies.HierarchyID;
                            suppliedHierachyInfo.HierarchyID = hierarchies.HierarchyID;
                            suppliedHierachyInfo.Hierarchy = hierarchies.HierarchyCode;
                        }

                        if (hierarchieheader != null)
                        {
                            // The header ID written onto the relation is read from the hierarchy
                            // record. The supplied entry gets its hierarchy ID again, together
                            // with the header code.
                            hierarchiesRel.HierarchyHeaderID = hierarchies.HierarchyHeaderID;
                            suppliedHierachyInfo.HierarchyID = hierarchies.HierarchyID;
                            suppliedHierachyInfo.HierarchyHeader = hierarchieheader.Code;
                        }

                        if (hierarchyheadercomp != null)
                        {
                            // The company relation is optional; without one,
                            // HierarchyHeaderCompanyRelID keeps whatever value it had.
                            hierarchiesRel.HierarchyHeaderCompanyRelID = hierarchyheadercomp.HierarchyHeaderCompanyRelID;
                        }

                        // The index advances only here, at the end of the pass, which keeps it
                        // aligned with the raw array.
                        i++;
                        position.HierarchyInformation.Add(suppliedHierachyInfo);
                    }
                }
                // Competencies are processed whenever the competency key is present and not null.
                // The loop walks positionMaintenanceModels.Competency, which was filled from that
                // same key.
                JToken competencyToken = request.SelectToken("competency");

                if (competencyToken != null && competencyToken.Type != JTokenType.Null)
                {
                    int i = 0;
                    // Called before the loop, which searches HREntityCompetencyRelItems for
                    // existing relations.
                    positionMaintenanceHeader.FetchHREntityCompetencyRelItems();
                    foreach (PositionMaintenanceCompetency suppliedcompetency in positionMaintenanceModels.Competency)
                    {
                        // Existing relations are matched on HREntityID and on the CompetencyAreaID
                        // as sent, not on a relationship ID. The area lookup further down does not
                        // affect this match.
                        var competencyRel = positionMaintenanceHeader.HREntityCompetencyRelItems.Where(x =>
                            x.HREntityID == positionMaintenanceHeader.HREntityID &&
                            x.CompetencyAreaID == suppliedcompetency.CompetencyAreaID).FirstOrDefault();

                        // No match creates a new relation item in the entity's list.
                        if (competencyRel == null)
                        {
                            competencyRel = positionMaintenanceHeader.HREntityCompetencyRelItems.AddNew();
                        }



                        // These lookups resolve the entry's codes or IDs. Each result is applied
                        // below only when it is not null.
                        var competencyArea = VIP.Base.BaseBO.Job.StaticCSLAObjects.CompetencyAreaParameters.GetByKeyOrCode(suppliedcompetency.CompetencyAreaID, suppliedcompetency.CompetencyArea, CompetencyArea.CodeProperty.Name);
                        var competencyDesc = VIP.Base.BaseBO.Job.StaticCSLAObjects.CompetencyParameters.GetByKeyOrCode(suppliedcompetency.CompetencyID, suppliedcompetency.Competency, CompetencyArea.CodeProperty.Name);
                        var subCompetency = VIP.Base.BaseBO.Job.StaticCSLAObjects.SubCompetencyParameters.GetByKeyOrCode(suppliedcompetency.SubCompetencyID, suppliedcompetency.SubCompetency, SubCompetency.CodeProperty.Name);
                        var competencyRating = VIP.Base.BaseBO.Job.StaticCSLAObjects.RatingTypeRatingParameters.GetByKeyOrCode(suppliedcompetency.CompetencyRatingID, suppliedcompetency.CompetencyRating, RatingType.CodeProperty.Name);
                        var levelOfComplexity = VIP.Base.BaseBO.Job.StaticCSLAObjects.LevelOfComplexityParameters.GetByKeyOrCode(suppliedcompetency.LevelOfComplexityID, suppliedcompetency.LevelOfComplexity, LevelOfComplexity.CodeProperty.Name);
                        var strategicObjectiveDetail = VIP.Base.BaseBO.Performance.StaticCSLAObjects.StrategicObjectiveDetailParameters.GetByKeyOrCode(suppliedcompetency.StrategicObjectiveID, suppliedcompetency.StrategicObjectiveCode, StrategicObjectiveDetail.CodeProperty.Name);
                        var measure = VIP.Base.BaseBO.Performance.StaticCSLAObjects.MeasurementDetailParameters.GetByKeyOrCode(suppliedcompetency.MeasurementID, suppliedcompetency.Measurement, MeasurementDetail.CodeProperty.Name);
                        var target = VIP.Base.BaseBO.Performance.StaticCSLAObjects.TargetDetailParameters.GetByKeyOrCode(suppliedcompetency.TargetID, suppliedcompetency.Target, TargetDetail.CodeProperty.Name);
                        var evidence = VIP.Base.BaseBO.Performance.StaticCSLAObjects.EvidenceDetailParameters.GetByKeyOrCode(suppliedcompetency.EvidenceID, suppliedcompetency.Evidence, EvidenceDetail.CodeProperty.Name);
                        var behaviouralIndicatorDetail = VIP.Base.BaseBO.Performance.StaticCSLAObjects.BehaviouralIndicatorDetailParameters.GetByKeyOrCode(suppliedcompetency.BehaviouralIndicatorID, suppliedcompetency.BehaviouralIndicator, BehaviouralIndicatorDetail.CodeProperty.Name);


                        if (competencyArea != null)
                        {
                            competencyRel.CompetencyAreaID = competencyArea.CompetencyAreaID;
                            suppliedcompetency.CompetencyArea = competencyArea.Code;
                        }

                        if (competencyDesc != null)
                        {
                            competencyRel.CompetencyID = competencyDesc.CompetencyID;
                            suppliedcompetency.Competency = competencyDesc.Code;
                        }

                        if (subCompetency != null)
                        {
                            competencyRel.SubCompetencyID = subCompetency.SubCompetencyID;
                            suppliedcompetency.SubCompetency = subCompetency.Code;
                        }


                        // The weight is copied only when competencyWeightPerc was sent for this
                        // entry, so omitting it keeps the stored weight of a matched relation.
                        JToken comptencyweightToken = competencyToken[i].SelectToken("competencyWeightPerc");


                        if (comptencyweightToken != null)
                        {
                            competencyRel.CompetencyWeightPerc = suppliedcompetency.CompetencyWeightPerc;
                        }

                        // The rating is a RatingTypeRating. Its ID goes onto the relation, and
                        // both its ID and code go back into the entry.
                        if (competencyRating != null)
                        {
                            competencyRel.CompetencyRatingID = competencyRating.RatingTypeRatingID;
                            suppliedcompetency.CompetencyRatingID = competencyRating.RatingTypeRatingID;
                            suppliedcompetency.CompetencyRating = competencyRating.Code;
                        }

                        if (levelOfComplexity != null)
                        {
                            competencyRel.LevelOfComplexityID = levelOfComplexity.LevelOfComplexityID;
                            suppliedcompetency.LevelOfComplexityID = levelOfComplexity.LevelOfComplexityID;
                            suppliedcompetency.LevelOfComplexity = levelOfComplexity.Code;
                        }

                        // Free text is written first and the detail lookup second. Example:
                        // StrategicObjective is "Grow sales" and the detail lookup resolves to
                        // code SO1. The relation keeps "Grow sales" and also gets the detail ID,
                        // while the response entry ends up showing SO1.
                        if (!String.IsNullOrEmpty(suppliedcompetency.StrategicObjective))
                            competencyRel.StrategicObjective = suppliedcompetency.StrategicObjective;

                        if (strategicObjectiveDetail != null)
                        {
                            competencyRel.StrategicObjectiveDetailID = strategicObjectiveDetail.StrategicObjectiveDetailID;
                            suppliedcompetency.StrategicObjectiveID = strategicObjectiveDetail.StrategicObjectiveDetailID;
                            suppliedcompetency.StrategicObjective = strategicObjectiveDetail.Code;
                        }

                        // Behavioural-indicator text is stored as RequiredBehaviour on the
                        // relation, in the same text-then-detail order as the strategic objective.
                        if (!String.IsNullOrEmpty(suppliedcompetency.BehaviouralIndicator))
                            competencyRel.RequiredBehaviour = suppliedcompetency.BehaviouralIndicator;

                        if (behaviouralIndicatorDetail != null)
                        {
                            competencyRel.RequiredBehaviourDetailID =
                                behaviouralIndicatorDetail.BehaviouralIndicatorDetailID;
                            suppliedcompetency.BehaviouralIndicatorID =
                                behaviouralIndicatorDetail.BehaviouralIndicatorDetailID;
                            suppliedcompetency.BehaviouralIndicator = behaviouralIndicatorDetail.Code;
                        }

                        // Measurement, evidence and target repeat the text-then-detail pattern. An
                        // empty text leaves the relation's stored text unchanged.
                        if (!String.IsNullOrEmpty(suppliedcompetency.Measurement))
                            competencyRel.Measurement = suppliedcompetency.Measurement;

                        if (measure != null)
                        {
                            competencyRel.MeasurementDetailID = measure.MeasurementDetailID;
                            suppliedcompetency.MeasurementID =
                                measure.MeasurementDetailID;
                            suppliedcompetency.Measurement = measure.Code;
                        }

                        if (!String.IsNullOrEmpty(suppliedcompetency.Evidence))
                            competencyRel.Evidence = suppliedcompetency.Evidence;

                        if (evidence != null)
                        {
                            competencyRel.EvidenceDetailID = evidence.EvidenceDetailID;
                            suppliedcompetency.EvidenceID = evidence.EvidenceDetailID;
                            suppliedcompetency.Evidence = evidence.Code;
                        }

                        if (!String.IsNullOrEmpty(suppliedcompetency.Target))
                            competencyRel.Target = suppliedcompetency.Target;

                        if (target != null)
                        {
                            competencyRel.TargetDetailID = target.TargetDetailID;
                            suppliedcompetency.TargetID = target.TargetDetailID;
                            suppliedcompetency.Target = target.Code;
                        }

                        // AdditionalComment is stored as Comments only when it is non-empty, so an
                        // empty string does not clear an existing comment.
                        if (!String.IsNullOrEmpty(suppliedcompetency.AdditionalComment))
                            competencyRel.Comments = suppliedcompetency.AdditionalComment;


                        // The occupation-critical flag is copied only when its key is present for
                        // this entry, so an omitted flag leaves the stored value unchanged.
                        JToken occCriticlaFlagToken = competencyToken[i].SelectToken("occupationCriticalCompetency");

                        if (occCriticlaFlagToken != null)
                        {
                            competencyRel.OccupationCriticalCompetencyFlag =
                                suppliedcompetency.OccupationCriticalCompetency;
                        }

                        // The index moves in step with the raw competency array, and the entry,
                        // now holding resolved codes, is echoed into the response.
                        i++;
                        position.Competency.Add(suppliedcompetency);
                    }
                }



                // Key performance follows the competency pattern. The section runs when
                // keyPerformance is present, and existing relations are matched on HREntityID and
                // KeyPerformanceAreaID.
                JToken keyPerformanceToken = request.SelectToken("keyPerformance");


                if (keyPerformanceToken != null && keyPerformanceToken.Type != JTokenType.Null)
                {
                    // Loads the existing key-performance relations before the loop searches them.
                    positionMaintenanceHeader.FetchHREntityKeyPerformanceRelItems();
                    int i = 0;
                    foreach (PositionMaintenanceKeyPerformance suppliedKeyPerformance in positionMaintenanceModels
                        .KeyPerformance)
                    {
                        var KeyPerformanceRel = positionMaintenanceHeader.HREntityKeyPerformanceRelItems.Where(x =>
                        x.HREntityID == positionMaintenanceHeader.HREntityID &&
                        x.KeyPerformanceAreaID == suppliedKeyPerformance.KeyPerformanceAreaID).FirstOrDefault();


                        // An area with no existing relation gets a new item in the entity's list.
                        if (KeyPerformanceRel == null)
                        {
                            KeyPerformanceRel = positionMaintenanceHeader.HREntityKeyPerformanceRelItems.AddNew();
                        }


                        // These lookups are applied below only when their result is not null.
                        var keyPerformanceArea = VIP.Base.BaseBO.Job.StaticCSLAObjects.KeyPerformanceAreaParameters.GetByKeyOrCode(suppliedKeyPerformance.KeyPerformanceAreaID, suppliedKeyPerformance.KeyPerformanceArea, KeyPerformanceArea.CodeProperty.Name);
                        var keyRating = VIP.Base.BaseBO.Job.StaticCSLAObjects.RatingTypeRatingParameters.GetByKeyOrCode(suppliedKeyPerformance.KeyPerformanceRatingID, suppliedKeyPerformance.KeyPerformanceRating, RatingType.CodeProperty.Name);
                        var subKeyPerformanceIndicator = VIP.Base.BaseBO.Job.StaticCSLAObjects.SubKeyPerformanceIndicatorParameters.GetByKeyOrCode(suppliedKeyPerformance.KeyPerformanceSubIndicatorID, suppliedKeyPerformance.KeyPerformanceSubIndicator, SubKeyPerformanceIndicator.CodeProperty.Name);
                        var performanceIndicator = VIP.Base.BaseBO.Job.StaticCSLAObjects.KeyPerformanceIndicatorParameters.GetByKeyOrCode(suppliedKeyPerformance.KeyPerformanceIndicatorID, suppliedKeyPerformance.KeyPerformanceIndicator, SubKeyPerformanceIndicator.CodeProperty.Name);
                        var measure = VIP.Base.BaseBO.Performance.StaticCSLAObjects.MeasurementDetailParameters.GetByKeyOrCode(suppliedKeyPerformance.MeasurementID, suppliedKeyPerformance.Measurement, MeasurementDetail.CodeProperty.Name);
                        var target = VIP.Base.BaseBO.Performance.StaticCSLAObjects.TargetDetailParameters.GetByKeyOrCode(suppliedKeyPerformance.TargetID, suppliedKeyPerformance.Target, TargetDetail.CodeProperty.Name);
                        var evidence = VIP.Base.BaseBO.Performance.StaticCSLAObjects.EvidenceDetailParameters.GetByKeyOrCode(suppliedKeyPerformance.EvidenceID, suppliedKeyPerformance.Evidence, EvidenceDetail.CodeProperty.Name);
                        var behaviouralIndicatorDetail = VIP.Base.BaseBO.Performance.StaticCSLAObjects.BehaviouralIndicatorDetailParameters.GetByKeyOrCode(suppliedKeyPerformance.BehaviouralIndicatorID, suppliedKeyPerformance.BehaviouralIndicator, BehaviouralIndicatorDetail.CodeProperty.Name);
                        var strategicObjective = VIP.Base.BaseBO.Performance.StaticCSLAObjects.StrategicObjectiveDetailParameters.GetByKeyOrCode(suppliedKeyPerformance.StrategicObjectiveID, suppliedKeyPerformance.StrategicObjectiveCode, StrategicObjectiveDetail.CodeProperty.Name);


                        // The area is written onto the relation and back into the entry as both ID
                        // and code.
                        if (keyPerformanceArea != null)
                        {
                            KeyPerformanceRel.KeyPerformanceAreaID = keyPerformanceArea.KeyPerformanceAreaID;
                            suppliedKeyPerformance.KeyPerformanceAreaID = keyPerformanceArea.KeyPerformanceAreaID;
                            suppliedKeyPerformance.KeyPerformanceArea = keyPerformanceArea.Code;
                        }

                        if (performanceIndicator != null)
                        {
                            KeyPerformanceRel.KeyPerformanceIndicatorID =
                                performanceIndicator.KeyPerformanceIndicatorID;
                            suppliedKeyPerformance.KeyPerformanceIndicatorID =
                                performanceIndicator.KeyPerformanceIndicatorID;
                            suppliedKeyPerformance.KeyPerformanceIndicator = performanceIndicator.Code;
                        }

                        // The sub-indicator is stored as SubKeyPerformanceIndicatorID, while the
                        // entry keeps its own KeyPerformanceSubIndicator names.
                        if (subKeyPerformanceIndicator != null)
                        {
                            KeyPerformanceRel.SubKeyPerformanceIndicatorID =
                                subKeyPerformanceIndicator.SubKeyPerformanceIndicatorID;
                            suppliedKeyPerformance.KeyPerformanceSubIndicatorID = subKeyPerformanceIndicator.SubKeyPerformanceIndicatorID;
                            suppliedKeyPerformance.KeyPerformanceSubIndicator = subKeyPerformanceIndicator.Code;
                        }

                        if (keyRating != null)
                        {
                            KeyPerformanceRel.KeyPerformanceRatingID = keyRating.RatingTypeRatingID;
                            suppliedKeyPerformance.KeyPerformanceRatingID = keyRating.RatingTypeRatingID;
                            suppliedKeyPerformance.KeyPerformanceRating = keyRating.Code;
                        }



                        JToken keyPerformanceweightToken =
                            keyPerformanceToken[i].SelectToken("keyPerformanceWeightPerc");


                        // The weight is copied only when keyPerformanceWeightPerc is present for
                        // this entry, and it is stored as an int.
                        if (keyPerformanceweightToken != null)
                        {
                            KeyPerformanceRel.KeyPerformanceWeightPerc =
                                (int)suppliedKeyPerformance.KeyPerformanceWeightPerc;
                        }

                        // In this section the strategic objective is set only from the detail
                        // lookup; there is no free-text copy.
                        if (strategicObjective != null)
                        {
                            KeyPerformanceRel.StrategicObjectiveDetailID = strategicObjective.StrategicObjectiveDetailID;
                            suppliedKeyPerformance.StrategicObjectiveID = strategicObjective.StrategicObjectiveDetailID;
                            suppliedKeyPerformance.StrategicObjective = strategicObjective.Code;
                        }

                        // Behaviour, measurement, evidence and target each copy non-empty free
                        // text first, then let a resolved detail set the detail ID and the entry's
                        // code.
                        if (!String.IsNullOrEmpty(suppliedKeyPerformance.BehaviouralIndicator))
                            KeyPerformanceRel.RequiredBehaviour = suppliedKeyPerformance.BehaviouralIndicator;

                        if (behaviouralIndicatorDetail != null)
                        {
                            KeyPerformanceRel.RequiredBehaviourDetailID = behaviouralIndicatorDetail.BehaviouralIndicatorDetailID;
                            suppliedKeyPerformance.BehaviouralIndicatorID = behaviouralIndicatorDetail.BehaviouralIndicatorDetailID;
                            suppliedKeyPerformance.BehaviouralIndicator = behaviouralIndicatorDetail.Code;
                        }

                        if (!String.IsNullOrEmpty(suppliedKeyPerformance.Measurement))
                            KeyPerformanceRel.Measurement = suppliedKeyPerformance.Measurement;

                        if (measure != null)
                        {
                            KeyPerformanceRel.MeasurementDetailID = measure.MeasurementDetailID;
                            suppliedKeyPerformance.MeasurementID = measure.MeasurementDetailID;
                            suppliedKeyPerformance.Measurement = measure.Code;
                        }

                        if (!String.IsNullOrEmpty(suppliedKeyPerformance.Evidence))
                            KeyPerformanceRel.Evidence = suppliedKeyPerformance.Evidence;

                        if (evidence != null)
                        {
                            KeyPerformanceRel.EvidenceDetailID = evidence.EvidenceDetailID;
                            suppliedKeyPerformance.EvidenceID = evidence.EvidenceDetailID;
                            suppliedKeyPerformance.Evidence = evidence.Code;
                        }

                        if (!String.IsNullOrEmpty(suppliedKeyPerformance.Target))
                            KeyPerformanceRel.Target = suppliedKeyPerformance.Target;

                        if (target != null)
                        {
                            KeyPerformanceRel.TargetDetailID = target.TargetDetailID;
                            suppliedKeyPerformance.TargetID = target.TargetDetailID;
                            suppliedKeyPerformance.Target = target.Code;
                        }

                        i++;
                        position.KeyPerformance.Add(suppliedKeyPerformance);
                    }
                }

                // Qualifications use the ID-keyed pattern shared by several later sections. A
                // present relationship ID updates that relation, a missing one adds a new
                // relation, and a bad ID ends the call.
                if (positionMaintenanceModels.Qualifications != null && positionMaintenanceModels.Qualifications.Count > 0)
                {
                    // The relations are loaded only when there is at least one qualification to
                    // apply.
                    positionMaintenanceHeader.FetchHREntityQualificationRelItems();
                    
                    int i = 0;

                    foreach (PositionMaintenanceQualifications suppliedQualifications in positionMaintenanceModels
                        .Qualifications)
                    {

                        // Reset for each entry, so one entry's relation does not carry over into
                        // the next.
                        HREntityQualificationRel qualRel = null;

                        JToken qualToken = request.SelectToken("qualifications");

                        if (qualToken != null && qualToken.Type != JTokenType.Null)
                        {
                            JToken qualTokenID = qualToken[i].SelectToken("hrEntityQualificationRelationshipID");
                            if (qualTokenID != null && qualTokenID.Type != JTokenType.Null)
                            {
                                // A present ID below 1, such as 0, returns at once with a "not
                                // found" rule.
                                if (suppliedQualifications.HREntityQualificationRelationshipID < 1)
                                {
                                    var property = HREntityQualificationRel.HREntityQualificationRelIDProperty;

                                    rules.Add(new PropertyRulesCollectionModel()
                                    {
                                        PropertyName = property.Name,
                                        PropertyFriendlyName = property.FriendlyName,
                                        ErrorRulesCollection = new List<IBusinessRuleModel>()
                                {
                                    new BusinessRuleModel()
                                    {
                                        Message = $"{property.FriendlyName} not found"
                                    }
                                }
                                    });

                                    return result;
                                }
                                else
                                {
                                    // Looks the ID up among the entity's loaded qualification
                                    // relations. No match returns with the same rule.
                                    qualRel = positionMaintenanceHeader.HREntityQualificationRelItems.GetByKey(suppliedQualifications.HREntityQualificationRelationshipID);
                                    if (qualRel == null)
                                    {
                                        var property = HREntityQualificationRel.HREntityQualificationRelIDProperty;

                                        rules.Add(new PropertyRulesCollectionModel()
                                        {
                                            PropertyName = property.Name,
                                            PropertyFriendlyName = property.FriendlyName,
                                            ErrorRulesCollection = new List<IBusinessRuleModel>()
                                    {
                                        new BusinessRuleModel()
                                        {
                                            Message = $"{property.FriendlyName} not found"
                                        }
                                    }
                                        });

                                        return result;
                                    }
                                }



                            }

                            else //Add New
                            {
                                // A new relation with the owning entity's ID.
                                qualRel = positionMaintenanceHeader.HREntityQualificationRelItems.AddNew();
                                qualRel.HREntityID = positionMaintenanceHeader.HREntityID;
                            }

                        }

                        // The qualification subject comes from the qualification dictionary. The
                        // type lookup is used only to refresh the entry.
                        var qualSubject = VIP.Base.BaseBO.EmployeeTransaction.StaticCSLAObjects.QualificationDictionaryParameters.GetByKeyOrCode(suppliedQualifications.QualificationID, suppliedQualifications.Qualification, QualificationDictionary.CodeProperty.Name);
                        var qualificationTypes = VIP.Base.BaseBO.EmployeeTransaction.StaticCSLAObjects.QualificationTypeParameters.GetByKeyOrCode(suppliedQualifications.QualificationTypeID, suppliedQualifications.QualificationType, QualificationType.CodeProperty.Name);


                        // No field of qualRel is set from the type; it only updates the entry's
                        // type ID and code.
                        if (qualificationTypes != null)
                        {
                            suppliedQualifications.QualificationTypeID = qualificationTypes.QualificationTypeID;
                            suppliedQualifications.QualificationType = qualificationTypes.Code;
                        }

                        if (qualSubject != null)
                        {
                            qualRel.QualificationID = qualSubject.QualificationDictionaryID;
                            suppliedQualifications.QualificationID = qualSubject.QualificationDictionaryID;
                            suppliedQualifications.Qualification = qualSubject.Code;
                        }


                        // The points rule: a present value above zero is copied from the model,
                        // and a present value of zero or less stores 0 on both the relation and
                        // the entry. Example: points -5 becomes 0, points 3 stays 3, and an absent
                        // key leaves the stored points unchanged.
                        JToken pointsToken = qualToken[i].SelectToken("points");


                        if (pointsToken != null)
                        {
                            if (pointsToken.Value<int>() > 0)
                            {
                                qualRel.Points = suppliedQualifications.Points;
                            }
                            else
                            {
                                qualRel.Points = suppliedQualifications.Points = 0;
                            }
                        }

                        // Essential is copied only when its key was sent for this entry.
                        JToken essentialToken = qualToken[i].SelectToken("essential");


                        if (essentialToken != null)
                        {
                            qualRel.Essential = suppliedQualifications.Essential;
                        }


                        i++;
                        position.Qualifications.Add(suppliedQualifications);
                        qualRel = null;


                    }
                }



                // The affiliation relations are loaded before the count check, so they are fetched
                // even when no entries were supplied.
                positionMaintenanceHeader.FetchHREntityAffiliationsMemRelItems();

                if (positionMaintenanceModels.AffiliationsAndMemberships != null && positionMaintenanceModels.AffiliationsAndMemberships.Count > 0)
                {
                    int i = 0;
                    foreach (PositionMaintenanceAffiliationsMemberships suppliedAffiliationAndMemeberships in
                            positionMaintenanceModels.AffiliationsAndMemberships)
                    {
                        HREntityAffiliationsMemRel affMemRel = null;




                        JToken affMemToken = request.SelectToken("affiliationsAndMemberships");


                        if (affMemToken != null && affMemToken.Type != JTokenType.Null)
                        {

                            // The same update-or-insert decision, based on whether
                            // hrEntityAffiliationsMemRelationshipID appears in this entry.
                            JToken affMemTokenTokenID = affMemToken[i].SelectToken("hrEntityAffiliationsMemRelationshipID");
                            if (affMemTokenTokenID != null && affMemTokenTokenID.Type != JTokenType.Null)
                            {
                                // An ID below 1 ends the call with a "not found" rule.
                                if (suppliedAffiliationAndMemeberships.HREntityAffiliationsMemRelationshipID < 1)
                                {
                                    var property = HREntityAffiliationsMemRel.HREntityAffiliationsMemRelIDProperty;

                                    rules.Add(new PropertyRulesCollectionModel()
                                    {
                                        PropertyName = property.Name,
                                        PropertyFriendlyName = property.FriendlyName,
                                        ErrorRulesCollection = new List<IBusinessRuleModel>()
                                {
                                    new BusinessRuleModel()
                                    {
                                        Message = $"{property.FriendlyName} not found"
                                    }
                                }
                                    });

                                    return result;
                                }
                                else
                                {
                                    // An ID that is not among the loaded affiliation relations
                                    // also ends the call.
                                    affMemRel = positionMaintenanceHeader.HREntityAffiliationsMemRelItems.GetByKey(suppliedAffiliationAndMemeberships.HREntityAffiliationsMemRelationshipID);
                                    if (affMemRel == null)
                                    {
                                        var property = HREntityAffiliationsMemRel.HREntityAffiliationsMemRelIDProperty;

                                        rules.Add(new PropertyRulesCollectionModel()
                                        {
                                            PropertyName = property.Name,
                                            PropertyFriendlyName = property.FriendlyName,
                                            ErrorRulesCollection = new List<IBusinessRuleModel>()
                                    {
                                        new BusinessRuleModel()
                                        {
                                            Message = $"{property.FriendlyName} not found"
                                        }
                                    }
                                        });

                                        return result;
                                    }
                                }



                            }
                            else //Add New
                            {
                                affMemRel = positionMaintenanceHeader.HREntityAffiliationsMemRelItems.AddNew();
                                affMemRel.HREntityID = positionMaintenanceHeader.HREntityID;
                            }



                            // In this section the lookups, every assignment and the echo all sit
                            // inside the token check. An entry is applied only when
                            // affiliationsAndMemberships is present in the raw JSON.
                            var affiliationsMemberships = VIP.Base.BaseBO.EmployeeTransaction.StaticCSLAObjects.AffiliationsMembershipBodyParameters.GetByKeyOrCode(suppliedAffiliationAndMemeberships.AffiliationsMembershipBodyID, suppliedAffiliationAndMemeberships.AffiliationsMembershipBody, AffiliationsMembershipBody.CodeProperty.Name);
                            var affiliationsMembershipsType = VIP.Base.BaseBO.EmployeeTransaction.StaticCSLAObjects.AffiliationsMembershipTypeParameters.GetByKeyOrCode(suppliedAffiliationAndMemeberships.AffiliationsMembershipTypeID, suppliedAffiliationAndMemeberships.AffiliationsMembershipType, AffiliationsMembershipType.CodeProperty.Name);

                            // Points use the same rule as qualifications: a value above zero is
                            // kept, and zero or below becomes 0 on both sides.
                            JToken pointsToken = affMemToken[i].SelectToken("points");


                            if (pointsToken != null)
                            {
                                if (pointsToken.Value<int>() > 0)
                                {
                                    affMemRel.Points = suppliedAffiliationAndMemeberships.Points;
                                }
                                else
                                {
                                    affMemRel.Points = suppliedAffiliationAndMemeberships.Points = 0;
                                }
                            }

                            JToken essentialToken = affMemToken[i].SelectToken("essential");


                            if (essentialToken != null)
                            {
                                affMemRel.Essential = suppliedAffiliationAndMemeberships.Essential;
                            }

                            // The membership type is only echoed back; the relation stores the
                            // membership body.
                            if (affiliationsMembershipsType != null)
                            {
                                suppliedAffiliationAndMemeberships.AffiliationsMembershipType = affiliationsMembershipsType.Code;
                                suppliedAffiliationAndMemeberships.AffiliationsMembershipTypeID = affiliationsMembershipsType.AffiliationsMembershipTypeID;
                            }

                            if (affiliationsMemberships != null)
                            {
                                affMemRel.AffiliationsMembershipBodyID = affiliationsMemberships.AffiliationsMembershipBodyID;
                                suppliedAffiliationAndMemeberships.AffiliationsMembershipBodyID = affiliationsMemberships.AffiliationsMembershipBodyID;
                                suppliedAffiliationAndMemeberships.AffiliationsMembershipBody = affiliationsMemberships.Code;
                            }

                            i++;
                            position.AffiliationsAndMemberships.Add(suppliedAffiliationAndMemeberships);
                        }
                        affMemRel = null;
                    }
                }

                // Experience relations are also loaded before the count check.
                positionMaintenanceHeader.FetchHREntityExperienceRelItems();

                if (positionMaintenanceModels.Experience != null && positionMaintenanceModels.Experience.Count > 0)
                {
                    int i = 0;
                    foreach (PositionMaintenanceExperience suppliedExperience in positionMaintenanceModels.Experience)
                    {
                        HREntityExperienceRel expRel = null;

                        JToken expToken = request.SelectToken("experience");


                        if (expToken != null && expToken.Type != JTokenType.Null)
                        {

                            // A present hrEntityExperienceRelationshipID updates the loaded
                            // relation with that ID; without the key, a new relation is added.
                            JToken expTokenID = expToken[i].SelectToken("hrEntityExperienceRelationshipID");
                            if (expTokenID != null && expTokenID.Type != JTokenType.Null)
                            {
                                if (suppliedExperience.HREntityExperienceRelationshipID < 1)
                                {
                                    var property = HREntityExperienceRel.HREntityExperienceRelIDProperty;

                                    rules.Add(new PropertyRulesCollectionModel()
                                    {
                                        PropertyName = property.Name,
                                        PropertyFriendlyName = property.FriendlyName,
                                        ErrorRulesCollection = new List<IBusinessRuleModel>()
                                {
                                    new BusinessRuleModel()
                                    {
                                        Message = $"{property.FriendlyName} not found"
                                    }
                                }
                                    });

                                    return result;
                                }
                                else
                                {
                                    expRel = positionMaintenanceHeader.HREntityExperienceRelItems.GetByKey(suppliedExperience.HREntityExperienceRelationshipID);
                                    if (expRel == null)
                                    {
                                        var property = HREntityExperienceRel.HREntityExperienceRelIDProperty;

                                        rules.Add(new PropertyRulesCollectionModel()
                                        {
                                            PropertyName = property.Name,
                                            PropertyFriendlyName = property.FriendlyName,
                                            ErrorRulesCollection = new List<IBusinessRuleModel>()
                                    {
                                        new BusinessRuleModel()
                                        {
                                            Message = $"{property.FriendlyName} not found"
                                        }
                                    }
                                        });

                                        return result;
                                    }
                                }



                            }
                            else //Add New
                            {
                                expRel = positionMaintenanceHeader.HREntityExperienceRelItems.AddNew();
                                expRel.HREntityID = positionMaintenanceHeader.HREntityID;
                            }
                        }

                        // The experience and experience-gained lookups are both stored on the
                        // relation when they resolve.
                        var experiences = VIP.Base.BaseBO.EmployeeTransaction.StaticCSLAObjects.ExperienceParameters.GetByKeyOrCode(suppliedExperience.ExperienceID, suppliedExperience.Experience, Experience.CodeProperty.Name);
                        var experienceGained = VIP.Base.BaseBO.EmployeeTransaction.StaticCSLAObjects.ExperienceGainedParameters.GetByKeyOrCode(suppliedExperience.ExperienceGainedID, suppliedExperience.ExperienceGained, ExperienceGained.CodeProperty.Name);

                        // Duration is read as a float, so a fraction such as 0.5 passes the
                        // above-zero test and is copied. A value of 0 or below stores 0 on both
                        // the relation and the entry.
                        JToken durationYearsToken = expToken[i].SelectToken("durationYears");


                        if (durationYearsToken != null)
                        {
                            if (durationYearsToken.Value<float>() > 0)
                            {
                                expRel.DurationYears = suppliedExperience.DurationYears;
                            }
                            else
                            {
                                expRel.DurationYears = suppliedExperience.DurationYears = 0;
                            }
                        }

                        // Essential is copied only when its key was sent.
                        JToken essentialToken = expToken[i].SelectToken("essential");


                        if (essentialToken != null)
                        {
                            expRel.Essential = suppliedExperience.Essential;
                        }

                        if (experiences != null)
                        {
                            expRel.ExperienceID = experiences.ExperienceID;
                            suppliedExperience.ExperienceID = experiences.ExperienceID;
                            suppliedExperience.Experience = experiences.Code;
                        }

                        if (experienceGained != null)
                        {
                            expRel.ExperienceGainedID = experienceGained.ExperienceGainedID;
                            suppliedExperience.ExperienceGainedID = experienceGained.ExperienceGainedID;
                            suppliedExperience.ExperienceGained = experienceGained.Code;
                        }

                        i++;
                        position.Experience.Add(suppliedExperience);
                        expRel = null;
                    }
                }

                // Training relations are loaded before the count check, as for experience.
                positionMaintenanceHeader.FetchHREntityTrainingDictionaryRelItems();

                if (positionMaintenanceModels.Training != null && positionMaintenanceModels.Training.Count > 0)
                {
                    int i = 0;
                    foreach (PositionMaintenanceTraining suppliedTraining in positionMaintenanceModels.Training)
                    {
                        HREntityTrainingDictionaryRel trainingRel = null;

                        JToken trainingToken = request.SelectToken("training");


                        if (trainingToken != null && trainingToken.Type != JTokenType.Null)
                        {

                            // A present relationship ID updates the matching loaded relation;
                            // without the key, a new relation is added for this entity.
                            JToken trainingTokenID = trainingToken[i].SelectToken("hrEntityTrainingDictionaryRelationshipID");
                            if (trainingTokenID != null && trainingTokenID.Type != JTokenType.Null)
                            {
                                if (suppliedTraining.HREntityTrainingDictionaryRelationshipID < 1)
                                {
                                    var property = HREntityTrainingDictionaryRel.HREntityTrainingDictionaryRelIDProperty;

                                    rules.Add(new PropertyRulesCollectionModel()
                                    {
                                        PropertyName = property.Name,
                                        PropertyFriendlyName = property.FriendlyName,
                                        ErrorRulesCollection = new List<IBusinessRuleModel>()
                                {
                                    new BusinessRuleModel()
                                    {
                                        Message = $"{property.FriendlyName} not found"
                                    }
                                }
                                    });

                                    return result;
                                }
                                else
                                {
                                    trainingRel = positionMaintenanceHeader.HREntityTrainingDictionaryRelItems.GetByKey(suppliedTraining.HREntityTrainingDictionaryRelationshipID);
                                    if (trainingRel == null)
                                    {
                                        var property = HREntityTrainingDictionaryRel.HREntityTrainingDictionaryRelIDProperty;

                                        rules.Add(new PropertyRulesCollectionModel()
                                        {
                                            PropertyName = property.Name,
                                            PropertyFriendlyName = property.FriendlyName,
                                            ErrorRulesCollection = new List<IBusinessRuleModel>()
                                    {
                                        new BusinessRuleModel()
                                        {
                                            Message = $"{property.FriendlyName} not found"
                                        }
                                    }
                                        });

                                        return result;
                                    }
                                }



                            }
                            else //Add New
                            {
                                trainingRel = positionMaintenanceHeader.HREntityTrainingDictionaryRelItems.AddNew();
                                trainingRel.HREntityID = positionMaintenanceHeader.HREntityID;
                            }
                        }

                        // The training dictionary entry is stored on the relation. The training
                        // type only refreshes the entry.
                        var trainingDictionaries = VIP.Base.BaseBO.EmployeeTransaction.StaticCSLAObjects.TrainingDictionaryParameters.GetByKeyOrCode(suppliedTraining.TrainingDictionaryID, suppliedTraining.TrainingDictionary, TrainingDictionary.CodeProperty.Name);
                        var trainingtype = VIP.Base.BaseBO.EmployeeTransaction.StaticCSLAObjects.TrainingTypeParameters.GetByKeyOrCode(suppliedTraining.TrainingTypeID, suppliedTraining.TrainingType, TrainingType.CodeProperty.Name);

                        // Points follow the same rule: above zero is kept, zero or less becomes 0.
                        JToken pointsToken = trainingToken[i].SelectToken("points");


                        if (pointsToken != null)
                        {
                            if (pointsToken.Value<int>() > 0)
                            {
                                trainingRel.Points = suppliedTraining.Points;
                            }
                            else
                            {
                                trainingRel.Points = suppliedTraining.Points = 0;
                            }
                        }

                        JToken essentialToken = trainingToken[i].SelectToken("essential");


                        if (essentialToken != null)
                        {
                            trainingRel.Essential = suppliedTraining.Essential;
                        }

                        // The type changes only the entry's TrainingTypeID and TrainingType.
                        if (trainingtype != null)
                        {
                            suppliedTraining.TrainingTypeID = trainingtype.TrainingTypeID;
                            suppliedTraining.TrainingType = trainingtype.Code;
                        }

                        if (trainingDictionaries != null)
                        {
                            trainingRel.TrainingDictionaryID = trainingDictionaries.TrainingDictionaryID;
                            suppliedTraining.TrainingDictionaryID = trainingDictionaries.TrainingDictionaryID;
                            suppliedTraining.TrainingDictionary = trainingDictionaries.Code;
                        }

                        i++;
                        position.Training.Add(suppliedTraining);
                        trainingRel = null;
                    }
                }

                // Prior learning loads its relations only when entries were supplied.
                if (positionMaintenanceModels.PriorLearning != null && positionMaintenanceModels.PriorLearning.Count > 0)
                {
                    positionMaintenanceHeader.FetchHREntityPriorLearningRelItems();

                    int i = 0;
                    foreach (PositionMaintenancePriorLearning suppliedPriorLearning in positionMaintenanceModels
                        .PriorLearning)
                    {
                        HREntityPriorLearningRel priorLearningrel = null;

                        JToken priorLearningToken = request.SelectToken("priorLearning");


                        if (priorLearningToken != null && priorLearningToken.Type != JTokenType.Null)
                        {

                            // A present hrEntityPriorLearningRelationshipID selects an existing
                            // relation; a bad or unknown ID ends the call.
                            JToken priorLearningTokenID = priorLearningToken[i]
                                .SelectToken("hrEntityPriorLearningRelationshipID");
                            if (priorLearningTokenID != null && priorLearningTokenID.Type != JTokenType.Null)
                            {
                                if (suppliedPriorLearning.HREntityPriorLearningRelationshipID < 1)
                                {
                                    var property = HREntityPriorLearningRel.HREntityPriorLearningRelIDProperty;

                                    rules.Add(new PropertyRulesCollectionModel()
                                    {
                                        PropertyName = property.Name,
                                        PropertyFriendlyName = property.FriendlyName,
                                        ErrorRulesCollection = new List<IBusinessRuleModel>()
                                {
                                    new BusinessRuleModel()
                                    {
                                        Message = $"{property.FriendlyName} not found"
                                    }
                                }
                                    });

                                    return result;
                                }
                                else
                                {
                                    priorLearningrel = positionMaintenanceHeader.HREntityPriorLearningRelItems
                                        .GetByKey(suppliedPriorLearning.HREntityPriorLearningRelationshipID);
                                    if (priorLearningrel == null)
                                    {
                                        var property = HREntityPriorLearningRel.HREntityPriorLearningRelIDProperty;

                                        rules.Add(new PropertyRulesCollectionModel()
                                        {
                                            PropertyName = property.Name,
                                            PropertyFriendlyName = property.FriendlyName,
                                            ErrorRulesCollection = new List<IBusinessRuleModel>()
                                    {
                                        new BusinessRuleModel()
                                        {
                                            Message = $"{property.FriendlyName} not found"
                                        }
                                    }
                                        });

                                        return result;
                                    }
                                }



                            }
                            else //Add New
                            {
                                priorLearningrel = positionMaintenanceHeader.HREntityPriorLearningRelItems.AddNew();
                                priorLearningrel.HREntityID = positionMaintenanceHeader.HREntityID;
                            }
                        }

                        var priorLearningDictionaries = VIP.Base.BaseBO.EmployeeTransaction.StaticCSLAObjects.PriorLearningDictionaryParameters.GetByKeyOrCode(suppliedPriorLearning.PriorLearningDictionaryID, suppliedPriorLearning.PriorLearningDictionary, PriorLearningDictionary.CodeProperty.Name);
                        // The prior-learning type is matched using the entry's
                        // PriorLearningTypeDisplayMember as the code, and the resolved code is
                        // written back into that same field.
                        var priorLearningType = VIP.Base.BaseBO.EmployeeTransaction.StaticCSLAObjects.PriorLearningTypeParameters.GetByKeyOrCode(suppliedPriorLearning.PriorLearningTypeID, suppliedPriorLearning.PriorLearningTypeDisplayMember, PriorLearningType.CodeProperty.Name);


                        // Points follow the shared rule: above zero is kept, zero or less is
                        // stored as 0.
                        JToken pointsToken = priorLearningToken[i].SelectToken("points");


                        if (pointsToken != null)
                        {
                            if (pointsToken.Value<int>() > 0)
                            {
                                priorLearningrel.Points = suppliedPriorLearning.Points;
                            }
                            else
                            {
                                priorLearningrel.Points = suppliedPriorLearning.Points = 0;
                            }
                        }

                        JToken essentialToken = priorLearningToken[i].SelectToken("essential");


                        if (essentialToken != null)
                        {
                            priorLearningrel.Essential = suppliedPriorLearning.Essential;
                        }

                        if (priorLearningType != null)
                        {
                            suppliedPriorLearning.PriorLearningTypeID = priorLearningType.PriorLearningTypeID;
                            suppliedPriorLearning.PriorLearningTypeDisplayMember = priorLearningType.Code;
                        }

                        // The dictionary ID goes onto the relation, and both ID and code go back
                        // into the entry.
                        if (priorLearningDictionaries != null)
                        {
                            priorLearningrel.PriorLearningDictionaryID =
                                priorLearningDictionaries.PriorLearningDictionaryID;
                            suppliedPriorLearning.PriorLearningDictionary = priorLearningDictionaries.Code;
                            suppliedPriorLearning.PriorLearningDictionaryID =
                                priorLearningDictionaries.PriorLearningDictionaryID;
                        }

                        i++;
                        position.PriorLearning.Add(suppliedPriorLearning);
                        priorLearningrel = null;
                    }
                }

                //update or add skills relationships
                if (positionMaintenanceModels.Skills != null && positionMaintenanceModels.Skills.Count > 0)
                {
                    // skillRel, skillObj and skillTypeObj are declared outside the loop and are
                    // not reset between entries.
                    int i = 0;
                    HREntitySkillRel skillRel = null;
                    VIP.Base.BaseBO.Job.ReadOnly.Skill skillObj = null;
                    VIP.Base.BaseBO.Job.ReadOnly.SkillType skillTypeObj = null;
                    foreach (PositionMantainanceSkills suppliedSkills in positionMaintenanceModels.Skills)
                    {
                        JToken skillsToken = request.SelectToken("skills");


                        if (skillsToken != null && skillsToken.Type != JTokenType.Null)
                        {
                            // An entry carrying hrEntitySkillsRelationshipID updates that
                            // relation; any other entry adds a new one.
                            JToken skillsTokenID = skillsToken[i].SelectToken("hrEntitySkillsRelationshipID");
                            if (skillsTokenID != null && skillsTokenID.Type != JTokenType.Null)
                            {
                                // Here an ID below 1 returns with the "is missing or invalid"
                                // message.
                                if (suppliedSkills.HREntitySkillsRelationshipID < 1)
                                {
                                    var property = HREntitySkillRel.HREntitySkillRelIDProperty;

                                    rules.Add(new PropertyRulesCollectionModel()
                                    {
                                        PropertyName = property.Name,
                                        PropertyFriendlyName = property.FriendlyName,
                                        ErrorRulesCollection = new List<IBusinessRuleModel>()
                                {
                                    new BusinessRuleModel()
                                    {
                                        Message = $"{property.FriendlyName} is missing or invalid"
                                    }
                                }
                                    });

                                    return result;
                                }
                                else
                                {
                                    skillRel = positionMaintenanceHeader.HREntitySkillRelItems.GetByKey(suppliedSkills.HREntitySkillsRelationshipID);
                                    if (skillRel == null)
                                    {
                                        var property = HREntitySkillRel.HREntitySkillRelIDProperty;

                                        rules.Add(new PropertyRulesCollectionModel()
                                        {
                                            PropertyName = property.Name,
                                            PropertyFriendlyName = property.FriendlyName,
                                            ErrorRulesCollection = new List<IBusinessRuleModel>()
                                    {
                                        new BusinessRuleModel()
                                        {
                                            Message = $"{property.FriendlyName} is missing or invalid"
                                        }
                                    }
                                        });

                                        return result;
                                    }
                                }

                            }
                            else //Add New
                            {
                                skillRel = positionMaintenanceHeader.HREntitySkillRelItems.AddNew();
                                skillRel.HREntityID = positionMaintenanceHeader.HREntityID;
                            }
                            // The skill is resolved first, because its SkillTypeID, when the skill
                            // is found, becomes the key for the skill-type lookup; otherwise that
                            // key is null and only the entry's SkillsType code is passed. Example:
                            // a skill resolving with SkillTypeID 4 looks up the type with key 4
                            // alongside the SkillsType sent.
                            skillObj = VIP.Base.BaseBO.Job.StaticCSLAObjects.SkillParameters.GetByKeyOrCode(suppliedSkills.SkillID, suppliedSkills.Skill, Skill.CodeProperty.Name);

                           skillTypeObj = VIP.Base.BaseBO.Job.StaticCSLAObjects.SkillTypeParameters.GetByKeyOrCode(skillObj?.SkillTypeID, suppliedSkills.SkillsType, SkillType.CodeProperty.Name);

                            if (skillObj != null)
                            {
                                skillRel.SkillID = skillObj.SkillID;
                                suppliedSkills.SkillID = skillObj.SkillID;
                                suppliedSkills.Skill = skillObj.Code;
                            }

                            // The skill type only refreshes the entry's SkillsType text.
                            if (skillTypeObj != null)
                            {
                                suppliedSkills.SkillsType = skillTypeObj.Code;
                            }

                            

                            // The occupation-critical flag is written only when its key is present
                            // in this entry.
                            JToken skillToken = skillsToken[i].SelectToken("occupationCriticalSkillFlag");


                            if (skillToken != null)
                            {
                                skillRel.OccupationCriticalSkillFlag = suppliedSkills.OccupationCriticalSkillFlag;
                            }

                            // In this section the index, the lookups and the echo all advance
                            // inside the token check.
                            i++;
                            position.Skills.Add(suppliedSkills);
                        }
                    }
                }

                // Tasks use the ID-keyed update-or-insert pattern, with a new relation for each
                // entry that sends no relationship ID.
                if (positionMaintenanceModels.Task != null && positionMaintenanceModels.Task.Count > 0)
                {
                    int i = 0;
                    foreach (PositionMantainanceTask suppliedTasks in positionMaintenanceModels.Task)
                    {
                        HREntityTaskRel taskRel = null;
                        JToken taskToken = request.SelectToken("task");


                        if (taskToken != null && taskToken.Type != JTokenType.Null)
                        {

                            // A present hrEntityTaskRelationshipID must be 1 or more and must
                            // match a loaded relation, or the call ends.
                            JToken taskTokenID = taskToken[i].SelectToken("hrEntityTaskRelationshipID");
                            if (taskTokenID != null && taskTokenID.Type != JTokenType.Null)
                            {
                                if (suppliedTasks.HREntityTaskRelationshipID < 1)
                                {
                                    var property = HREntityTaskRel.HREntityTaskRelIDProperty;

                                    rules.Add(new PropertyRulesCollectionModel()
                                    {
                                        PropertyName = property.Name,
                                        PropertyFriendlyName = property.FriendlyName,
                                        ErrorRulesCollection = new List<IBusinessRuleModel>()
                                {
                                    new BusinessRuleModel()
                                    {
                                        Message = $"{property.FriendlyName} not found"
                                    }
                                }
                                    });

                                    return result;
                                }
                                else
                                {
                                    taskRel = positionMaintenanceHeader.HREntityTaskRelItems.GetByKey(suppliedTasks.HREntityTaskRelationshipID);
                                    if (taskRel == null)
                                    {
                                        var property = HREntityTaskRel.HREntityTaskRelIDProperty;

                                        rules.Add(new PropertyRulesCollectionModel()
                                        {
                                            PropertyName = property.Name,
                                            PropertyFriendlyName = property.FriendlyName,
                                            ErrorRulesCollection = new List<IBusinessRuleModel>()
                                    {
                                        new BusinessRuleModel()
                                        {
                                            Message = $"{property.FriendlyName} not found"
                                        }
                                    }
                                        });

                                        return result;
                                    }
                                }

                            }
                            else //Add New
                            {
                                taskRel = positionMaintenanceHeader.HREntityTaskRelItems.AddNew();
                                taskRel.HREntityID = positionMaintenanceHeader.HREntityID;
                            }
                        }
                        // The task lookup writes TaskID onto the relation and refreshes only the
                        // entry's Task code.
                        VIP.Base.BaseBO.Job.ReadOnly.Task taskObj = VIP.Base.BaseBO.Job.StaticCSLAObjects.TaskParameters.GetByKeyOrCode(suppliedTasks.TaskID, suppliedTasks.Task, VIP.Base.BaseBO.Job.Task.CodeProperty.Name);

                        if (taskObj != null)
                        {
                            taskRel.TaskID = taskObj.TaskID;
                            suppliedTasks.Task = taskObj.Code;
                        }

                        // The same points rule, written here as two statements: above zero is
                        // kept, zero or less becomes 0 on both the relation and the entry.
                        JToken pointsToken = taskToken[i].SelectToken("points");


                        if (pointsToken != null)
                        {
                            if (pointsToken.Value<int>() > 0)
                            {
                                taskRel.Points = suppliedTasks.Points;
                            }
                            else
                            {
                                taskRel.Points = 0;
                                suppliedTasks.Points = 0;
                            }
                        }

                        // Essential is copied only when the key was sent.
                        JToken essentialToken = taskToken[i].SelectToken("essential");


                        if (essentialToken != null)
                        {
                            taskRel.Essential = suppliedTasks.Essential;
                        }

                        i++;
                        position.Task.Add(suppliedTasks);
                        taskRel = null;
                    }
                }
                // ItemIssuedRel and the two lookup holders live outside the loop.
                if (positionMaintenanceModels.ItemsIssued != null && positionMaintenanceModels.ItemsIssued.Count > 0)
                {
                    HREntityItemsIssuedRel ItemIssuedRel = null;
                    VIP.Base.BaseBO.EmployeeTransaction.ReadOnly.ItemsIssued itemIssued = null;
                    VIP.Base.BaseBO.EmployeeTransaction.ReadOnly.ItemsIssuedType itemTypeIssued = null;
                    int i = 0;
                    foreach (PositionMantainanceItemsIssued suppliedItemsIssued in positionMaintenanceModels
                        .ItemsIssued)
                    {
                        JToken itemsIssuedToken = request.SelectToken("itemsIssued");


                        if (itemsIssuedToken != null && itemsIssuedToken.Type != JTokenType.Null)
                        {

                            // A present relationship ID selects the loaded item relation; without
                            // the key, a new relation is added for this entity.
                            JToken itemsIssuedTokenID =
                                itemsIssuedToken[i].SelectToken("hrEntityItemsIssuedRelationshipID");
                            if (itemsIssuedTokenID != null && itemsIssuedTokenID.Type != JTokenType.Null)
                            {
                                if (suppliedItemsIssued.HREntityItemsIssuedRelationshipID < 1)
                                {
                                    var property = HREntityItemsIssuedRel.HREntityItemsIssuedRelIDProperty;

                                    rules.Add(new PropertyRulesCollectionModel()
                                    {
                                        PropertyName = property.Name,
                                        PropertyFriendlyName = property.FriendlyName,
                                        ErrorRulesCollection = new List<IBusinessRuleModel>()
                                {
                                    new BusinessRuleModel()
                                    {
                                        Message = $"{property.FriendlyName} is missing or invalid"
                                    }
                                }
                                    });

                                    return result;
                                }
                                else
                                {
                                    ItemIssuedRel =
                                        positionMaintenanceHeader.HREntityItemsIssuedRelItems.GetByKey(suppliedItemsIssued.HREntityItemsIssuedRelationshipID);
                                    if (ItemIssuedRel == null)
                                    {
                                        var property = HREntityItemsIssuedRel.HREntityItemsIssuedRelIDProperty;

                                        rules.Add(new PropertyRulesCollectionModel()
                                        {
                                            PropertyName = property.Name,
                                            PropertyFriendlyName = property.FriendlyName,
                                            ErrorRulesCollection = new List<IBusinessRuleModel>()
                                    {
                                        new BusinessRuleModel()
                                        {
                                            Message = $"{property.FriendlyName} is missing or invalid"
                                        }
                                    }
                                        });

                                        return result;
                                    }
                                }

                            }
                            else //Add New
                            {
                                ItemIssuedRel = positionMaintenanceHeader.HREntityItemsIssuedRelItems.AddNew();
                                ItemIssuedRel.HREntityID = positionMaintenanceHeader.HREntityID;
                            }
                        }

                        // The item is matched using DescriptionOfItem as its code. The type lookup
                        // names its code column with the literal "Code".
                        itemIssued = VIP.Base.BaseBO.EmployeeTransaction.StaticCSLAObjects.ItemsIssuedParameters.GetByKeyOrCode(suppliedItemsIssued.ItemIssuedID, suppliedItemsIssued.DescriptionOfItem, ItemsIssued.CodeProperty.Name);
                        itemTypeIssued = VIP.Base.BaseBO.EmployeeTransaction.StaticCSLAObjects.ItemsIssuedTypeParameters.GetByKeyOrCode(suppliedItemsIssued.ItemsIssuedTypeID, suppliedItemsIssued.ItemsIssuedType,"Code");

                        if (itemIssued != null)
                        {
                            ItemIssuedRel.ItemsIssuedID = itemIssued.ItemsIssuedID;
                            suppliedItemsIssued.ItemIssuedID = itemIssued.ItemsIssuedID;
                            suppliedItemsIssued.DescriptionOfItem = itemIssued.Code;
                        }


                        // Quantity is copied only when BaseUtil.HasValidValue accepts the model's
                        // value.
                        if (VIP.Base.BaseCsla.BaseUtil.HasValidValue(suppliedItemsIssued.Quantity))
                        {
                                ItemIssuedRel.Quantity = suppliedItemsIssued.Quantity;
                        }

                        // The return flag is copied when its key was sent, and the next check also
                        // writes it whenever the model value is true. A false value is therefore
                        // written only when the key was sent.
                        JToken itemReturnToken = itemsIssuedToken[i].SelectToken("itemMustBeReturned");


                        if (itemReturnToken != null)
                        {
                            ItemIssuedRel.ItemMustBeReturned = suppliedItemsIssued.ItemMustBeReturned;
                        }

                        if (suppliedItemsIssued.ItemMustBeReturned)
                        {
                            ItemIssuedRel.ItemMustBeReturned = suppliedItemsIssued.ItemMustBeReturned;
                        }

                        // ItemReturnString feeds ToBeReturned, and ToBeIssued is copied as it is.
                        // Empty strings never overwrite stored text.
                        if (!String.IsNullOrEmpty(suppliedItemsIssued.ItemReturnString))
                        {
                            ItemIssuedRel.ToBeReturned = suppliedItemsIssued.ItemReturnString;
                        }

                        if (!String.IsNullOrEmpty(suppliedItemsIssued.ToBeIssued))
                        {
                            ItemIssuedRel.ToBeIssued = suppliedItemsIssued.ToBeIssued;
                        }

                        // The item type only refreshes the entry's type ID and code.
                        if (itemTypeIssued != null)
                        {
                            suppliedItemsIssued.ItemsIssuedTypeID = itemTypeIssued.ItemsIssuedTypeID;
                            suppliedItemsIssued.ItemsIssuedType = itemTypeIssued.Code;
                        }

                        i++;
                        position.ItemsIssued.Add(suppliedItemsIssued);
                    }
                }



                // Equity information is one record per entity: the first item with the entity's ID
                // is updated, or a new item is added when there is none.
                JToken equityInfoToken = request.SelectToken("equityInformation");


                if (equityInfoToken != null && equityInfoToken.Type != JTokenType.Null)
                {
                    var equityInfoRel = positionMaintenanceHeader.HREntityEquityInformationItems.Where(x =>
                        x.HREntityID == positionMaintenanceHeader.HREntityID).FirstOrDefault();


                    // All equity lookups read positionMaintenanceModels.EquityInformation, so that
                    // object must be non-null once the key is present.
                    var occupationalCategoryType = VIP.Base.BaseBO.SkillsEquity.StaticCSLAObjects.OccupationalCategoryTypeParameters.GetByKeyOrCode(positionMaintenanceModels.EquityInformation.OccupationalCategoryID, positionMaintenanceModels.EquityInformation.OccupationalCategory, OccupationalCategoryType.CodeProperty.Name);
                    var occupationalLevelType = VIP.Base.BaseBO.SkillsEquity.StaticCSLAObjects.OccupationalLevelTypeParameters.GetByKeyOrCode(positionMaintenanceModels.EquityInformation.OccupationallevelID, positionMaintenanceModels.EquityInformation.Occupationallevel, OccupationalLevelType.CodeProperty.Name);
                    var workPlace = VIP.Base.BaseBO.SkillsEquity.StaticCSLAObjects.WorkplaceParameters.GetByKeyOrCode(positionMaintenanceModels.EquityInformation.WorkplaceID, positionMaintenanceModels.EquityInformation.Workplace, ProvinceType.CodeProperty.Name);
                    var provinceType = VIP.Base.BaseBO.SkillsEquity.StaticCSLAObjects.ProvinceTypeParameters.GetByKeyOrCode(positionMaintenanceModels.EquityInformation.ProvinceID, positionMaintenanceModels.EquityInformation.Province, Workplace.CodeProperty.Name);
                    var equityJobFunction = VIP.Base.BaseBO.Equity.StaticCSLAObjects.EquityJobFunctionTypeParameters.GetByKeyOrCode(positionMaintenanceModels.EquityInformation.EquityJobFunctionID, positionMaintenanceModels.EquityInformation.EquityJobFunction, EquityJobFunctionType.CodeProperty.Name);
                    var equityTypeOfEmploymentType = VIP.Base.BaseBO.Equity.StaticCSLAObjects.EquityTypeOfEmploymentTypeParameters.GetByKeyOrCode(positionMaintenanceModels.EquityInformation.TypeOfEmploymentID, positionMaintenanceModels.EquityInformation.TypeOfEmployment, EquityTypeOfEmploymentType.CodeProperty.Name);
                    var disability = VIP.Base.BaseBO.Entity.StaticCSLAObjects.DisabilityTypeParameters.GetByKeyOrCode(positionMaintenanceModels.EquityInformation.DisabilityID, positionMaintenanceModels.EquityInformation.Disability, DisabilityType.CodeProperty.Name);
                    var entityEquityInformation = HREntityEquityInformation.GetItemByKeyAsync(positionMaintenanceHeader.HREntityID);

                    // A new equity item is added only when no existing item matched.
                    if (equityInfoRel == null)
                    {
                        equityInfoRel = positionMaintenanceHeader.HREntityEquityInformationItems.AddNew();
                    }

                    // Each resolved equity lookup sets the relation field and fills the response's
                    // EquityInformation with both ID and code.
                    if (occupationalCategoryType != null)
                    {
                        equityInfoRel.OccupationalCategoryTypeID = occupationalCategoryType.OccupationalCategoryTypeID;
                        position.EquityInformation.OccupationalCategoryID =
                            occupationalCategoryType.OccupationalCategoryTypeID;
                        position.EquityInformation.OccupationalCategory = occupationalCategoryType.Code;
                    }

                    if (occupationalLevelType != null)
                    {
                        equityInfoRel.OccupationalLevelTypeID = occupationalLevelType.OccupationalLevelTypeID;
                        position.EquityInformation.OccupationallevelID = occupationalLevelType.OccupationalLevelTypeID;
                        position.EquityInformation.Occupationallevel = occupationalLevelType.Code;
                    }

                    if (workPlace != null)
                    {
                        equityInfoRel.WorkplaceID = workPlace.WorkplaceID;
                        position.EquityInformation.WorkplaceID = workPlace.WorkplaceID;
                        position.EquityInformation.Workplace = workPlace.Code;
                    }

                    if (provinceType != null)
                    {
                        equityInfoRel.ProvinceTypeID = provinceType.ProvinceTypeID;
                        position.EquityInformation.ProvinceID = provinceType.ProvinceTypeID;
                        position.EquityInformation.Province = provinceType.Code;
                    }

                    if (equityJobFunction != null)
                    {
                        equityInfoRel.EquityJobFunctionTypeID = equityJobFunction.EquityJobFunctionTypeID;
                        position.EquityInformation.EquityJobFunctionID = equityJobFunction.EquityJobFunctionTypeID;
                        position.EquityInformation.EquityJobFunction = equityJobFunction.Code;
                    }

                    if (equityTypeOfEmploymentType != null)
                    {
                        equityInfoRel.EquityTypeOfEmploymentTypeID =
                            equityTypeOfEmploymentType.EquityTypeOfEmploymentTypeID;
                        position.EquityInformation.TypeOfEmploymentID =
                            equityTypeOfEmploymentType.EquityTypeOfEmploymentTypeID;
                        position.EquityInformation.TypeOfEmployment = equityTypeOfEmploymentType.Code;
                    }

                    // Gender is stored on the relation only. RacialGroup is written to both the
                    // response and the relation in one chained assignment. Empty values leave both
                    // unchanged.
                    if (!String.IsNullOrEmpty(positionMaintenanceModels.EquityInformation.Gender))
                        equityInfoRel.Gender = positionMaintenanceModels.EquityInformation.Gender;

                    if (!String.IsNullOrEmpty(positionMaintenanceModels.EquityInformation.RacialGroup))
                        position.EquityInformation.RacialGroup = equityInfoRel.RacialGroup =
                            positionMaintenanceModels.EquityInformation.RacialGroup;

                    // DesignatedEmployee is copied only when its key was sent.
                    JToken designatedEmpToken = equityInfoToken.SelectToken("designatedEmployee");


                    if (designatedEmpToken != null)
                    {
                        equityInfoRel.DesignatedEmployee = positionMaintenanceModels.EquityInformation.DesignatedEmployee;
                    }

                    JToken disabledToken = equityInfoToken.SelectToken("disabled");

                    // Disabled is copied when its key was sent, and it is echoed into the
                    // response.
                    if (disabledToken != null)
                    {
                        equityInfoRel.Disabled = positionMaintenanceModels.EquityInformation.Disabled;
                        position.EquityInformation.Disabled = positionMaintenanceModels.EquityInformation.Disabled;
                    }

                    // The model's Disabled flag, whether or not the key was sent, requires a
                    // resolvable disability type. Example: disabled true with neither a disability
                    // ID nor a code returns the message with Success false; with disabled false,
                    // any disability sent is not applied.
                    if (positionMaintenanceModels.EquityInformation.Disabled)
                    {
                        if (disability != null)
                        {
                            equityInfoRel.DisabilityTypeID = disability.DisabilityTypeID;
                            position.EquityInformation.DisabilityID = disability.DisabilityTypeID;
                            position.EquityInformation.Disability = disability.Code;
                        }
                        else
                        {
                            result.Success = false;
                            result.Message = "DisablityType must be provided since disabled is true.";
                            return result;
                        }
                    }
                }

                // Every supplied entry writes into the same skills-information item when one with
                // this entity's ID exists. In that case the last entry's resolved values win for
                // each field; if none is found, a new item is added.
                if (positionMaintenanceModels.SkillsInformation != null &&
                    positionMaintenanceModels.SkillsInformation.Count > 0)
                {
                    foreach (PositionMantainanceSkillsInformation suppliedSkillsInfo in positionMaintenanceModels
                        .SkillsInformation)
                    {
                        var skillInfoRel = positionMaintenanceHeader.HREntitySkillsInformationItems.Where(x =>
                            x.HREntityID == positionMaintenanceHeader.HREntityID).FirstOrDefault();


                        if (skillInfoRel == null)
                        {
                            skillInfoRel =
                                positionMaintenanceHeader.HREntitySkillsInformationItems.AddNew();
                        }

                        // These lookups are applied to the item only when they resolve.
                        var occupationalCategoryType = VIP.Base.BaseBO.SkillsEquity.StaticCSLAObjects.OccupationalCategoryTypeParameters.GetByKeyOrCode(suppliedSkillsInfo.OccupationalCategoryID, suppliedSkillsInfo.OccupationalCategory, OccupationalCategoryType.CodeProperty.Name);
                        var occupationalLevelTypes = VIP.Base.BaseBO.SkillsEquity.StaticCSLAObjects.OccupationalLevelTypeParameters.GetByKeyOrCode(suppliedSkillsInfo.OccupationalLevelID, suppliedSkillsInfo.OccupationalLevel, OccupationalLevelType.CodeProperty.Name);
                        var workplaceSkill = VIP.Base.BaseBO.SkillsEquity.StaticCSLAObjects.WorkplaceParameters.GetByKeyOrCode(suppliedSkillsInfo.WorkplaceID, suppliedSkillsInfo.Workplace, ProvinceType.CodeProperty.Name);
                        var provinceTypeSkill = VIP.Base.BaseBO.SkillsEquity.StaticCSLAObjects.ProvinceTypeParameters.GetByKeyOrCode(suppliedSkillsInfo.ProvinceID, suppliedSkillsInfo.Province, Workplace.CodeProperty.Name);
                        var oFOCode = VIP.Base.BaseBO.Skills.StaticCSLAObjects.OFOCodeParameters.GetByKeyOrCode(suppliedSkillsInfo.OFOCodeID, suppliedSkillsInfo.OFOCode, OFOCode.OFOCodeCodeProperty.Name);
                        var oFOCategoryType = VIP.Base.BaseBO.Skills.StaticCSLAObjects.OFOCategoryTypeParameters.GetByKeyOrCode(suppliedSkillsInfo.OFOCategoryID, suppliedSkillsInfo.OFOCategory, OFOCategoryType.OFOCategoryTypeCodeProperty.Name);
                        var skillType = VIP.Base.BaseBO.Skills.StaticCSLAObjects.ScarceSkillTypeParameters.GetByKeyOrCode(suppliedSkillsInfo.ScarceSkillsTypeID, suppliedSkillsInfo.ScarceSkillsType, ScarceSkillType.CodeProperty.Name);
                        var skillsTypeOFEmploymentType = VIP.Base.BaseBO.Skills.StaticCSLAObjects.SkillsTypeOFEmploymentTypeParameters.GetByKeyOrCode(suppliedSkillsInfo.TypeOfEmploymentID, suppliedSkillsInfo.TypeOfEmployment, SkillsTypeOFEmploymentType.CodeProperty.Name);

                        if (occupationalCategoryType != null)
                        {
                            skillInfoRel.OccupationalCategoryTypeID = occupationalCategoryType.OccupationalCategoryTypeID; 
                            suppliedSkillsInfo.OccupationalCategory = occupationalCategoryType.Code;
                            suppliedSkillsInfo.OccupationalCategoryID =
                                occupationalCategoryType.OccupationalCategoryTypeID;
                        }

                        if (occupationalLevelTypes != null)
                        {
                            skillInfoRel.OccupationalLevelTypeID =
                                occupationalLevelTypes.OccupationalLevelTypeID;
                            suppliedSkillsInfo.OccupationalLevel = occupationalLevelTypes.Code;
                            suppliedSkillsInfo.OccupationalLevelID =
                                occupationalLevelTypes.OccupationalLevelTypeID;
                        }

                        if (workplaceSkill != null)
                        {
                            skillInfoRel.WorkplaceID = workplaceSkill.WorkplaceID;
                            suppliedSkillsInfo.WorkplaceID = workplaceSkill.WorkplaceID;
                            suppliedSkillsInfo.Workplace = workplaceSkill.Code;
                        }

                        if (provinceTypeSkill != null)
                        {
                            skillInfoRel.ProvinceTypeID = provinceTypeSkill.ProvinceTypeID;
                            suppliedSkillsInfo.ProvinceID = provinceTypeSkill.ProvinceTypeID;
                            suppliedSkillsInfo.Province = provinceTypeSkill.Code;
                        }


                        // The OFO category and OFO code lookups write back their
                        // OFOCategoryTypeCode and OFOCodeCode fields as the text.
                        if (oFOCategoryType != null)
                        {
                            skillInfoRel.OFOCategoryTypeID = oFOCategoryType.OFOCategoryTypeID;
                            suppliedSkillsInfo.OFOCategoryID = oFOCategoryType.OFOCategoryTypeID;
                            suppliedSkillsInfo.OFOCategory = oFOCategoryType.OFOCategoryTypeCode;
                        }

                        if (skillType != null)
                        {
                            skillInfoRel.ScarceSkillTypeID =
                                skillType.ScarceSkillTypeID;
                            suppliedSkillsInfo.ScarceSkillsTypeID =
                                skillType.ScarceSkillTypeID;
                            suppliedSkillsInfo.ScarceSkillsType = skillType.Code;
                        }

                        if (oFOCode != null)
                        {
                            skillInfoRel.OFOCodeID =
                                oFOCode.OFOCodeID;
                            suppliedSkillsInfo.OFOCodeID = oFOCode.OFOCodeID;
                            suppliedSkillsInfo.OFOCode = oFOCode.OFOCodeCode;
                        }

                        if (skillsTypeOFEmploymentType != null)
                        {
                            skillInfoRel.SkillsTypeOfEmploymentTypeID =
                                skillsTypeOFEmploymentType.SkillsTypeOFEmploymentTypeID;
                            suppliedSkillsInfo.TypeOfEmploymentID =
                                skillsTypeOFEmploymentType.SkillsTypeOFEmploymentTypeID;
                            suppliedSkillsInfo.TypeOfEmployment = skillsTypeOFEmploymentType.Code;
                        }

                        // Entries are echoed in the order they were supplied.
                        position.SkillsInformation.Add(suppliedSkillsInfo);
                    }
                }

                //Remuneration Component
                positionMaintenanceHeader.FetchHREntityComponentRelItems();
                // Component relations, loaded just above, follow the ID-keyed update-or-insert
                // pattern with "not found" messages.
                if (positionMaintenanceModels.RemunerationComponent != null &&
                    positionMaintenanceModels.RemunerationComponent.Count > 0)
                {
                    int i = 0;
                    foreach (PositionMantainanceRemunerationComponent suppliedRemunerationComponent in
                        positionMaintenanceModels.RemunerationComponent)
                    {
                        HREntityComponentRel componentRel = null;

                        JToken remCompToken = request.SelectToken("remunerationComponent");


                        if (remCompToken != null && remCompToken.Type != JTokenType.Null)
                        {
                            // A present hrEntityComponentRelationshipID selects the loaded
                            // relation; without the key, a new relation is added.
                            JToken remCompTokenID =
                                remCompToken[i].SelectToken("hrEntityComponentRelationshipID");
                            if (remCompTokenID != null && remCompTokenID.Type != JTokenType.Null)
                            {
                                if (suppliedRemunerationComponent.HREntityComponentRelationshipID < 1)
                                {
                                    var property = HREntityComponentRel.HREntityComponentRelIDProperty;

                                    rules.Add(new PropertyRulesCollectionModel()
                                    {
                                        PropertyName = property.Name,
                                        PropertyFriendlyName = property.FriendlyName,
                                        ErrorRulesCollection = new List<IBusinessRuleModel>()
                                {
                                    new BusinessRuleModel()
                                    {
                                        Message = $"{property.FriendlyName} not found"
                                    }
                                }
                                    });

                                    return result;
                                }
                                else
                                {
                                    componentRel =
                                        positionMaintenanceHeader.HREntityComponentRelItems.GetByKey(
                                            suppliedRemunerationComponent.HREntityComponentRelationshipID);
                                    if (componentRel == null)
                                    {
                                        var property = HREntityComponentRel.HREntityComponentRelIDProperty;

                                        rules.Add(new PropertyRulesCollectionModel()
                                        {
                                            PropertyName = property.Name,
                                            PropertyFriendlyName = property.FriendlyName,
                                            ErrorRulesCollection = new List<IBusinessRuleModel>()
                                    {
                                        new BusinessRuleModel()
                                        {
                                            Message = $"{property.FriendlyName} not found"
                                        }
                                    }
                                        });

                                        return result;
                                    }
                                }
                            }
                            else //Add New
                            {
                                componentRel = positionMaintenanceHeader.HREntityComponentRelItems.AddNew();
                                componentRel.HREntityID = positionMaintenanceHeader.HREntityID;
                            }
                        }

                        // The component type is looked up with the resolved component's
                        // ComponentTypeID when there is one; otherwise the key is null and the
                        // entry's ComponentType code is used.
                        var component = VIP.Base.BaseBO.Job.StaticCSLAObjects.ComponentParameters.GetByKeyOrCode(suppliedRemunerationComponent.ComponentID, suppliedRemunerationComponent.ComponentCode, Component.CodeProperty.Name);
                        var componentType = VIP.Base.BaseBO.Job.StaticCSLAObjects.ComponentTypeParameters.GetByKeyOrCode(component?.ComponentTypeID, suppliedRemunerationComponent.ComponentType, ComponentType.CodeProperty.Name);
                        if (component != null)
                        {
                            componentRel.ComponentID = component.ComponentID;
                            suppliedRemunerationComponent.ComponentID = component.ComponentID;
                            suppliedRemunerationComponent.ComponentCode = component.Code;
                        }

                        // The type only refreshes the entry's ComponentTypeID and ComponentType.
                        if (componentType != null)
                        {
                            suppliedRemunerationComponent.ComponentTypeID = componentType.ComponentTypeID;
                            suppliedRemunerationComponent.ComponentType = componentType.Code;
                        }

                        // After the ID assignments, SetObjectProperty runs once for each public
                        // property of HREntityComponentRel. The entry is the source, the relation
                        // is the target, and the entry's own JsonPropertyList is passed along.
                        var t = suppliedRemunerationComponent.GetType();
                        foreach (var prop in typeof(HREntityComponentRel).GetProperties())
                        {
                            SetObjectProperty(result, t, prop, suppliedRemunerationComponent, componentRel, suppliedRemunerationComponent.JsonPropertyList);
                        }

                        i++;
                        position.RemunerationComponent.Add(suppliedRemunerationComponent);
                        componentRel = null;
                    }
                }

                //Reports To
                positionMaintenanceHeader.FetchHREntityReportsToRelItems();

                
                // Reports-to relations, loaded just above, use the same ID-keyed pattern, with "is
                // missing or invalid" messages.
                if (positionMaintenanceModels.ReportsTo != null && positionMaintenanceModels.ReportsTo.Count > 0)
                {


                    int i = 0;

                    foreach (PositionMantainanceReportsTo suppliedReportsTo in
                            positionMaintenanceModels.ReportsTo)
                    {

                        HREntityReportsToRel reportsToRel = null;

                        JToken ReportsToToken = request.SelectToken("reportsTo");


                        if (ReportsToToken != null && ReportsToToken.Type != JTokenType.Null)
                        {
                            // A present hrEntityReportsToRelationshipID selects the loaded
                            // relation; without the key, a new relation is added for this entity.
                            JToken ReportsToIDToken = ReportsToToken[i].SelectToken("hrEntityReportsToRelationshipID");
                            if (ReportsToIDToken != null && ReportsToIDToken.Type != JTokenType.Null)
                            {
                                if (suppliedReportsTo.HREntityReportsToRelationshipID < 1)
                                {
                                    var property = HREntityReportsToRel.HREntityReportsToRelIDProperty;

                                    rules.Add(new PropertyRulesCollectionModel()
                                    {
                                        PropertyName = property.Name,
                                        PropertyFriendlyName = property.FriendlyName,
                                        ErrorRulesCollection = new List<IBusinessRuleModel>()
                                        {
                                            new BusinessRuleModel()
                                            {
                                                Message = $"{property.FriendlyName} is missing or invalid"
                                            }
                                        }
                                    });

                                    return result;
                                }
                                else
                                {
                                    reportsToRel = positionMaintenanceHeader.HREntityReportsToRelItems.GetByKey(suppliedReportsTo.HREntityReportsToRelationshipID);
                                    if (reportsToRel == null)
                                    {
                                        var property = HREntityReportsToRel.HREntityReportsToRelIDProperty;

                                        rules.Add(new PropertyRulesCollectionModel()
                                        {
                                            PropertyName = property.Name,
                                            PropertyFriendlyName = property.FriendlyName,
                                            ErrorRulesCollection = new List<IBusinessRuleModel>()
                                            {
                                                new BusinessRuleModel()
                                                {
                                                    Message = $"{property.FriendlyName} is missing or invalid"
                                                }
                                            }
                                        });

                                        return result;
                                    }
                                }

                            }
                            else //Add New
                            {
                                reportsToRel = positionMaintenanceHeader.HREntityReportsToRelItems.AddNew();
                                reportsToRel.HREntityID = positionMaintenanceHeader.HREntityID;
                            }
                        }

                        // Display values come from the header's ReportsToHREntityID, which the
                        // header section may have changed, not from this entry's
                        // ReportsToPositionID. Every entry therefore gets the same code and
                        // description when that lookup succeeds.
                        var reportsToPositionInfo = VIP.Base.BaseBO.Job.StaticCSLAObjects.HREntitiesParameters.GetByKey(positionMaintenanceHeader.ReportsToHREntityID);
                        var repinfo = positionMaintenanceHeader.HREntityReportsToRelItems.GetByKey(suppliedReportsTo.ReportsToPositionID);
                        // Only a ReportsToPositionID above zero changes the relation's target
                        // position.
                        if(suppliedReportsTo.ReportsToPositionID > 0)
                        {
                            reportsToRel.ReportsToHREntityID = suppliedReportsTo.ReportsToPositionID;
                        }
                        
                        if (reportsToPositionInfo != null)
                        {
              
                            suppliedReportsTo.ReportsToPosition = reportsToPositionInfo.Code;
                            suppliedReportsTo.RelationshipDisplayMember = reportsToPositionInfo.ShortDescription;
                            
                        }
                        // When the caller sent no ReportsToEmployee, it is filled from the
                        // looked-up position, or left null if that lookup failed.
                        if(String.IsNullOrEmpty(suppliedReportsTo.ReportsToEmployee))
                        {
                            suppliedReportsTo.ReportsToEmployee = reportsToPositionInfo?.ReportsToEmployeeDisplayMember;
                 
                        }
                        
                        // Priority is copied only when HasValidValue accepts it.
                        if (VIP.Base.BaseCsla.BaseUtil.HasValidValue(suppliedReportsTo.Priority))
                        {
                            reportsToRel.Priority = suppliedReportsTo.Priority;
                        }
                        
                        

                        // Relationship is updated only when the value sent is non-empty. When none
                        // was sent, the label below is chosen from the relation's stored value.
                        if (!String.IsNullOrEmpty(suppliedReportsTo.Relationship))
                        {
                            reportsToRel.Relationship = suppliedReportsTo.Relationship;
                        }
                        // "S" selects the localized Subordinate label, and any other value, null
                        // included, gets Assistant. This replaces the description assigned from
                        // the looked-up position above.
                        if (reportsToRel.Relationship == "S")
                        {
                            suppliedReportsTo.RelationshipDisplayMember = VIPResLocalizer.Job.HREntityReportsToRel.Subordinate;
                        }
                        else
                        {
                            suppliedReportsTo.RelationshipDisplayMember = VIPResLocalizer.Job.HREntityReportsToRel.Assistant;
                        }
                        
                        i++;
                        position.ReportsTo.Add(suppliedReportsTo);
                        reportsToRel = null;
                    }
                }
            }

            // Business rules broken on the entity itself are merged in, keeping only those whose
            // severity prints as "Error". Each rule's description becomes the message.
            foreach (var error in positionMaintenanceHeader.BrokenRulesCollection.Where(x => x.Severity.ToString() == "Error"))
            {
                rules.Add(new PropertyRulesCollectionModel()
                {
                    PropertyName = error.Property,
                    PropertyFriendlyName = error.PropertyFriendlyName,
                    ErrorRulesCollection = new List<IBusinessRuleModel>()
                {
                    new BusinessRuleModel()
                    {
                        Message = string.Format(error.Description)
                    }
                }
                });
            }

            // Save is reached only when the entity reports itself valid and savable and no error
            // rule was gathered, whether from the checks above or from the broken-rule merge.
            if (positionMaintenanceHeader.IsValid && positionMaintenanceHeader.IsSavable && !result.ContainsErrorRules())
            {
                // Save returns the saved entity. That returned object, not the one edited above,
                // is mapped onto the response.
                var savedPositionHEader = positionMaintenanceHeader.Save();
                mapper.Copy(savedPositionHEader, position, true);
                // The only place Success becomes true and Data is set.
                result.Success = true;
                result.Data = position;
            }

            //Warnings
            foreach (var warnings in positionMaintenanceHeader.BrokenRulesCollection.Where(x => x.Severity.ToString() == "Warning"))
            {
                // Warnings are collected after the save attempt, so they are reported on both
                // success and failure, in a separate WarningRulesCollection.
                rules.Add(new PropertyRulesCollectionModel()
                {
                    PropertyName = warnings.Property,
                    PropertyFriendlyName = warnings.PropertyFriendlyName,
                    WarningRulesCollection = new List<IBusinessRuleModel>()
                {
                    new BusinessRuleModel()
                    {
                        Message = string.Format(warnings.Description)
                    }
                }
                });
            }

            // Callers tell outcomes apart by Success, Message and the rules list. Early returns
            // carry either a message or rules; the save path also carries Data.
            return result;
        }
    }
}
