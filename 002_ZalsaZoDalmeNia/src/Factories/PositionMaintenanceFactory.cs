/*
 * Builds a read-only picture of one position (an HR entity) for a web API call. It parses a JSON
 * search body and finds one matching entity, then copies the entity's header fields and its
 * related collections into a PositionMaintenanceModel. Most stored IDs are copied as they are, and
 * each ID is also resolved in a parameter table so that its code sits beside it. Each related
 * section first calls the entity's Fetch method and then maps the collection that call fills.
 * Every return passes back the same ResultModel, whose Success flag and Message tell the caller
 * what happened.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Threading.Tasks;
using VIP.BaseInterfaces.WebAPI.Base;
using ZalsaZo.DalmeNia.Models;
using ZalsaZo.DalmeNia.Base.Factories;
using ZalsaZo.DalmeNia.Models.Custom;
using VIP.Base.BaseCsla;
using Newtonsoft.Json;

namespace ZalsaZo.DalmeNia.Factories
{
    public partial class PositionMaintenanceFactory : APIFactoryBase
    {
        /// <summary>
        /// Takes the request body as an untyped object and returns an IResultModel. The body has no
        /// await, so although the signature is async it runs synchronously and hands back an
        /// already completed task. On each failure path the caller gets Success false with a
        /// Message and no Data. On the normal path the caller gets Success true and the filled
        /// model, unless the error-rule check at the end turns the result back to a failure.
        /// </summary>
        public async Task<IResultModel> GetPositionMaintenance(object data)
        {
            // The output model is created up front and filled in place, section by section. It
            // reaches the caller only through result.Data near the end, so an early return never
            // exposes a half-filled model.
            var position = new PositionMaintenanceModel();
            // Empty rules list attached to the result as BusinessRules. This method never adds to
            // it; the ContainsErrorRules check at the end reads the result it belongs to.
            var rules = new List<IPropertyRulesCollectionModel>();
            // Success starts false, so each early return below only has to set a Message. Only the
            // final block sets it to true.
            var result = new ResultModel { Success = false, BusinessRules = rules };
            // Convert.ToString returns an empty string for a null argument. A missing body
            // therefore takes the same path as an empty one and skips both the JSON parse and the
            // key check.
            string jsonString = Convert.ToString(data);

            // Default search model, kept when the body is empty. Its HREntityID and PositionCode
            // are then unset, so the cross-check after the lookup does not apply.
            PositionMaintenanceSearchModel model = new PositionMaintenanceSearchModel();
            if (!string.IsNullOrEmpty(jsonString))
            {
                try
                {
                    // Example: {"HREntityID":12,"PositionCode":"P100"} fills both search keys.
                    // Json.NET ignores extra fields by default, so fields the search model does
                    // not declare are dropped without an error.
                    model = JsonConvert.DeserializeObject<PositionMaintenanceSearchModel>(jsonString);
                }
                catch (Exception desException)
                {
                    // A malformed body returns at once with the parser's own exception message and
                    // Success still false. No query is run.
                    result.Message = desException.Message;
                    return result;
                }
            }

            // Conditions object passed to HREntityList.GetCustom. SQLWhere is built as plain text,
            // so each value placed in it is formatted straight into the clause. That is why the
            // code value below has its quotes escaped.
            VIP.Base.BaseCsla.CustomQueryConditions customQuery = new VIP.Base.BaseCsla.CustomQueryConditions();
            // The filter is built only for a non-empty body. For an empty body this block is
            // skipped, SQLWhere is never assigned, and the lookup below runs with a freshly
            // constructed conditions object.
            if (!string.IsNullOrEmpty(jsonString)) {

                // At least one usable key is required: an HREntityID above zero, or a non-empty
                // PositionCode. A null HREntityID makes the lifted > comparison false, so null,
                // zero and negative IDs all count as missing.
                if (model.HREntityID > 0 || !string.IsNullOrEmpty(model.PositionCode))
                {
                    //HREntityID
                    if (model.HREntityID > 0)
                    {
                        // Example: HREntityID 12 gives the clause "<id property name> = 12", with
                        // the number unquoted. The column text is the Name of the CSLA property
                        // info, not a literal typed here.
                        customQuery.SQLWhere = string.Format("{0} = {1}", VIP.Base.BaseBO.Job.HREntity.HREntityIDProperty.Name, model.HREntityID.Value);
                    }
                    //PositionCode
                    if (!string.IsNullOrEmpty(model.PositionCode))
                    {
                        // This is an assignment, not an append. When both keys are sent, this
                        // clause replaces the ID clause, the row is found by code alone, and the
                        // cross-check below compares the IDs. Single quotes are doubled before the
                        // value is wrapped in quotes, so a code O'NEIL appears as 'O''NEIL' in the
                        // clause.
                        customQuery.SQLWhere = string.Format("{0} = '{1}'", VIP.Base.BaseBO.Job.HREntity.CodeProperty.Name, model.PositionCode.Replace("'", "''"));
                    }
                }
                else
                {
                    result.Success = false;
                    // Returned when the body parsed but neither key was usable, for example {} or
                    // {"HREntityID":0,"PositionCode":""}.
                    result.Message = "PositionCode and/or HREntityID is required";
                    return result;
                }
            }
            // Only the first match is used. If the query returns several entities the rest are
            // ignored, and null means nothing matched.
            VIP.Base.BaseBO.Job.HREntity positionMaintenanceHeader = VIP.Base.BaseBO.Job.HREntityList.GetCustom(customQuery).FirstOrDefault();
            // The rest of the method reads positionMaintenanceHeader freely, so this null test is
            // the only guard between a failed lookup and every later member access.
            if (positionMaintenanceHeader != null)
            {
                //Cross-Check for both PositionsCode and HrEntityID
                if ( (model.HREntityID > 0 && model.PositionCode != null) && (positionMaintenanceHeader.HREntityID != model.HREntityID || positionMaintenanceHeader.Code != model.PositionCode))
                {
                    // Reached only when both keys were sent (an ID above zero and a non-null code)
                    // and the entity found does not carry both of them. Example: code P100
                    // resolves to entity 15 while the body said 12, so the request is refused
                    // instead of returning entity 15.
                    result.Success = false;
                    result.Message = "PositionCode and HREntityID is in conflict";
                    return result;
                }
            }
            else
            {                
                result.Success = false;
                // No entity matched the filter. Success stays false and nothing else is loaded.
                result.Message = "Could not resolve PositionCode/HREntityID  Code (Data sent)";
                return result;
            }
            //Nature of Employment
            var natureOfPosition = VIP.Base.BaseBO.Employee.StaticCSLAObjects.NatureOfContractParameters.GetByKey(positionMaintenanceHeader.NatureOfPositionID);
            //Company
            var CompanyID = VIP.Base.BaseBO.Company.StaticCSLAObjects.CompanyParameters.GetByKey(positionMaintenanceHeader.CompanyID);
            //CompanyRule
            var CompanyRule = VIP.Base.BaseBO.Company.StaticCSLAObjects.CompanyRuleParameters.GetByKey(positionMaintenanceHeader.CompanyRuleID);
            //Job-Title
            var jobTitleDesc = VIP.Base.BaseBO.Employee.StaticCSLAObjects.JobTitleTypeParameters.GetByKey(positionMaintenanceHeader.JobTitleTypeID);
            // Each GetByKey call turns one ID stored on the entity into its parameter row. Below,
            // these rows are read only for a code, a description or a joined label. A null row
            // simply leaves the matching text field unset.
            var function = VIP.Base.BaseBO.Job.StaticCSLAObjects.FunctionParameters.GetByKey(positionMaintenanceHeader.FunctionID);
            var jobgrade = VIP.Base.BaseBO.Employee.StaticCSLAObjects.JobGradeParameters.GetByKey(positionMaintenanceHeader.JobGradeID);
            var jobgeneral = VIP.Base.BaseBO.Job.StaticCSLAObjects.JobGeneralParameters.GetByKey(positionMaintenanceHeader.JobGeneralID);
            var competencyRatingType = VIP.Base.BaseBO.Job.StaticCSLAObjects.RatingTypeParameters.GetByKey(positionMaintenanceHeader.CompetencyRatingTypeID);
            // Competency and key-performance rating types come from the same RatingTypeParameters
            // table, keyed by two different IDs on the entity.
            var keyPerformanceRatingType = VIP.Base.BaseBO.Job.StaticCSLAObjects.RatingTypeParameters.GetByKey(positionMaintenanceHeader.KeyPerformanceRatingTypeID);
            var competencySetupType = VIP.Base.BaseBO.Job.StaticCSLAObjects.CompetencySetupTypeParameters.GetByKey(positionMaintenanceHeader.CompetencySetupTypeID);
            var performanceSetupType = VIP.Base.BaseBO.Job.StaticCSLAObjects.KeyPerformanceSetupTypeParameters.GetByKey(positionMaintenanceHeader.KeyPerformanceSetupTypeID);
            var levelOfWork = VIP.Base.BaseBO.Job.StaticCSLAObjects.LevelOfComplexityParameters.GetByKey(positionMaintenanceHeader.LevelOfWorkID);
            // The pay scale is resolved in the payroll parameters. Like the others, only its Code
            // is used below.
            var payscale = VIP.Base.BaseBO.Payroll.StaticCSLAObjects.PayScaleParameters.GetByKey(positionMaintenanceHeader.PayScaleID);
            var zoneItem = VIP.Base.BaseBO.Common.StaticCSLAObjects.ZoneCodeParameters.GetByKey(positionMaintenanceHeader.ZoneCodeID);
            // The reports-to ID is resolved in the same HR entity table as the position itself, so
            // the Code read from it is another position's code.
            var reportsToPosition = VIP.Base.BaseBO.Job.StaticCSLAObjects.HREntitiesParameters.GetByKey(positionMaintenanceHeader.ReportsToHREntityID);
            var keyPerformanceIndicator = VIP.Base.BaseBO.Job.StaticCSLAObjects.KeyPerformanceIndicatorParameters.GetByKey(positionMaintenanceHeader.ReportsToHREntityID);
            var earningDef = VIP.Base.BaseBO.Payroll.StaticCSLAObjects.EarningDefParameters.GetByKey(positionMaintenanceHeader.AffectedEarnDefID);
            var criticalPosition = VIP.Base.BaseBO.Job.StaticCSLAObjects.CriticalPositionParameters.GetByKey(positionMaintenanceHeader.CriticalPositionID);
            // The job template is also an HR entity, found in that same table by
            // HREntityTemplateID.
            var jobtemplate = VIP.Base.BaseBO.Job.StaticCSLAObjects.HREntitiesParameters.GetByKey(positionMaintenanceHeader.HREntityTemplateID);

            // Header section: each ID is copied even when its lookup returned null, so a caller
            // can still see a key whose code came back empty.
            position.HeaderDetails.HREntityId = positionMaintenanceHeader.HREntityID;
            position.HeaderDetails.PositionStatus = positionMaintenanceHeader.PositionStatus;
            position.HeaderDetails.VacancyDate = positionMaintenanceHeader.VacancyDate;
            position.HeaderDetails.Code = positionMaintenanceHeader.Code;
            position.HeaderDetails.ShortDescription = positionMaintenanceHeader.ShortDescription;
            position.HeaderDetails.LongDescription = positionMaintenanceHeader.LongDescription;
            position.HeaderDetails.JobTemplateID = positionMaintenanceHeader.HREntityTemplateID;
            // The template label is set only when HREntityTemplateID resolved. The ID itself was
            // already copied on the line above.
            if (jobtemplate != null)
            {
                // The label is the code and the short description joined by a hyphen. For example,
                // code T01 with description Clerk gives "T01-Clerk".
                position.HeaderDetails.JobTemplate = jobtemplate.Code + "-" + jobtemplate.ShortDescription;
            }
            position.HeaderDetails.NatureOfPositionID = positionMaintenanceHeader.NatureOfPositionID;
            if (natureOfPosition != null)
            {
                // Only the Code is taken from the nature-of-position row. Its description is not
                // carried.
                position.HeaderDetails.NatureOfPosition = natureOfPosition.Code;
            }
            position.HeaderDetails.ReportsToPositionID = positionMaintenanceHeader.ReportsToHREntityID;
            if (reportsToPosition != null)
            {
                // Stores the code of the position this one reports to. The ReportsTo list built
                // near the end holds any further reporting links.
                position.HeaderDetails.ReportsToPosition = reportsToPosition.Code;
            }
            position.HeaderDetails.Status = positionMaintenanceHeader.Status;

            // The other-information section follows the header's pattern: copy the ID, then the
            // code when the lookup returned a row.
            position.OtherInformation.CompanyID = positionMaintenanceHeader.CompanyID;
            if(CompanyID != null)
            {
                // The company row exposes its code as CompanyCode rather than Code. The company
                // rule row below likewise uses CompanyRuleCode.
                position.OtherInformation.Company = CompanyID.CompanyCode;
            }
            position.OtherInformation.CompanyRuleID = positionMaintenanceHeader.CompanyRuleID;
            if (CompanyRule != null)
            {
                position.OtherInformation.CompanyRule = CompanyRule.CompanyRuleCode;
            }
            // Copied straight from the entity; there is no lookup behind this value.
            position.OtherInformation.LinkedToEmployee = positionMaintenanceHeader.LinkedToEmployee;
            position.OtherInformation.ZoneCodeID = positionMaintenanceHeader.ZoneCodeID;
            if (zoneItem != null)
            {
                position.OtherInformation.ZoneCode = zoneItem.Code;
            }
            // The source and target names differ here: the entity's JobTitleTypeID is stored as
            // the model's JobTitleID.
            position.OtherInformation.JobTitleID = positionMaintenanceHeader.JobTitleTypeID;
            if (jobTitleDesc != null)
            {
                position.OtherInformation.JobTitle = jobTitleDesc.Code;
            }
            position.OtherInformation.FunctionID = positionMaintenanceHeader.FunctionID;
            if (function != null)
            {
                position.OtherInformation.Function = function.Code;
            }
            position.OtherInformation.JobGradeID = positionMaintenanceHeader.JobGradeID;
            if (jobgrade != null)
            {
                position.OtherInformation.JobGrade = jobgrade.Code;
            }
            position.OtherInformation.JobGeneralID = positionMaintenanceHeader.JobGeneralID;
            if (jobgeneral != null)
            {
                position.OtherInformation.JobGeneral = jobgeneral.Code;
            }
            // Competency and key-performance rating types each get their own ID and code pair,
            // although both were looked up in one table.
            position.OtherInformation.CompetencyRatingTypeID = positionMaintenanceHeader.CompetencyRatingTypeID;
            if (competencyRatingType != null)
            {
                position.OtherInformation.CompetencyRatingType = competencyRatingType.Code;
            }
            position.OtherInformation.CompetencySetupTypeID = positionMaintenanceHeader.CompetencySetupTypeID;
            if (competencySetupType != null)
            {
                position.OtherInformation.CompetencySetupType = competencySetupType.Code;
            }
            position.OtherInformation.KeyPerformanceRatingTypeID = positionMaintenanceHeader.KeyPerformanceRatingTypeID;
            if (keyPerformanceRatingType != null)
            {
                position.OtherInformation.KeyPerformanceRatingType = keyPerformanceRatingType.Code;
            }
            // The entity's KeyPerformanceSetupTypeID is stored under PerformanceSetupTypeID in the
            // model.
            position.OtherInformation.PerformanceSetupTypeID = positionMaintenanceHeader.KeyPerformanceSetupTypeID;
            if (performanceSetupType != null)
            {
                position.OtherInformation.PerformanceSetupType = performanceSetupType.Code;
            }
            // The level of work is resolved in LevelOfComplexityParameters, the same table each
            // competency row below uses for its level of complexity.
            position.OtherInformation.LevelOfWorkID = positionMaintenanceHeader.LevelOfWorkID;
            if (levelOfWork != null)
            {
                position.OtherInformation.LevelOfWork = levelOfWork.Code;
            }
            position.OtherInformation.CriticalPositionID = positionMaintenanceHeader.CriticalPositionID;
            if (criticalPosition != null)
            {
                position.OtherInformation.CriticalPosition = criticalPosition.Code;
            }
            position.OtherInformation.PayScaleID = positionMaintenanceHeader.PayScaleID;
            if (payscale != null)
            {
                position.OtherInformation.PayScale = payscale.Code;
            }
            // AffectedEarnDefID maps to AffectedEarningLineID. The earning definition's code is
            // read from DefCode, not Code.
            position.OtherInformation.AffectedEarningLineID = positionMaintenanceHeader.AffectedEarnDefID;
            if (earningDef != null)
            {
                position.OtherInformation.AffectedEarningLine = earningDef.DefCode;
            }

            // Each related section starts by calling the entity's matching Fetch method and then
            // reads the collection that method fills. Keep each call next to its loop, and before
            // it, when adding or moving a section.
            positionMaintenanceHeader.FetchHREntityHierarchyRelItems();
            foreach (var hierarchyInformation in positionMaintenanceHeader.HREntityHierarchyRelItems)
            {
                // Rows whose HierarchyHeaderID fails BaseUtil.HasValidValue are skipped entirely
                // and never reach the model.
                if (BaseUtil.HasValidValue(hierarchyInformation.HierarchyHeaderID))
                {
                    var hierarchies = VIP.Base.BaseBO.Entity.StaticCSLAObjects.HierarchyParameters.GetByKey(hierarchyInformation.HierarchyID);
                    // Unlike most sections, a hierarchy row whose HierarchyID does not resolve is
                    // left out of the result, rather than added with an empty code.
                    if (hierarchies != null)
                    {
                        // Each kept row carries its relationship ID, its header text, the
                        // hierarchy ID and the hierarchy code.
                        var fullHierarchyInformation = new PositionMaintenanceHierarchyInformation();
                        fullHierarchyInformation.HREntityHierarchyRelationshipID = hierarchyInformation.HREntityHierarchyRelID;
                        // The header text is the row's own long description, not a value from a
                        // lookup.
                        fullHierarchyInformation.HierarchyHeader = hierarchyInformation.HierarchyHeaderLongDescription;
                        fullHierarchyInformation.HierarchyID = hierarchyInformation.HierarchyID;
                        if (hierarchies != null)
                        {
                            // The hierarchy code comes from the HierarchyCode property of the
                            // looked-up row.
                            fullHierarchyInformation.Hierarchy = hierarchies.HierarchyCode;
                        }
                        position.HierarchyInformation.Add(fullHierarchyInformation);
                    }
                }
            }

            // Competency rows are sorted by CompetencyAreaID before mapping. LINQ's OrderBy is
            // stable, so rows in the same area keep the order in which the fetch produced them.
            positionMaintenanceHeader.FetchHREntityCompetencyRelItems();
            foreach (var competency in positionMaintenanceHeader.HREntityCompetencyRelItems.OrderBy(c=>c.CompetencyAreaID))
            {
                // Nine lookups are made for each competency row, each by one key on that row. Any
                // lookup that returns null just leaves its code unset.
                var CompetencyArea = VIP.Base.BaseBO.Job.StaticCSLAObjects.CompetencyAreaParameters.GetByKey(competency.CompetencyAreaID);
                var CompetencyDesc = VIP.Base.BaseBO.Job.StaticCSLAObjects.CompetencyParameters.GetByKey(competency.CompetencyID);
                var subCompetency = VIP.Base.BaseBO.Job.StaticCSLAObjects.SubCompetencyParameters.GetByKey(competency.SubCompetencyID);
                var CompetencyRating = VIP.Base.BaseBO.Job.StaticCSLAObjects.RatingTypeRatingParameters.GetByKey(competency.CompetencyRatingID);
                var levelOfComplexity = VIP.Base.BaseBO.Job.StaticCSLAObjects.LevelOfComplexityParameters.GetByKey(competency.LevelOfComplexityID);
                var strategicObjectiveDetail = VIP.Base.BaseBO.Performance.StaticCSLAObjects.StrategicObjectiveDetailParameters.GetByKey(competency.StrategicObjectiveDetailID);
                var measure = VIP.Base.BaseBO.Performance.StaticCSLAObjects.MeasurementDetailParameters.GetByKey(competency.MeasurementDetailID);
                var evidence = VIP.Base.BaseBO.Performance.StaticCSLAObjects.EvidenceDetailParameters.GetByKey(competency.EvidenceDetailID);
                var target = VIP.Base.BaseBO.Performance.StaticCSLAObjects.TargetDetailParameters.GetByKey(competency.TargetDetailID);

                // A new output item is built for each source row and appended, so the model's list
                // matches the sorted source one for one.
                var fullCompetency = new PositionMaintenanceCompetency();
                fullCompetency.CompetencyAreaID = competency.CompetencyAreaID;
                if(CompetencyArea!= null)
                {
                    fullCompetency.CompetencyArea = CompetencyArea.Code;
                }
                fullCompetency.CompetencyID = competency.CompetencyID;
                if (CompetencyDesc != null)
                {
                    fullCompetency.Competency = CompetencyDesc.Code;
                }
                fullCompetency.SubCompetencyID = competency.SubCompetencyID;
                if (subCompetency != null)
                {
                    fullCompetency.SubCompetency = subCompetency.Code;
                }
                // The weight percentage is passed through unchanged. Nothing here scales it or
                // checks that the weights add up to any total.
                fullCompetency.CompetencyWeightPerc = competency.CompetencyWeightPerc;
                fullCompetency.CompetencyRatingID = competency.CompetencyRatingID;
                if (CompetencyRating != null)
                {
                    fullCompetency.CompetencyRating = CompetencyRating.Code;
                }
                fullCompetency.LevelOfComplexityID = competency.LevelOfComplexityID;
                if (levelOfComplexity != null)
                {
                    fullCompetency.LevelOfComplexity = levelOfComplexity.Code;
                }
                // Strategic objective, measurement, evidence and target each carry three values:
                // the detail ID, the free text stored on the row, and the looked-up code under a
                // matching Code-suffixed property.
                fullCompetency.StrategicObjectiveID = competency.StrategicObjectiveDetailID;
                fullCompetency.StrategicObjective = competency.StrategicObjective;
                if (strategicObjectiveDetail !=null)
                {
                    fullCompetency.StrategicObjectiveCode = strategicObjectiveDetail.Code;
                }
                // In this section the behavioural indicator gets its ID and text but no code. The
                // key performance section below also looks up a code for it.
                fullCompetency.BehaviouralIndicatorID = competency.RequiredBehaviourDetailID;
                fullCompetency.BehaviouralIndicator = competency.RequiredBehaviour;
                fullCompetency.MeasurementID = competency.MeasurementDetailID;
                fullCompetency.Measurement = competency.Measurement;
                if (measure !=null)
                {
                    fullCompetency.MeasurementCode = measure.Code;
                }
                fullCompetency.EvidenceID = competency.EvidenceDetailID;
                fullCompetency.Evidence = competency.Evidence;
                if (evidence !=null)
                {
                    fullCompetency.EvidenceCode = evidence.Code;
                }
                fullCompetency.TargetID = competency.TargetDetailID;
                fullCompetency.Target = competency.Target;
                if (target !=null)
                {
                    fullCompetency.TargetCode = target.Code;
                }
                // The row's Comments field is stored as AdditionalComment.
                fullCompetency.AdditionalComment = competency.Comments;
                // The occupation-critical flag is copied as it is, with no lookup.
                fullCompetency.OccupationCriticalCompetency = competency.OccupationCriticalCompetencyFlag;
                position.Competency.Add(fullCompetency);
            }

            // Key performance rows are sorted by KeyPerformanceAreaID, with the same stable
            // ordering as the competency rows.
            positionMaintenanceHeader.FetchHREntityKeyPerformanceRelItems();
            foreach (var KeyPerformance in positionMaintenanceHeader.HREntityKeyPerformanceRelItems.OrderBy(c => c.KeyPerformanceAreaID))
            {
                var keyPerformanceArea = VIP.Base.BaseBO.Job.StaticCSLAObjects.KeyPerformanceAreaParameters.GetByKey(KeyPerformance.KeyPerformanceAreaID);
                // The rating comes from RatingTypeRatingParameters, the same table used for
                // competency ratings.
                var keyRating = VIP.Base.BaseBO.Job.StaticCSLAObjects.RatingTypeRatingParameters.GetByKey(KeyPerformance.KeyPerformanceRatingID);
                var subKeyPerformanceIndicator = VIP.Base.BaseBO.Job.StaticCSLAObjects.SubKeyPerformanceIndicatorParameters.GetByKey(KeyPerformance.SubKeyPerformanceIndicatorID);
                var performanceIndicator = VIP.Base.BaseBO.Job.StaticCSLAObjects.KeyPerformanceIndicatorParameters.GetByKey(KeyPerformance.KeyPerformanceIndicatorID);
                var strategic = VIP.Base.BaseBO.Performance.StaticCSLAObjects.StrategicObjectiveDetailParameters.GetByKey(KeyPerformance.StrategicObjectiveDetailID);
                var measure = VIP.Base.BaseBO.Performance.StaticCSLAObjects.MeasurementDetailParameters.GetByKey(KeyPerformance.MeasurementDetailID);
                var target = VIP.Base.BaseBO.Performance.StaticCSLAObjects.TargetDetailParameters.GetByKey(KeyPerformance.TargetDetailID);
                var evidence = VIP.Base.BaseBO.Performance.StaticCSLAObjects.EvidenceDetailParameters.GetByKey(KeyPerformance.EvidenceDetailID);
                // Only this section looks up the behavioural indicator detail; its Code fills
                // BehaviouralIndicatorCode below.
                var behaviouralIndicatorDetail = VIP.Base.BaseBO.Performance.StaticCSLAObjects.BehaviouralIndicatorDetailParameters.GetByKey(KeyPerformance.RequiredBehaviourDetailID);

                var fullKeyPerformance = new PositionMaintenanceKeyPerformance();

                fullKeyPerformance.KeyPerformanceAreaID = KeyPerformance.KeyPerformanceAreaID;
                if (keyPerformanceArea != null)
                {
                    fullKeyPerformance.KeyPerformanceArea = keyPerformanceArea.Code;
                }
                fullKeyPerformance.KeyPerformanceIndicatorID = KeyPerformance.KeyPerformanceIndicatorID;
                if (performanceIndicator != null)
                {
                    fullKeyPerformance.KeyPerformanceIndicator = performanceIndicator.Code;
                }
                // SubKeyPerformanceIndicatorID on the row is stored as
                // KeyPerformanceSubIndicatorID in the model.
                fullKeyPerformance.KeyPerformanceSubIndicatorID = KeyPerformance.SubKeyPerformanceIndicatorID;
                if (subKeyPerformanceIndicator != null)
                {
                    fullKeyPerformance.KeyPerformanceSubIndicator = subKeyPerformanceIndicator.Code;
                }
                // The weight percentage is copied unchanged, as in the competency section.
                fullKeyPerformance.KeyPerformanceWeightPerc = KeyPerformance.KeyPerformanceWeightPerc;
                fullKeyPerformance.KeyPerformanceRatingID = KeyPerformance.KeyPerformanceRatingID;
                if (keyRating != null)
                {
                    fullKeyPerformance.KeyPerformanceRating = keyRating.Code;
                }
                fullKeyPerformance.StrategicObjective = KeyPerformance.StrategicObjective;
                fullKeyPerformance.StrategicObjectiveID = KeyPerformance.StrategicObjectiveDetailID;
                if (strategic != null)
                {
                    fullKeyPerformance.StrategicObjectiveCode = strategic.Code;
                }
                fullKeyPerformance.BehaviouralIndicatorID = KeyPerformance.RequiredBehaviourDetailID;
                fullKeyPerformance.BehaviouralIndicator = KeyPerformance.RequiredBehaviour;
                if (behaviouralIndicatorDetail != null)
                {
                    fullKeyPerformance.BehaviouralIndicatorCode = behaviouralIndicatorDetail.Code;
                }
                fullKeyPerformance.MeasurementID = KeyPerformance.MeasurementDetailID;
                fullKeyPerformance.Measurement = KeyPerformance.Measurement;
                if (measure != null)
                {
                    fullKeyPerformance.MeasurementCode = measure.Code;
                }
                fullKeyPerformance.Evidence = KeyPerformance.Evidence;
                fullKeyPerformance.EvidenceID = KeyPerformance.EvidenceDetailID;
                if (evidence != null)
                {
                    fullKeyPerformance.EvidenceCode = evidence.Code;
                }
                fullKeyPerformance.Target = KeyPerformance.Target;
                fullKeyPerformance.TargetID = KeyPerformance.TargetDetailID;
                if (target != null)
                {
                    fullKeyPerformance.TargetCode = target.Code;
                }
                // The row's Comments field becomes AdditionalComment, matching the competency
                // mapping.
                fullKeyPerformance.AdditionalComment = KeyPerformance.Comments;
                position.KeyPerformance.Add(fullKeyPerformance);
            }

            // Qualifications keep their fetched order. Each row contributes its relationship ID,
            // the type and qualification IDs with their codes, its points and its essential flag.
            positionMaintenanceHeader.FetchHREntityQualificationRelItems();
            foreach (var qualifications in positionMaintenanceHeader.HREntityQualificationRelItems)
            {
                var qualificationTypes = VIP.Base.BaseBO.EmployeeTransaction.StaticCSLAObjects.QualificationTypeParameters.GetByKey(qualifications.QualificationTypeID);
                // QualificationID is looked up in the qualification dictionary, and that row's
                // code becomes the Qualification text.
                var subject = VIP.Base.BaseBO.EmployeeTransaction.StaticCSLAObjects.QualificationDictionaryParameters.GetByKey(qualifications.QualificationID);
                var fullKeyQualifications = new PositionMaintenanceQualifications();
                fullKeyQualifications.HREntityQualificationRelationshipID = qualifications.HREntityQualificationRelID;
                fullKeyQualifications.QualificationTypeID = qualifications.QualificationTypeID;
                if(qualificationTypes != null)
                {
                    fullKeyQualifications.QualificationType = qualificationTypes.Code;
                }
                fullKeyQualifications.QualificationID = qualifications.QualificationID;
                if(subject != null)
                {
                    fullKeyQualifications.Qualification = subject.Code;
                }
                // Points and the essential flag are copied without change. Their meaning is left
                // to the caller.
                fullKeyQualifications.Points = qualifications.Points;
                fullKeyQualifications.Essential = qualifications.Essential;

                position.Qualifications.Add(fullKeyQualifications);
            }

            // Both the membership body and the membership type are looked up. Only the body ID is
            // carried into the model, so the type appears only as its code.
            positionMaintenanceHeader.FetchHREntityAffiliationsMemRelItems();
            foreach (var affiliationsAndMemberships in positionMaintenanceHeader.HREntityAffiliationsMemRelItems)
            {
                var affiliationsMemberships = VIP.Base.BaseBO.EmployeeTransaction.StaticCSLAObjects.AffiliationsMembershipBodyParameters.GetByKey(affiliationsAndMemberships.AffiliationsMembershipBodyID);
                var affiliationsMembershipsType = VIP.Base.BaseBO.EmployeeTransaction.StaticCSLAObjects.AffiliationsMembershipTypeParameters.GetByKey(affiliationsAndMemberships.AffiliationsMembershipTypeID);

                var fullAffiliationsAndMemberships = new PositionMaintenanceAffiliationsMemberships();
                fullAffiliationsAndMemberships.HREntityAffiliationsMemRelationshipID = affiliationsAndMemberships.HREntityAffiliationsMemRelID;
                fullAffiliationsAndMemberships.AffiliationsMembershipBodyID = affiliationsAndMemberships.AffiliationsMembershipBodyID;
                if(affiliationsMembershipsType != null)
                {
                    fullAffiliationsAndMemberships.AffiliationsMembershipType =  affiliationsMembershipsType.Code;
                   
                }
                if(affiliationsMemberships != null)
                {
                    fullAffiliationsAndMemberships.AffiliationsMembershipBody = affiliationsMemberships.Code;
                }
                
                // Essential and Points are copied straight from the row, as in the qualification
                // section.
                fullAffiliationsAndMemberships.Essential = affiliationsAndMemberships.Essential;
                fullAffiliationsAndMemberships.Points = affiliationsAndMemberships.Points;

                position.AffiliationsAndMemberships.Add(fullAffiliationsAndMemberships);
            }


            // Experience rows map the experience ID and the experience-gained ID to their codes
            // and pass DurationYears through unchanged.
            positionMaintenanceHeader.FetchHREntityExperienceRelItems();
            foreach (var experience in positionMaintenanceHeader.HREntityExperienceRelItems)
            {
                var experiences = VIP.Base.BaseBO.EmployeeTransaction.StaticCSLAObjects.ExperienceParameters.GetByKey(experience.ExperienceID);
                var experienceGained = VIP.Base.BaseBO.EmployeeTransaction.StaticCSLAObjects.ExperienceGainedParameters.GetByKey(experience.ExperienceGainedID);

                var fullExperience = new PositionMaintenanceExperience();
                fullExperience.HREntityExperienceRelationshipID = experience.HREntityExperienceRelID;
                fullExperience.ExperienceID = experience.ExperienceID;
                if(experiences!= null)
                {
                    fullExperience.Experience = experiences.Code;
                }
                fullExperience.ExperienceGainedID = experience.ExperienceGainedID;
                if(experienceGained != null)
                {
                    fullExperience.ExperienceGained = experienceGained.Code;
                }
                fullExperience.DurationYears = experience.DurationYears;
                fullExperience.Essential = experience.Essential;
                position.Experience.Add(fullExperience);
            }

            // Training rows keep the dictionary ID. The training type appears only as a looked-up
            // code, and its ID is not stored.
            positionMaintenanceHeader.FetchHREntityTrainingDictionaryRelItems();
            foreach (var training in positionMaintenanceHeader.HREntityTrainingDictionaryRelItems)
            {
                var trainingDictionaries = VIP.Base.BaseBO.EmployeeTransaction.StaticCSLAObjects.TrainingDictionaryParameters.GetByKey(training.TrainingDictionaryID);
                var trainingtype = VIP.Base.BaseBO.EmployeeTransaction.StaticCSLAObjects.TrainingTypeParameters.GetByKey(training.TrainingTypeID);

                var fulltraining = new PositionMaintenanceTraining();
                fulltraining.HREntityTrainingDictionaryRelationshipID = training.HREntityTrainingDictionaryRelID;
                fulltraining.TrainingDictionaryID = training.TrainingDictionaryID;
                if(trainingtype != null)
                {
                    fulltraining.TrainingType = trainingtype.Code;
                }
                if(trainingDictionaries!= null)
                {
                    fulltraining.TrainingDictionary = trainingDictionaries.Code;
                }
                fulltraining.Points = training.Points;
                fulltraining.Essential = training.Essential;
                position.Training.Add(fulltraining);
            }

            positionMaintenanceHeader.FetchHREntityPriorLearningRelItems();
            foreach (var priorLearning in positionMaintenanceHeader.HREntityPriorLearningRelItems)
            {
                // Both lookups run before the output item is built; the order of the two null
                // checks below decides which code ends up in the display member.
                var priorLearningDictionaries = VIP.Base.BaseBO.EmployeeTransaction.StaticCSLAObjects.PriorLearningDictionaryParameters.GetByKey(priorLearning.PriorLearningDictionaryID);
                var priorLearningType = VIP.Base.BaseBO.EmployeeTransaction.StaticCSLAObjects.PriorLearningTypeParameters.GetByKey(priorLearning.PriorLearningTypeID);

                var fullPriorLearning = new PositionMaintenancePriorLearning();
                fullPriorLearning.HREntityPriorLearningRelationshipID = priorLearning.HREntityPriorLearningRelID;
                fullPriorLearning.PriorLearningDictionaryID = priorLearning.PriorLearningDictionaryID;
                // PriorLearningTypeDisplayMember and PriorLearningDictionary both start with the
                // dictionary code. When the type also resolves, the next block replaces the
                // display member with the type code. Example: dictionary D1 with type T1 ends with
                // display member T1 and dictionary D1; with no type row, both stay D1.
                if(priorLearningDictionaries != null)
                {
                    fullPriorLearning.PriorLearningTypeDisplayMember = priorLearningDictionaries.Code;
                    fullPriorLearning.PriorLearningDictionary = priorLearningDictionaries.Code;
                }
                if (priorLearningType!=null)
                {
                    fullPriorLearning.PriorLearningTypeDisplayMember = priorLearningType.Code;
                }
                // Points and the essential flag are copied as in the other dictionary-based
                // sections.
                fullPriorLearning.Points = priorLearning.Points;
                fullPriorLearning.Essential = priorLearning.Essential;
                position.PriorLearning.Add(fullPriorLearning);
            }


            // Skill rows that are null in the collection are skipped. Each other row carries its
            // relationship ID, the skill ID and code, and the skill type code.
            positionMaintenanceHeader.FetchHREntitySkillRelItems();
            foreach (var fullSkills in positionMaintenanceHeader.HREntitySkillRelItems)
            {
                if (fullSkills != null)
                {
                    var positionMantainanceSkills = new PositionMantainanceSkills();
                    // The skill type appears in the model only as a code. Its ID is not copied.
                    var skills = VIP.Base.BaseBO.Job.StaticCSLAObjects.SkillParameters.GetByKey(fullSkills.SkillID);
                    var skillType = VIP.Base.BaseBO.Job.StaticCSLAObjects.SkillTypeParameters.GetByKey(fullSkills.SkillTypeID);

                    positionMantainanceSkills.HREntitySkillsRelationshipID = fullSkills.HREntitySkillRelID;
                    if(skillType != null)
                    {
                        positionMantainanceSkills.SkillsType = skillType.Code;
                    }
                    positionMantainanceSkills.SkillID= fullSkills.SkillID;
                    if(skills != null)
                    {
                        positionMantainanceSkills.Skill = skills.Code;
                    }
                    // The occupation-critical skill flag is copied as it is.
                    positionMantainanceSkills.OccupationCriticalSkillFlag = fullSkills.OccupationCriticalSkillFlag;
                    position.Skills.Add(positionMantainanceSkills);
                }

            }

            // Each task row resolves one lookup, the task code, and copies its points and
            // essential flag.
            positionMaintenanceHeader.FetchHREntityTaskRelItems();
            foreach (var task in positionMaintenanceHeader.HREntityTaskRelItems)
            {
                var tasks = VIP.Base.BaseBO.Job.StaticCSLAObjects.TaskParameters.GetByKey(task.TaskID);
                var fullTask = new PositionMantainanceTask();
                fullTask.HREntityTaskRelationshipID = task.HREntityTaskRelID;
                fullTask.TaskID = task.TaskID;
                if(tasks != null)
                {
                    fullTask.Task = tasks.Code;
                }
                fullTask.Points = task.Points;
                fullTask.Essential = task.Essential;

                position.Task.Add(fullTask);

                
            }
            

            // Each items-issued row carries its relationship ID, the item ID with its code as the
            // description, and the item type code.
            positionMaintenanceHeader.FetchHREntityItemsIssuedRelItems();
            foreach (var hREntityItems in positionMaintenanceHeader.HREntityItemsIssuedRelItems)
            {
                var itemissued = VIP.Base.BaseBO.EmployeeTransaction.StaticCSLAObjects.ItemsIssuedParameters.GetByKey(hREntityItems.ItemsIssuedID);
                var itemtypeissued = VIP.Base.BaseBO.EmployeeTransaction.StaticCSLAObjects.ItemsIssuedTypeParameters.GetByKey(hREntityItems.ItemsIssuedTypeID);


                var fullItemIssued = new PositionMantainanceItemsIssued();
                fullItemIssued.HREntityItemsIssuedRelationshipID = hREntityItems.HREntityItemsIssuedRelID;
                if (itemtypeissued != null)
                {
                    fullItemIssued.ItemsIssuedType = itemtypeissued.Code;
                }
                fullItemIssued.ItemIssuedID = hREntityItems.ItemsIssuedID;
                if (itemissued != null)
                {
                    fullItemIssued.DescriptionOfItem = itemissued.Code;
                }
                // Quantity and the issue and return values are copied from the row. The row's
                // ToBeReturned value is stored as ItemReturnString.
                fullItemIssued.Quantity = hREntityItems.Quantity;
                fullItemIssued.ToBeIssued = hREntityItems.ToBeIssued;
                fullItemIssued.ItemMustBeReturned = hREntityItems.ItemMustBeReturned;
                fullItemIssued.ItemReturnString = hREntityItems.ToBeReturned;
                position.ItemsIssued.Add(fullItemIssued);
            }

            //Tab12 Hr-Entity Equity Inforamtion
            //Get Information from the Equity Section
            VIP.Base.BaseCsla.CustomQueryConditions equityQuery = new VIP.Base.BaseCsla.CustomQueryConditions();

            // Equity information is read with its own query, not a Fetch call, keyed on the
            // resolved entity's ID. Example: entity 15 gives "<id property name> = '15'", with the
            // ID written inside quotes, unlike the unquoted number in the header lookup.
            equityQuery.SQLWhere = string.Format("{0} = '{1}'", VIP.Base.BaseBO.Job.HREntityEquityInformation.HREntityIDProperty.Name, positionMaintenanceHeader.HREntityID);
            // Only the first equity row is used. When there is none, the model's EquityInformation
            // section is left as it was constructed.
            VIP.Base.BaseBO.Job.HREntityEquityInformation entityEquityInformation = VIP.Base.BaseBO.Job.HREntityEquityInformationList.GetCustom(equityQuery).FirstOrDefault();
            if (entityEquityInformation != null)
            {
                var occupationalCategoryType = VIP.Base.BaseBO.SkillsEquity.StaticCSLAObjects.OccupationalCategoryTypeParameters.GetByKey(entityEquityInformation.OccupationalCategoryTypeID);
                var occupationalLevelType = VIP.Base.BaseBO.SkillsEquity.StaticCSLAObjects.OccupationalLevelTypeParameters.GetByKey(entityEquityInformation.OccupationalLevelTypeID);
                var workplace = VIP.Base.BaseBO.SkillsEquity.StaticCSLAObjects.WorkplaceParameters.GetByKey(entityEquityInformation.WorkplaceID);
                var provinceType = VIP.Base.BaseBO.SkillsEquity.StaticCSLAObjects.ProvinceTypeParameters.GetByKey(entityEquityInformation.ProvinceTypeID);
                var equityJobFunction = VIP.Base.BaseBO.Equity.StaticCSLAObjects.EquityJobFunctionTypeParameters.GetByKey(entityEquityInformation.EquityJobFunctionTypeID);
                var equityTypeOfEmploymentType = VIP.Base.BaseBO.Equity.StaticCSLAObjects.EquityTypeOfEmploymentTypeParameters.GetByKey(entityEquityInformation.EquityTypeOfEmploymentTypeID);
                var disability = VIP.Base.BaseBO.Entity.StaticCSLAObjects.DisabilityTypeParameters.GetByKey(entityEquityInformation.DisabilityTypeID);
                position.EquityInformation.OccupationalCategoryID = entityEquityInformation.OccupationalCategoryTypeID;
                // Category, level, province, job function and type of employment each fill both a
                // code and a display member taken from ShortDescription. Workplace and disability
                // carry the code only.
                if (occupationalCategoryType != null)
                {
                    position.EquityInformation.OccupationalCategory = occupationalCategoryType.Code;
                    position.EquityInformation.OccupationalCategoryDisplayMember = occupationalCategoryType.ShortDescription;
                }
                position.EquityInformation.OccupationallevelID = entityEquityInformation.OccupationalLevelTypeID;
                if (occupationalLevelType != null)
                {
                    position.EquityInformation.Occupationallevel = occupationalLevelType.Code;
                    position.EquityInformation.OccupationallevelDisplayMember = occupationalLevelType.ShortDescription;
                }
                position.EquityInformation.WorkplaceID = entityEquityInformation.WorkplaceID;
                if (workplace != null)
                {
                    position.EquityInformation.Workplace = workplace.Code;
                }
                position.EquityInformation.ProvinceID = entityEquityInformation.ProvinceTypeID;
                if (provinceType != null)
                {
                    position.EquityInformation.Province = provinceType.Code;
                    position.EquityInformation.ProvinceDisplayMember = provinceType.ShortDescription;
                }
                position.EquityInformation.EquityJobFunctionID = entityEquityInformation.EquityJobFunctionTypeID;
                if (equityJobFunction != null)
                {
                    position.EquityInformation.EquityJobFunction = equityJobFunction.Code;
                    position.EquityInformation.EquityJobFunctionDisplayMember = equityJobFunction.ShortDescription;
                }
                position.EquityInformation.TypeOfEmploymentID = entityEquityInformation.EquityTypeOfEmploymentTypeID;
                if (equityTypeOfEmploymentType != null)
                {
                    position.EquityInformation.TypeOfEmployment = equityTypeOfEmploymentType.Code;
                    position.EquityInformation.TypeOfEmploymentDisplayMember = equityTypeOfEmploymentType.ShortDescription;
                }
                // Gender, racial group, designated-employee and disabled values are copied from
                // the equity row without any lookup.
                position.EquityInformation.Gender = entityEquityInformation.Gender;
                position.EquityInformation.RacialGroup = entityEquityInformation.RacialGroup;
                position.EquityInformation.DesignatedEmployee = entityEquityInformation.DesignatedEmployee;
                position.EquityInformation.Disabled = entityEquityInformation.Disabled;
                position.EquityInformation.DisabilityID = entityEquityInformation.DisabilityTypeID;
                if (disability != null)
                {
                    position.EquityInformation.Disability = disability.Code;
                }
            }

            // Skills information can hold many rows. Each is mapped like the equity block and adds
            // OFO code, OFO category and scarce skill lookups.
            positionMaintenanceHeader.FetchHREntitySkillsInformationItems();
            foreach (var SkillsInformation in positionMaintenanceHeader.HREntitySkillsInformationItems)
            {
                var occupationalCategoryType = VIP.Base.BaseBO.SkillsEquity.StaticCSLAObjects.OccupationalCategoryTypeParameters.GetByKey(SkillsInformation.OccupationalCategoryTypeID);
                var occupationalLevelTypes = VIP.Base.BaseBO.SkillsEquity.StaticCSLAObjects.OccupationalLevelTypeParameters.GetByKey(SkillsInformation.OccupationalLevelTypeID);
                var workplaceSkill = VIP.Base.BaseBO.SkillsEquity.StaticCSLAObjects.WorkplaceParameters.GetByKey(SkillsInformation.WorkplaceID);
                var provinceTypeSkill = VIP.Base.BaseBO.SkillsEquity.StaticCSLAObjects.ProvinceTypeParameters.GetByKey(SkillsInformation.ProvinceTypeID);
                var equityTypeOfEmploymentTypeSkill = VIP.Base.BaseBO.Equity.StaticCSLAObjects.EquityTypeOfEmploymentTypeParameters.GetByKey(SkillsInformation.SkillsTypeOfEmploymentTypeID);
                var oFOCode = VIP.Base.BaseBO.Skills.StaticCSLAObjects.OFOCodeParameters.GetByKey(SkillsInformation.OFOCodeID);
                var oFOCategoryType = VIP.Base.BaseBO.Skills.StaticCSLAObjects.OFOCategoryTypeParameters.GetByKey(SkillsInformation.OFOCategoryTypeID);
                var skillType = VIP.Base.BaseBO.Skills.StaticCSLAObjects.ScarceSkillTypeParameters.GetByKey(SkillsInformation.ScarceSkillTypeID);
                var skillsTypeOFEmploymentType = VIP.Base.BaseBO.Skills.StaticCSLAObjects.SkillsTypeOFEmploymentTypeParameters.GetByKey(SkillsInformation.SkillsTypeOfEmploymentTypeID);

                var fullSkillsInformation = new PositionMantainanceSkillsInformation();
                // Each ID is copied unconditionally, and its code and display text follow only
                // when the lookup returned a row.
                fullSkillsInformation.OccupationalCategoryID = SkillsInformation.OccupationalCategoryTypeID;
                if (occupationalCategoryType != null)
                {
                    fullSkillsInformation.OccupationalCategory = occupationalCategoryType.Code;
                    fullSkillsInformation.OccupationalCategoryDisplayMember = occupationalCategoryType.ShortDescription;
                }
                fullSkillsInformation.OccupationalLevelID = SkillsInformation.OccupationalLevelTypeID;
                if (occupationalLevelTypes != null)
                {
                    fullSkillsInformation.OccupationalLevel = occupationalLevelTypes.Code;
                    fullSkillsInformation.OccupationalLevelDisplayMember = occupationalLevelTypes.ShortDescription;

                }
                fullSkillsInformation.WorkplaceID = SkillsInformation.WorkplaceID;
                if (workplaceSkill != null)
                {
                    fullSkillsInformation.Workplace = workplaceSkill.Code;

                }
                fullSkillsInformation.ProvinceID = SkillsInformation.ProvinceTypeID;
                if (provinceTypeSkill != null)
                {
                    fullSkillsInformation.Province = provinceTypeSkill.Code;
                    fullSkillsInformation.ProvinceDisplayMember = provinceTypeSkill.ShortDescription;
                }

                fullSkillsInformation.OFOCategoryID = SkillsInformation.OFOCategoryTypeID;
                if (oFOCategoryType != null)
                {
                    // The OFO category and OFO code rows expose their codes as OFOCategoryTypeCode
                    // and OFOCodeCode rather than Code.
                    fullSkillsInformation.OFOCategory = oFOCategoryType.OFOCategoryTypeCode;
                    fullSkillsInformation.OFOCategoryDisplayMember = oFOCategoryType.ShortDescription;
                }
                fullSkillsInformation.ScarceSkillsTypeID = SkillsInformation.ScarceSkillTypeID;
                if (skillType != null)
                {
                    fullSkillsInformation.ScarceSkillsType = skillType.Code;
                    fullSkillsInformation.ScarceSkillsTypeDisplayMember = skillType.ShortDescription;
                }
                fullSkillsInformation.OFOCodeID = SkillsInformation.OFOCodeID;
                if (oFOCode != null)
                {
                    fullSkillsInformation.OFOCode = oFOCode.OFOCodeCode;
                }

                // The type of employment shown here comes from the skills-side
                // SkillsTypeOFEmploymentTypeParameters row, keyed by SkillsTypeOfEmploymentTypeID.
                fullSkillsInformation.TypeOfEmploymentID = SkillsInformation.SkillsTypeOfEmploymentTypeID;
                if (skillsTypeOFEmploymentType != null)
                {
                    
                    fullSkillsInformation.TypeOfEmployment = skillsTypeOFEmploymentType.Code;
                    fullSkillsInformation.TypeOfEmploymentDisplayMember = skillsTypeOFEmploymentType.ShortDescription;
                }


                position.SkillsInformation.Add(fullSkillsInformation);
            }
            // Remuneration components copy the component ID, the looked-up component and type
            // codes, and six amounts, unchanged: the minimum, middle and maximum for both the
            // component and the market.
            positionMaintenanceHeader.FetchHREntityComponentRelItems();
            foreach (var RemunerationComponent in positionMaintenanceHeader.HREntityComponentRelItems)
            {
                var component = VIP.Base.BaseBO.Job.StaticCSLAObjects.ComponentParameters.GetByKey(RemunerationComponent.ComponentID);
                var componentType = VIP.Base.BaseBO.Job.StaticCSLAObjects.ComponentTypeParameters.GetByKey(RemunerationComponent.ComponentTypeID);

                var fullRemunerationComponent = new PositionMantainanceRemunerationComponent();
                fullRemunerationComponent.HREntityComponentRelationshipID = RemunerationComponent.HREntityComponentRelID;
                if (component != null)
                {
                    fullRemunerationComponent.ComponentCode = component.Code;
                }
                if (componentType != null)
                {
                    fullRemunerationComponent.ComponentType = componentType.Code;
                }
                fullRemunerationComponent.ComponentID = RemunerationComponent.ComponentID;
                // The amounts are copied as they are. Nothing here checks that minimum, middle and
                // maximum are in order.
                fullRemunerationComponent.ComponentMinimum = RemunerationComponent.ComponentMinimum;
                fullRemunerationComponent.ComponentMiddle = RemunerationComponent.ComponentMiddle;
                fullRemunerationComponent.ComponentMaximum = RemunerationComponent.ComponentMaximum;
                fullRemunerationComponent.MarketMinimum = RemunerationComponent.MarketMinimum;
                fullRemunerationComponent.MarketMiddle = RemunerationComponent.MarketMiddle;
                fullRemunerationComponent.MarketMaximum = RemunerationComponent.MarketMaximum;

                position.RemunerationComponent.Add(fullRemunerationComponent);
            }

            // Each reports-to row resolves the related position in the HR entity table. Its code
            // fills ReportsToPosition, and its short description is written to
            // RelationshipDisplayMember first.
            positionMaintenanceHeader.FetchHREntityReportsToRelItems();
            foreach (var ReportsTo in positionMaintenanceHeader.HREntityReportsToRelItems)
            {
                var reportsToPosition1 = VIP.Base.BaseBO.Job.StaticCSLAObjects.HREntitiesParameters.GetByKey(ReportsTo.ReportsToHREntityID);
                var fullReportsTo = new PositionMantainanceReportsTo();
                fullReportsTo.HREntityReportsToRelationshipID = ReportsTo.HREntityReportsToRelID;
                fullReportsTo.ReportsToPositionID = ReportsTo.ReportsToHREntityID;
                if (reportsToPosition1 != null)
                {
                    fullReportsTo.ReportsToPosition = reportsToPosition1.Code;
                    // Whatever is written here is replaced a few lines below, because
                    // RelationshipDisplayMember is then set from the relationship letter on every
                    // row.
                    fullReportsTo.RelationshipDisplayMember = reportsToPosition1.ShortDescription;
                }
                // The employee name is the row's own display string; no employee record is loaded
                // for it.
                fullReportsTo.ReportsToEmployee = ReportsTo.ReportsToEmployeeDisplayMember;
                fullReportsTo.Priority = ReportsTo.Priority;
                fullReportsTo.Relationship = ReportsTo.Relationship;
                // A relationship of "S" shows the localized Subordinate text. Any other value,
                // including null or a lower-case "s", shows the localized Assistant text.
                if (ReportsTo.Relationship == "S")
                {
                    fullReportsTo.RelationshipDisplayMember = VIP.Base.Localizer.VIPResLocalizer.Job.HREntityReportsToRel.Subordinate;
                }
                else
                {
                    fullReportsTo.RelationshipDisplayMember = VIP.Base.Localizer.VIPResLocalizer.Job.HREntityReportsToRel.Assistant;
                }
                position.ReportsTo.Add(fullReportsTo);
            }
            
            // Succession rows are mapped with an extra employee fetch for each row, used to read
            // the employee's status.
            positionMaintenanceHeader.FetchHREntitySuccessionCareerPlanItems();
            foreach (var Succession in positionMaintenanceHeader.HREntitySuccessionCareerPlanItems)
            {
                if (Succession != null)
                {
                    // GetEmployee loads the employee record for the row; only its EmployeeStatusID
                    // is read below.
                    var employeedetails = VIP.Base.BaseBO.Employee.Employee.GetEmployee(Succession.EmployeeID);
                    var successionStatus = VIP.Base.BaseBO.Employee.StaticCSLAObjects.SuccessionStatusParameters.GetByKey(Succession.SuccessionStatusID);
                    var successionPotential = VIP.Base.BaseBO.Employee.StaticCSLAObjects.SuccessionPotentialParameters.GetByKey(Succession.SuccessionPotentialID);
                    var successionFlightRisk = VIP.Base.BaseBO.Employee.StaticCSLAObjects.SuccessionFlightRiskParameters.GetByKey(Succession.SuccessionFlightRiskID);

                    var status = VIP.Base.BaseBO.Employee.StaticCSLAObjects.EmployeeStatusParameters.GetByKey(employeedetails.EmployeeStatusID);
                    var fullSuccession = new PositionMantainanceSuccession();
                    fullSuccession.SuccessionCareerPlanID = (Succession.SuccessionCareerPlanID);
                    fullSuccession.Rank = Succession.Rank;
                    // Employee, company, company rule, current position and current job title come
                    // from display strings already on the succession row, not from lookups.
                    fullSuccession.Employee = Succession.EmployeeDisplay;
                    // The status text is the code and short description joined by a hyphen. For
                    // example, ACT and Active give "ACT-Active".
                    fullSuccession.EmployeeStatus = status.Code + "-" + status.ShortDescription;
                    fullSuccession.EmployeeCompany = Succession.EmployeeCompanyDisplay;
                    fullSuccession.EmployeeCompanyRule = Succession.EmployeeCompanyRuleDisplay;
                    fullSuccession.CurrentPosition = Succession.CurrentPositionDisplay;
                    fullSuccession.CurrentJobTitle = Succession.CurrentJobTitleDisplay;
                    // TargetDate is copied only when the row has one. Otherwise the model keeps
                    // its own default value.
                    if (Succession.TargetDate.HasValue)
                    {
                        fullSuccession.TargetDate = Succession.TargetDate.Value;
                    }
                    // Status, potential and flight risk each follow the usual pattern: the ID is
                    // always copied, and the code is copied when its lookup returned a row.
                    fullSuccession.SuccessionStatusID = Succession.SuccessionStatusID;
                    if (successionStatus != null)
                    {
                        fullSuccession.SuccessionStatus = successionStatus.Code;
                    }
                    fullSuccession.SuccessionPotentialID = Succession.SuccessionPotentialID;
                    if (successionPotential != null)
                    {
                        fullSuccession.SuccessionPotential = successionPotential.Code;
                    }
                    fullSuccession.SuccessionFlightRiskID = Succession.SuccessionFlightRiskID;
                    if (successionFlightRisk != null)
                    {
                        fullSuccession.SuccessionFlightRisk = successionFlightRisk.Code;
                    }
                    // Readiness stays as two separate values, years and months, and is not
                    // combined into one figure.
                    fullSuccession.ReadinessYears = Succession.ReadinessYears;
                    fullSuccession.ReadinessMonths = Succession.ReadinessMonths;
                    
                    

                    position.Succession.Add(fullSuccession);
                }

            }

            // Data and Success are set only after every section has been mapped. An exception in
            // any section leaves the method before this point.
            result.Data = position;
            result.Success = true;
            //Handling Business Rules Errors.
            if (result.ContainsErrorRules())
            {
                // When the result reports error rules, the filled model is withdrawn and Success
                // goes back to false, so a caller never receives data together with errors.
                result.Data = null;
                result.Success = false;
            }
            return result;
        }
    }
}
