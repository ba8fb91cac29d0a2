/*
 * Decides whether an authenticated web API request may run, based on the call type held by the
 * security action filter on the endpoint. CheckSecurityPerType reads identity values (impersonated
 * entity and employee, logged-on entity and user, API key) from the request properties and the
 * target IDs from the route. It first runs shared workflow checks on process and step-approver
 * IDs, then branches on the call type to one private Allow or HasAccessTo check and returns a
 * result that carries a resource message on denial. API-key checks look up a header type by code
 * and then a key-access row matching the key, that type and a one-letter access code. Call types
 * or URLs that no branch handles fall through to employee or entity security checks, which models
 * found in the request properties can redirect.
 */
using System;

using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Web.Http.Filters;

using VIP.Base.BaseCsla;

using ZalsaZo.API.Content;
using ZalsaZo.API.Employee;
using ZalsaZo.API.Security;
using ZalsaZo.API.Workflow;
using ZalsaZo.DalmeNia.Models;
using Sage.Base.WebAPI.Content.Models;
using Sage.Base.WebAPI.Security.Models;
using Sage.Base.WebAPI.Security.Services;
using static Sage.Base.WebAPI.Security.SecurityCommon;

using ZalsaZo.WebAPI.Base.Models;
using ZalsaZo.WebAPI.Base.Filters;
using ZalsaZo.WebAPI.Base.Helpers;
using ZalsaZo.WebAPI.Base.Interfaces;
using Sage.DataPortal.BaseLib.WebAPI.Extensions;

using Newtonsoft.Json;

namespace ZalsaZo.WebAPI.Base.Services
{
    /// <summary>
    /// Stateless implementation of ICheckSecurityService: it declares no fields, so each call works
    /// only from the request, filter and arguments it is given, and one instance can serve any
    /// number of calls.
    /// </summary>
    public class CheckSecurityService : ICheckSecurityService, IDisposable
    {
        /// <summary>
        /// ActionFilter must be a SecurityBaseActionFilter, because the cast below throws
        /// otherwise; some branches also cast it to ModuleSecurityFilter or PortalTypeFilter.
        /// Arguments holds the action arguments that several checks scan by key or by reflection.
        /// The result starts as allowed with an empty message, and every exit returns it either
        /// unchanged or with Result set to false and a message. A branch whose check passes can
        /// still leave a message set (the API URL branches do), so callers should decide on Result
        /// and not on the message.
        /// </summary>
        public async Task<CheckSecurityResultModel> CheckSecurityPerType(HttpRequestMessage request, ActionFilterAttribute ActionFilter, Dictionary<string, object> Arguments)
        {
            CallSecurityType callSecurityType = ((SecurityBaseActionFilter)ActionFilter).SecurityCallType;
            // Starting from allowed means any branch that only writes a message on denial keeps
            // the allow when its check passes.
            CheckSecurityResultModel result = new CheckSecurityResultModel { ErrorContent = "", Result = true };

            // This runs before any lookup, so an unauthenticated caller never reaches the database
            // checks. GetOwinContext needs the request to be hosted under OWIN.
            if (!request.GetOwinContext().Authentication.User.Identity.IsAuthenticated)
            {
                result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.NotAuthenticated;
                result.Result = false;
                return result;
            }
                        
            // The employee and entity targets come from the route. The employee target may later
            // be replaced by a process applicant or by a claim applicant model; the entity target
            // is used as it stands.
            var actionOnEmployeeID = request.GetRouteValue<int?>("employeeID");            
            int? actionOnEntityID = request.GetRouteValue<int?>("entityID");
            int? stepApproverID = null;

            // The -1 default holds only when the property is missing. If it is present but not
            // numeric, int.TryParse writes 0 into the out variable, so a value of "abc" leaves
            // impersonatedEntityID at 0, not -1.
            int impersonatedEntityID = -1;
            object impersonatedEntityIDOut;            
            request.Properties.TryGetValue("http://www.sage.com/identity/impersonatedentityid", out impersonatedEntityIDOut);
            if (impersonatedEntityIDOut != null)
            {
                int.TryParse(impersonatedEntityIDOut.ToString(), out impersonatedEntityID);
            }

            // When a submitter model is present, the process ID comes from the model instead of
            // the route, and the step approver ID stays null.
            ProcessSubmitterModel processSubmitter;
            request.Properties.TryGetValue(ProcessSubmitterModel.ModelName, out processSubmitter);
            int? processID;
            if (processSubmitter != null)
            {
                processID = processSubmitter.ProcessID;

                int? approverID = processSubmitter.ApproverGenEntityID;
                // Removing the model after reading it means any later read of the request
                // properties in this request no longer finds it.
                request.Properties.Remove(ProcessSubmitterModel.ModelName);
                // Equals on int takes an object, so each int? is boxed: a null approver boxes to
                // null and never matches. Example: impersonated 12 passes with approver 12, or
                // with approver null and nominated approver 12; with approver 30 and nominated 40
                // it is denied.
                if (!impersonatedEntityID.Equals(approverID) && !impersonatedEntityID.Equals(processSubmitter.NominatedApproverGenEntityID))
                {
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.ApproverEntityIDIsNotTheSameAsTheImperso;
                    result.Result = false;
                    return result;
                }
            }
            else
            {
                // Without a submitter model, both the process and the step approver come from
                // route values.
                processID = request.GetRouteValue<int?>("processID");
                stepApproverID = request.GetRouteValue<int?>("stepApproverID");
                // A valid step approver ID requires the impersonated entity to be allowed on that
                // step; any non-empty error text from the shared check is copied into the result
                // as the denial.
                if (stepApproverID.HasValidValue())
                {
                    var stepModel = await ZalsaZo.API.Base.CommonFunctions.IsEntityAllowedForThisStepApprover(stepApproverID.Value, impersonatedEntityID);
                    if (!string.IsNullOrEmpty(stepModel.ErrorContent))
                    {
                        result.ErrorContent = stepModel.ErrorContent;
                        result.Result = false;
                        return result;
                    }
                }
            }

            // A valid step approver ID takes precedence: the process check runs only without one.
            // In the submitter-model path stepApproverID is always null, so the submitter's
            // process is checked here.
            if (!stepApproverID.HasValidValue() && processID.HasValidValue())
            {
                var resultIsEntityAllowedForThisProcess = await ZalsaZo.API.Base.CommonFunctions.IsEntityAllowedForThisProcess(processID.Value, impersonatedEntityID);
                if (!string.IsNullOrEmpty(resultIsEntityAllowedForThisProcess.ErrorContent))
                {
                    result.ErrorContent = resultIsEntityAllowedForThisProcess.ErrorContent;
                    result.Result = false;
                    return result;
                }
            }

            // These stay -1 when their request properties are missing; a present but non-numeric
            // value becomes 0 through int.TryParse.
            int impersonatedEmployeeID = -1;
            int loggedOnGenEntityID = -1;
            int loggedOnVIPUserID = -1;

            // When the route names a process but no employee, the target becomes the applicant of
            // the first row the process lookup returns. An empty or null lookup is a denial whose
            // message is formatted with the process ID.
            if (processID.HasValidValue() && !actionOnEmployeeID.HasValidValue())
            {
                var entityInfoFromProcess = await oGetEntityInfoFromProcessList.GetoGetEntityInfoFromProcessListAsync(new iGetEntityInfoFromProcess(processID.Value), false);
                if (entityInfoFromProcess == null || !entityInfoFromProcess.Any())
                {
                    result.ErrorContent = string.Format(VIP.Base.Localizer.VIPResLocalizer.Web.Common.UnableToFindTheProcessInformationForThis, processID.Value);
                    result.Result = false;
                    return result;
                }

                actionOnEmployeeID = entityInfoFromProcess[0].ApplicantEmployeeID;
            }

            // The raw property object is kept as well, because AllowAccessEmployeeClaims unboxes
            // it directly rather than using the parsed value.
            object impersonatedEmployeeIDOut;
            request.Properties.TryGetValue("http://www.sage.com/identity/impersonatedemployeeid", out impersonatedEmployeeIDOut);
            if (impersonatedEmployeeIDOut != null)
            {
                int.TryParse(impersonatedEmployeeIDOut.ToString(), out impersonatedEmployeeID);
            }

            object loggedOnGenEntityIDOut;
            request.Properties.TryGetValue("http://www.sage.com/identity/loggedonentityid", out loggedOnGenEntityIDOut);
            if (loggedOnGenEntityIDOut != null)
            {
                int.TryParse(loggedOnGenEntityIDOut.ToString(), out loggedOnGenEntityID);
            }

            object loggedOnVIPUserIDOut;
            request.Properties.TryGetValue("http://www.sage.com/identity/vipuserid", out loggedOnVIPUserIDOut);
            if (loggedOnVIPUserIDOut != null)
            {
                int.TryParse(loggedOnVIPUserIDOut.ToString(), out loggedOnVIPUserID);
            }

            // Each branch below returns, except the four HTTP-verb API branches, whose inner URL
            // checks may all miss. A missed URL, or a call type with no branch here, continues to
            // the employee and entity checks further down.
            if (callSecurityType == CallSecurityType.WillCheckLater_Return_Reject)
            {
                // This call type always denies, whatever the identity values are.
                result.Result = false;
                result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                return result;
            }
            else if (callSecurityType == CallSecurityType.FamilyMemberDetails)
            {
                // Passes the raw impersonated-entity object, so the family check can tell a
                // missing property (null) from a present one.
                result.Result = await AllowViewFamilyMemberDetails(impersonatedEntityIDOut, actionOnEntityID);
                if (!result.Result)
                {
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                }
                return result;
            }
            else if (callSecurityType == CallSecurityType.Documents)
            {
                // Document viewing also needs the raw impersonated-entity object, for the same
                // missing-versus-present test, plus the parsed ID for comparisons.
                result.Result = await AllowViewDocument(request, impersonatedEntityIDOut, impersonatedEntityID);
                if (!result.Result)
                {
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                }
                return result;
            }
            else if (callSecurityType == CallSecurityType.CustomDocuments)
            {
                // Custom documents are identified by the action's "input" argument rather than by
                // the route.
                result.Result = await AllowViewCustomDocument(request, impersonatedEntityID, Arguments);
                if (!result.Result)
                {
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                }
                return result;
            }
            else if (callSecurityType == CallSecurityType.UploadDocument)
            {
                // Upload checks read the identifiers from the request body itself.
                result.Result = await AllowUploadDocument(request, impersonatedEntityID);
                if (!result.Result)
                {
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                }
                return result;
            }
            else if (callSecurityType == CallSecurityType.ClonedEntityDetails)
            {
                // Cloned entity details may also be granted through the applicant of the process
                // found above.
                result.Result = await AllowViewClonedEntityDetails(impersonatedEntityIDOut, actionOnEntityID, processID);
                if (!result.Result)
                {
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                }
                return result;
            }
            else if (callSecurityType == CallSecurityType.ModuleParameter)
            {
                // This check writes into result through the ref parameter, and its return value is
                // not used here.
                AllowModuleSecurity(ActionFilter, ref result);
                return result;
            }
            else if (callSecurityType == CallSecurityType.StepAdmin)
            {
                // Uses the step approver ID taken from the route; in the submitter-model path it
                // is null and the check denies.
                AllowStepAdminPrivilege(stepApproverID, ref result);
                return result;
            }
            else if (callSecurityType == CallSecurityType.EntityReports)
            {
                // The target entity is found by scanning the action arguments for an entity ID.
                result.Result = await AllowAccessEntityReportsToImpersonatedEntity(impersonatedEntityIDOut, Arguments);
                if (!result.Result)
                {
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                }
                return result;
            }
            else if (callSecurityType == CallSecurityType.Reports)
            {
                // Compares only the two parsed identity values; no lookup is made.
                result.Result = AllowViewReports(impersonatedEntityID, loggedOnGenEntityID);
                if (!result.Result)
                {
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                }
                return result;
            }
            else if (callSecurityType == CallSecurityType.PortalTypeFilter)
            {
                // Compares the portal type required by the filter with the portal type claim on
                // the request.
                result.Result = AllowPortalTypeFilter(request, ActionFilter);
                if (!result.Result)
                {
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                }
                return result;                
            }
            else if (callSecurityType == CallSecurityType.EmployeeClaimsProcessed)
            {
                // Passes the raw impersonated-employee object, which the claims check unboxes, and
                // the parsed entity and user IDs.
                result.Result = await AllowAccessEmployeeClaims(impersonatedEmployeeIDOut, impersonatedEntityID, loggedOnVIPUserID, Arguments);
                if (!result.Result)
                {
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                }
                return result;
            }
            else if (callSecurityType == CallSecurityType.Process)
            {
                // The process ID is taken from the action arguments, not from the route value read
                // above.
                result.Result = await AllowViewProcess(request, impersonatedEntityID, Arguments);
                if (!result.Result)
                {
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                }
                return result;
            }
            else if (callSecurityType == CallSecurityType.ContractStep)
            {
                // The contract step ID comes from the "contractStepID" argument.
                result.Result = await AllowViewContractStep(request, impersonatedEntityID, Arguments);
                if (!result.Result)
                {
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                }
                return result;
            }
            else if (callSecurityType == CallSecurityType.ViewPerformanceReview)
            {
                // The contract review ID comes from the "contractReviewID" argument.
                result.Result = await AllowViewPerformanceReview(request, impersonatedEntityID, Arguments);
                if (!result.Result)
                {
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                }
                return result;
            }            
            else if (callSecurityType == CallSecurityType.EmployeeTrainingDates)
            {
                // Only the training record named by the "employeeTrainingID" argument is checked;
                // without it the check allows.
                result.Result = await AllowViewEmployeeTraining(impersonatedEntityID, loggedOnGenEntityID, 
                                                          loggedOnVIPUserID, Arguments);
                if (!result.Result)
                {
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                }
                return result;
            }
            else if (callSecurityType == CallSecurityType.EmployeeQualDates)
            {
                // Same rule as training, keyed by the "employeeQualificationID" argument.
                result.Result = await AllowViewEmployeeQualification(impersonatedEntityID, loggedOnGenEntityID,
                                                               loggedOnVIPUserID, Arguments);
                if (!result.Result)
                {
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                }
                return result;
            }
            else if (callSecurityType == CallSecurityType.Notification)
            {
                // The notification ID comes from the route, so the Arguments dictionary passed
                // here is not read by the check.
                result.Result = await AllowViewNotification(request, impersonatedEntityID, loggedOnGenEntityID, loggedOnVIPUserID,
                                                            Arguments);
                if (!result.Result)
                {
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                }
                return result;
            }
            else if (callSecurityType == CallSecurityType.RequiresAPIKey)
            {
                // The key check is synchronous and wrapped in Task.Run. On failure no message is
                // written, so the result carries an empty ErrorContent with Result false.
                result.Result = await Task.Run(() =>
                 {
                     //Requires API Key
                     return RequiresAPIKey(request);
                 });
                return result;
            }
            else if (callSecurityType == CallSecurityType.HasAccessCreateHeaderAPI)
            {
                //has Access to Create New Header
                result.Result = await HasAccessToAPIHeader(request, "C");
                // The API name shown in the message is the last path segment: for
                // "/api/Base/Header/HeaderType/PAY/Create" it is "Create".
                if (!result.Result)
                {
                    string apiName = request.RequestUri.AbsolutePath.Substring(request.RequestUri.AbsolutePath.LastIndexOf("/") + 1);
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess + apiName + " sent: Invalid / does not exit";
                }
                return result;
            }
            else if (callSecurityType == CallSecurityType.HasAccessValidateHeaderAPI)
            {
                //has Access to Validate New Header 
                result.Result = await HasAccessToAPIHeader(request, "V");
                // Validate-header access uses the same header check with a different access code;
                // the denial message is built the same way.
                if (!result.Result)
                {
                    string apiName = request.RequestUri.AbsolutePath.Substring(request.RequestUri.AbsolutePath.LastIndexOf("/") + 1);
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess + apiName + " sent: Invalid / does not exit";
                }
                return result;
            }
            else if (callSecurityType == CallSecurityType.HasAccessProcessHeaderAPI)
            {
                //has Access to Process Created Header
                result.Result = await HasAccessToAPIHeader(request, "P");
                // Process-header access uses the same header check with its own access code.
                if (!result.Result)
                {
                    string apiName = request.RequestUri.AbsolutePath.Substring(request.RequestUri.AbsolutePath.LastIndexOf("/") + 1);
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess + apiName + " sent: Invalid / does not exit";
                }
                return result;
            }
            else if (callSecurityType == CallSecurityType.HasAccessGenericAPI)
            {
                // Generic API access also requires a configured generic entry whose code equals
                // the last URL segment.
                result.Result = await HasAccessToGenericAPI(request, "G");
                if (!result.Result)
                {
                    string apiName = request.RequestUri.AbsolutePath.Substring(request.RequestUri.AbsolutePath.LastIndexOf("/") + 1);
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess + apiName + " sent: Invalid / does not exit";
                }
                return result;
            }
            else if (callSecurityType == CallSecurityType.HasAccessToPostAPI)
            {
                // The whole request URI, lowercased, is matched by substring and the first match
                // wins, so order matters. A URL containing "createhierarchyheaderitem" also
                // contains "createhierarchyheader" and is caught by that earlier branch, which
                // runs the same hierarchy check.
                string httpMethod = request.RequestUri.ToString().ToLower();
                
                #region Post
                // In these URL branches the message is set whether or not the key has access;
                // Result alone says which.
                if (httpMethod.Contains("api/apibase/entity/c"))
                {
                    result.Result = await HasAccessToEntityAPI(request, "O");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (httpMethod.Contains("api/apibase/createjobgrades"))
                {
                    result.Result = await HasAccessToJobGradeAPI(request, "O");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (httpMethod.Contains("api/apibase/gethierarchy"))
                {
                    result.Result = await HasAccessToHierarchyAPI(request, "O");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (httpMethod.Contains("api/apibase/createhierarchyheader"))
                {
                    result.Result = await HasAccessToHierarchyAPI(request, "O");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (httpMethod.Contains("api/apibase/createhierarchyheaderitem"))
                {
                    result.Result = await HasAccessToHierarchyAPI(request, "O");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (httpMethod.Contains("api/apibase/leaveadjustment"))
                {
                    result.Result = await HasAccessToLeaveAdjustmentAPI(request, "O");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (httpMethod.Contains("api/apibase/employee"))
                {
                    // "api/apibase/employee" is a broad substring, so it catches any employee URL
                    // not matched earlier.
                    result.Result = await HasAccessToEmployeeAPI(request, "O");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (httpMethod.Contains("api/apibase/jobtitle"))
                {
                    result.Result = await HasAccessToJobTitleAPI(request, "O");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (httpMethod.Contains("api/apibase/motorvehiclefringebenefit"))
                {
                    result.Result = await HasAccessToMotorVehicleFringeBenefitAPI(request, "O");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (httpMethod.Contains("api/apibase/ulbatch"))
                {
                    result.Result = await HasAccessToUnitLineBatchAPI(request, "O");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                #endregion

            }
            else if (callSecurityType == CallSecurityType.HasAccessToPutAPI)
            {
                string httpMethod = request.RequestUri.ToString().ToLower();

                #region Put
                // Update URLs pass the access code "U" to the same per-area key checks that
                // creation uses with "O".
                if (httpMethod.Contains("api/apibase/entity/u"))
                {
                    result.Result = await HasAccessToEntityAPI(request, "U");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (httpMethod.Contains("api/apibase/updatejobgrade"))
                {
                    result.Result = await HasAccessToJobGradeAPI(request, "U");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (httpMethod.Contains("api/apibase/updatehierarchyheader"))
                {
                    result.Result = await HasAccessToHierarchyAPI(request, "U");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (httpMethod.Contains("api/apibase/updatehierarchyheaderitem"))
                {
                    result.Result = await HasAccessToHierarchyAPI(request, "U");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (httpMethod.Contains("api/apibase/jobtitle/update"))
                {
                    result.Result = await HasAccessToJobTitleAPI(request, "U");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (httpMethod.Contains("api/apibase/employee"))
                {
                    result.Result = await HasAccessToEmployeeAPI(request, "U");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (httpMethod.Contains("api/apibase/motorvehiclefringebenefit/update"))
                {
                    result.Result = await HasAccessToMotorVehicleFringeBenefitAPI(request, "U");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (httpMethod.Contains("api/apibase/ulbatch"))
                {
                    result.Result = await HasAccessToUnitLineBatchAPI(request, "U");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (httpMethod.Contains("api/apibase/pmaintenance"))
                {
                    // Maintenance updates use their own header type check.
                    result.Result = await HasAccessToPMaintenance(request, "U");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                #endregion

            }
            else if (callSecurityType == CallSecurityType.HasAccessToGetAPI)
            {
                string httpMethod = request.RequestUri.ToString().ToLower();

                #region Get
                // Read URLs pass the access code "E"; two of them sit outside the "api/apibase"
                // prefix.
                if (httpMethod.Contains("api/apibase/entity/get"))
                {
                    result.Result = await HasAccessToEntityAPI(request, "E");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (httpMethod.Contains("api/employee/employeesincreasehistory"))
                {
                    result.Result = await HasAccessToEmployeeIncreaseHistory(request, "E");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (httpMethod.Contains("api/employeemedical/getmedicalaidrules"))
                {
                    result.Result = await HasAccessToMedicalAid(request, "E");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (httpMethod.Contains("api/apibase/getjobgrade"))
                {
                    result.Result = await HasAccessToJobGradeAPI(request, "E");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (httpMethod.Contains("api/apibase/jobtitle/getjobtitles"))
                {
                    result.Result = await HasAccessToJobTitleAPI(request, "E");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (httpMethod.Contains("api/apibase/employee"))
                {
                    result.Result = await HasAccessToEmployeeAPI(request, "E");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (httpMethod.Contains("api/apibase/pspdf"))
                {
                    // Payslip and tax certificate downloads each have their own header type.
                    result.Result = await HasAccessToPayslipPdfAPI(request, "E");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (httpMethod.Contains("api/apibase/txcert"))
                {
                    result.Result = await HasAccessToTaxCertPdfAPI(request, "E");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (httpMethod.Contains("api/apibase/motorvehiclefringebenefit/getmotorvehicles"))
                {
                    result.Result = await HasAccessToMotorVehicleFringeBenefitAPI(request, "E");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (httpMethod.Contains("api/apibase/ulbatch"))
                {
                    result.Result = await HasAccessToUnitLineBatchAPI(request, "E");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (httpMethod.Contains("api/apibase/pmaintenance"))
                {
                    result.Result = await HasAccessToPMaintenance(request, "E");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                #endregion

            }
            else if (callSecurityType == CallSecurityType.HasAccessToDeleteAPI)
            {
                //has Access to Delete
                string httpMethod = request.RequestUri.ToString().ToLower();

                #region Delete
                // Only unit line batch URLs have a delete check; any other delete URL falls
                // through to the employee checks below.
                if (httpMethod.Contains("api/apibase/ulbatch"))
                {
                    result.Result = await HasAccessToUnitLineBatchAPI(request, "D");
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                #endregion
            }

            // Reached by call types with no branch above and by API branches whose URLs matched
            // nothing. The request-property models below are checked in a fixed order, and the
            // first one found decides the result.
            ChangePasswordEmployeeModel cpEmployeeModel;
            request.Properties.TryGetValue(ChangePasswordEmployeeModel.ModelName, out cpEmployeeModel);
            if (cpEmployeeModel != null)
            {
                var canChangePassword = false;
                // Access is granted when the caller passes security for at least one listed
                // employee, and the loop stops at the first pass. An empty list leaves
                // canChangePassword false, so the request is denied.
                foreach (var actionOnEmpID in cpEmployeeModel.EmployeeList)
                {
                    if (await BaseCallSecurity.CheckSecurity(impersonatedEmployeeID, loggedOnGenEntityID, loggedOnVIPUserID, actionOnEmpID, ActionFilter))
                    {
                        canChangePassword = true;
                        break;
                    }
                }

                if (!canChangePassword)
                {
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.ThePasswordCannotBeChangedDueToSecurity;
                }

                result.Result = canChangePassword;
                return result;
            }

            // Same any-one-employee rule as the password change, with its own denial message.
            CreateUserBindingModel createUserModel;
            request.Properties.TryGetValue(CreateUserBindingModel.ModelName, out createUserModel);
            if (createUserModel != null)
            {
                var canChangePassword = false;
                foreach (var actionOnEmpID in createUserModel.EmployeeList)
                {
                    if (await BaseCallSecurity.CheckSecurity(impersonatedEmployeeID, loggedOnGenEntityID, loggedOnVIPUserID, actionOnEmpID, ActionFilter))
                    {
                        canChangePassword = true;
                        break;
                    }
                }

                if (!canChangePassword)
                {
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.UserAccountCannotBeCreatedDueToSecurity;
                }

                result.Result = canChangePassword;
                return result;
            }

            // A claim applicant model replaces the target employee, overriding both the route
            // value and a process applicant found earlier.
            ClaimApplicantModel claimApplicantModel;
            request.Properties.TryGetValue(ClaimApplicantModel.ModelName, out claimApplicantModel);
            if (claimApplicantModel != null)
            {
                actionOnEmployeeID = claimApplicantModel.ApplicantEmployeeID;
            }            

            // A model with a positive EmployeeID makes that employee the target instead of
            // actionOnEmployeeID.
            ImpersonationEmployeeModel impersonationEmployee;
            request.Properties.TryGetValue("ImpersonationEmployeeModel", out impersonationEmployee);
            if (impersonationEmployee != null && impersonationEmployee.EmployeeID > 0)
            {
                var resultCheckSecurity = await BaseCallSecurity.CheckSecurity(impersonatedEmployeeID, loggedOnGenEntityID, loggedOnVIPUserID, impersonationEmployee.EmployeeID, ActionFilter);
                if (!resultCheckSecurity)
                {
                    // string.Format inserts the call type only if the message contains a
                    // placeholder; otherwise the message is returned as it is.
                    result.ErrorContent = string.Format(VIP.Base.Localizer.VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct, callSecurityType);
                }
                result.Result = resultCheckSecurity;
                return result;
            }
            else
            {
                bool ret = false;
                // EntityIDSecurity checks the route's entity target; every other remaining call
                // type checks the employee target, which may still be null.
                if (callSecurityType == CallSecurityType.EntityIDSecurity)
                {
                    ret = await BaseCallSecurity.CheckImpersonationEntitySecurity(impersonatedEmployeeID, loggedOnGenEntityID, loggedOnVIPUserID, actionOnEntityID);
                }
                else
                {
                    ret = await BaseCallSecurity.CheckSecurity(impersonatedEmployeeID, loggedOnGenEntityID, loggedOnVIPUserID, actionOnEmployeeID, ActionFilter);
                }
                if (!ret)
                {
                    result.ErrorContent = string.Format(VIP.Base.Localizer.VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct, callSecurityType);
                }
                result.Result = ret;
                return result;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal without
        /// ending it: "O'Neil" becomes "O''Neil". Null stays null, and string.Format writes a null
        /// argument as an empty string.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Allows when the impersonated-entity property is missing. Otherwise it allows only when
        /// the target is that entity itself or a family relation of it.
        /// </summary>
        private async Task<bool> AllowViewFamilyMemberDetails(object impersonatedEntityIDOut, int? actionOnEntityID)
        {
            bool access = true;
            // A missing property leaves access at true, so the check passes only through this
            // branch.
            if (impersonatedEntityIDOut != null)
            {
                access = false;
                // The property value must be a boxed int here, since the cast is an unboxing, and
                // actionOnEntityID must have a value or .Value throws.
                if ((int)impersonatedEntityIDOut == actionOnEntityID.Value)
                {
                    access = true;
                    return access;
                }
                else
                {
                    // A null model leaves access false. A null IsRelationship becomes false
                    // through GetValueOrDefault.
                    var model = await IsFamilyMemberCommand.CallIsFamilyMemberCommandAsync(new iIsFamilyMember((int)impersonatedEntityIDOut, actionOnEntityID.Value));
                    if (model != null)
                    {
                        access = model.IsRelationship.GetValueOrDefault();
                        return access;
                    }
                }
            }
            return access;
        }

        /// <summary>
        /// Allows unless a document's links show it belongs to someone the impersonated entity may
        /// not see. Missing impersonation, no document ID, or no file info all allow.
        /// </summary>
        private async Task<bool> AllowViewDocument(HttpRequestMessage request, object impersonatedEntityIDOut, int impersonatedEntityID)
        {
            bool access = true;
            if (impersonatedEntityIDOut != null)
            {
                // The document ID is taken from the "documentID" route value, then from "id"; zero
                // or negative means no document was named.
                int documentID = request.GetRouteValue<int>("documentID", 0);
                if (documentID <= 0)
                {
                    documentID = request.GetRouteValue<int>("id", 0);
                }
                if (documentID > 0)
                {
                    access = true;
                    var model = await GetAPIContentFileInfoCommand.CallGetAPIContentFileInfoCommandAsync(new iGetAPIContentFileInfo(documentID));
                    if (model != null)
                    {
                        // The checks below run only when the caller is not the submitter and the
                        // file has a related table outside the listed ones. An empty related
                        // table, any "contractreview..." table, or one of the named tables leaves
                        // access at true.
                        if (model.SubmitterGenEntityID != impersonatedEntityID
                            && !string.IsNullOrEmpty(model.RelatedTable)
                            && !model.RelatedTable.ToLower().StartsWith("contractreview")
                            && model.RelatedTable.ToLower() != "processdef"
                            && model.RelatedTable.ToLower() != "recruitment"
                            && model.RelatedTable.ToLower() != "actionnotification"
                            && model.RelatedTable.ToLower() != "notificationtemplate"
                            && model.RelatedTable.ToLower() != "contracttemplateheader"
                            && model.RelatedTable.ToLower() != "notificationheader")
                        {
                            // For review lines and headers, being the reviewed entity, the
                            // reviewer or the reports-to entity on any matching review line grants
                            // access. No match falls on to the checks below.
                            if (model.RelatedTable.ToLower().Equals("reviewline") || model.RelatedTable.ToLower().Equals("reviewheader"))
                            {
                                if (model.RelatedKey != null)
                                {
                                    int relatedLineID = model.RelatedTable.ToLower().Equals("reviewline") ? model.RelatedKey.Value : 0;
                                    int relatedHeaderID = model.RelatedTable.ToLower().Equals("reviewheader") ? model.RelatedKey.Value : 0;
                                    var resultContentReviewHeaderInfo = oGetContentReviewLineEntityInfoList.GetoGetContentReviewLineEntityInfoList(new iGetContentReviewLineEntityInfo(relatedHeaderID, relatedLineID));
                                    if (resultContentReviewHeaderInfo != null && resultContentReviewHeaderInfo.Any())
                                    {
                                        foreach (var reviewLineInfo in resultContentReviewHeaderInfo)
                                        {
                                            //User has access to it if they are in the review header list
                                            if (reviewLineInfo.GenEntityID == impersonatedEntityID ||
                                                reviewLineInfo.ReviewerGenEntityID == impersonatedEntityID ||
                                                reviewLineInfo.ReportsToEntityID == impersonatedEntityID)
                                            {
                                                access = true;
                                                return access;
                                            }
                                        }
                                    }
                                }

                            }

                            // Process and step-approver documents return the shared check's Result
                            // directly, without the related-content checks below. A null related
                            // key falls on to those checks instead.
                            if (model.RelatedTable.ToLower().Equals("process"))
                            {
                                if (model.RelatedKey != null)
                                {
                                    var resultCheckSecurityResult = await ZalsaZo.API.Base.CommonFunctions.IsEntityAllowedForThisProcess(model.RelatedKey.Value, impersonatedEntityID);
                                    return resultCheckSecurityResult.Result;
                                }
                            }
                            else if (model.RelatedTable.ToLower().Equals("stepapprover"))
                            {
                                if (model.RelatedKey != null)
                                {
                                    var resultCheckSecurityResult = await ZalsaZo.API.Base.CommonFunctions.IsEntityAllowedForThisStepApprover(model.RelatedKey.Value, impersonatedEntityID);
                                    return resultCheckSecurityResult.Result;
                                }
                            }
                            // The custom SQL names the content header source the related lookup
                            // reads for this document ID.
                            var documentRelation = new iGetRelatedContentFileInfo(documentID);
                            documentRelation.CustomSqlList.Add(new VIP.Base.Si.Base.CustomSQL("Content.ContentHeader"));
                            var relatedContent = await GetRelatedContentFileInfoCommand.CallGetRelatedContentFileInfoCommandAsync(documentRelation);
                            if (relatedContent != null)
                            {
                                // Being allowed on the related process grants access at once,
                                // because access is still true from above.
                                bool canViewProcess = false;
                                if (relatedContent.ProcessID > 0)
                                {
                                    var checkResult = await ZalsaZo.API.Base.CommonFunctions.IsEntityAllowedForThisProcess(relatedContent.ProcessID, impersonatedEntityID);
                                    if (string.IsNullOrEmpty(checkResult.ErrorContent))
                                    {
                                        canViewProcess = true;
                                    }
                                }

                                if (!canViewProcess)
                                {
                                    // Being the related entity or its submitter keeps access at
                                    // true; otherwise the document is denied unless the table
                                    // allows a reports-to grant.
                                    if (relatedContent.GenEntityID != impersonatedEntityID &&
                                    relatedContent.SubmitterGenEntityID != impersonatedEntityID)
                                    {
                                        // For development plans, training and qualifications, a
                                        // manager reach is tried against the related entity first
                                        // and then the submitter.
                                        if (model.RelatedTable.ToLower() == "developmentplanposition" ||
                                            model.RelatedTable.ToLower() == "developmentplanpersonal" ||
                                            model.RelatedTable.ToLower() == "employeetraining" ||
                                            model.RelatedTable.ToLower() == "employeequalification")
                                        {
                                            access = await BaseCallSecurity.AccessEntityReportsToImpersonatedEntity(impersonatedEntityID, relatedContent.GenEntityID);
                                            if (!access)
                                            {
                                                access = await BaseCallSecurity.AccessEntityReportsToImpersonatedEntity(impersonatedEntityID, relatedContent.SubmitterGenEntityID);
                                            }
                                            if (access)
                                            {
                                                return access;
                                            }
                                        }
                                        // Denies when no process grant, ownership or reports-to
                                        // grant applied.
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Every path that no rule denied ends here with access still true.
            return access;
        }

        /// <summary>
        /// Reads the document identifiers from the upload body and applies the same table rules as
        /// custom document viewing. A body whose identifiers cannot be read is denied.
        /// </summary>
        private async Task<bool> AllowUploadDocument(HttpRequestMessage request, int impersonatedEntityID)
        {
            bool access = true;

            var content = request.Content;
            // Buffering the content lets it be read here and still be read again later when the
            // request is handled.
            await content.LoadIntoBufferAsync();
            var jsonString = await content.ReadAsStringAsync();

            // Only the first ten lines are searched, and the first one holding a brace-enclosed
            // block is taken, trimmed, as the JSON identifier.
            string[] list = jsonString.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

            string str = string.Empty;

            //Search in the first 10
            for (int i = 0; i < 10 && i < list.Length; i++)
            {
                // The pattern needs an opening brace, one or more characters that are not a
                // closing brace, then a closing brace, so "{}" does not match.
                if (System.Text.RegularExpressions.Regex.IsMatch(list[i], "\\{[^\\}]+\\}"))
                {
                    str = list[i].Trim();
                    break;
                }
            }

            ContentFileCustomIdentifierModel contentFileCustomIdentifierModel = null;

            try
            { 
                // RelatedKey and EntryPointKey, when given, must each parse as a single int;
                // "12,15" or "abc" denies the upload.
                contentFileCustomIdentifierModel = JsonConvert.DeserializeObject<ContentFileCustomIdentifierModel>(str);
                int intTest = -1;
                if (contentFileCustomIdentifierModel != null && !string.IsNullOrEmpty(contentFileCustomIdentifierModel.RelatedKey) &&
                    !int.TryParse(contentFileCustomIdentifierModel.RelatedKey, out intTest))
                {
                    return false;
                }

                intTest = -1;
                if (contentFileCustomIdentifierModel != null && !string.IsNullOrEmpty(contentFileCustomIdentifierModel.EntryPointKey) &&
                    !int.TryParse(contentFileCustomIdentifierModel.EntryPointKey, out intTest))
                {
                    return false;
                }
            }
            catch
            {
                // Any exception in the parsing block, including malformed JSON, denies the upload.
                return false;
            }

            // Identifiers that form a valid custom-identifier object follow the table rules;
            // otherwise the body is read again as a process or step-approver identification.
            if (contentFileCustomIdentifierModel != null && contentFileCustomIdentifierModel.IsValidObject())
            {
                if (!string.IsNullOrEmpty(contentFileCustomIdentifierModel.RelatedTable))
                {
                    // The listed tables allow any upload that names a related key; with an empty
                    // key the checks continue below.
                    if (contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("recruitment") ||
                    contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("processdef") ||
                    contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("actionnotification") ||
                    contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("notificationtemplate") ||
                    contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("contracttemplateheader") ||
                    contentFileCustomIdentifierModel.RelatedTable.ToLower().StartsWith("contractreview") ||
                    contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("notificationheader") ||
                    contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("contractheader"))
                    {
                        if (!string.IsNullOrEmpty(contentFileCustomIdentifierModel.RelatedKey))
                        {
                            return true;
                        }
                    }
                }
                // A review line or header grants when the caller appears on any matching review
                // line; no match falls on to the later branches.
                if (contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("reviewline") ||
                    contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("reviewheader"))
                {
                    if (!string.IsNullOrEmpty(contentFileCustomIdentifierModel.RelatedKey))
                    {
                        int relatedLineID = 0;
                        int relatedHeaderID = 0;
                        if (contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("reviewline"))
                        {
                            int.TryParse(contentFileCustomIdentifierModel.RelatedKey, out relatedLineID);
                        }
                        if (contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("reviewheader"))
                        {
                            int.TryParse(contentFileCustomIdentifierModel.RelatedKey, out relatedHeaderID);
                        }
                        var resultContentReviewHeaderInfo = oGetContentReviewLineEntityInfoList.GetoGetContentReviewLineEntityInfoList(new iGetContentReviewLineEntityInfo(relatedHeaderID, relatedLineID));
                        if (resultContentReviewHeaderInfo != null && resultContentReviewHeaderInfo.Any())
                        {
                            foreach (var reviewLineInfo in resultContentReviewHeaderInfo)
                            {
                                //User has access to it if they are in the review header list
                                if (reviewLineInfo.GenEntityID == impersonatedEntityID ||
                                    reviewLineInfo.ReviewerGenEntityID == impersonatedEntityID ||
                                    reviewLineInfo.ReportsToEntityID == impersonatedEntityID)
                                {
                                    access = true;
                                    return access;
                                }
                            }
                        }
                    }

                }
                // A process key must be numeric and the caller allowed on that process; an empty
                // ErrorContent from the shared check means allowed.
                if (!string.IsNullOrEmpty(contentFileCustomIdentifierModel.RelatedTable) &&
                    contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("process") && !string.IsNullOrEmpty(contentFileCustomIdentifierModel.RelatedKey))
                {
                    int relatedKeyID = -1;
                    if (int.TryParse(contentFileCustomIdentifierModel.RelatedKey, out relatedKeyID))
                    {
                        var resultCheckSecurityResult = await ZalsaZo.API.Base.CommonFunctions.IsEntityAllowedForThisProcess(relatedKeyID, impersonatedEntityID);
                        if (string.IsNullOrEmpty(resultCheckSecurityResult.ErrorContent))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (!string.IsNullOrEmpty(contentFileCustomIdentifierModel.RelatedTable) &&
                    contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("stepapprover") && !string.IsNullOrEmpty(contentFileCustomIdentifierModel.RelatedKey))
                {
                    // A step approver key follows the same rule against the step approver check.
                    int relatedKeyID = -1;
                    if (int.TryParse(contentFileCustomIdentifierModel.RelatedKey, out relatedKeyID))
                    {
                        var resultCheckSecurityResult = await ZalsaZo.API.Base.CommonFunctions.IsEntityAllowedForThisStepApprover(relatedKeyID, impersonatedEntityID);
                        if (string.IsNullOrEmpty(resultCheckSecurityResult.ErrorContent))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // Builds a one-row derived table from the identifier values, with quotes
                    // doubled so each value stays one literal. RelatedTable "Leave" and RelatedKey
                    // "7" become '{Leave}' as RelatedTable and '7' as RelatedKey, with submitter
                    // NULL and entity 0 as fixed columns.
                    string sql = string.Format(@"(Select NULL as ContentHeaderID, 
                                         '{0}' as RelatedTable, 
                                         '{1}' as RelatedKey,
                                         '{2}' as EntryTable, 
                                         '{3}' as EntryKey, 
                                         NULL as SubmitterGenEntityID, 
                                         0 as GenEntityID)", EscapeSqlLiteral(contentFileCustomIdentifierModel.RelatedTable), EscapeSqlLiteral(contentFileCustomIdentifierModel.RelatedKey),
                                         EscapeSqlLiteral(contentFileCustomIdentifierModel.EntryPointTable), EscapeSqlLiteral(contentFileCustomIdentifierModel.EntryPointKey));
                    // Document ID 0 is passed because the row to resolve is supplied by the custom
                    // SQL, not looked up by ID.
                    var documentRelation = new iGetRelatedContentFileInfo(0);
                    documentRelation.CustomSqlList.Add(new VIP.Base.Si.Base.CustomSQL(sql));
                    var relatedContent = await GetRelatedContentFileInfoCommand.CallGetRelatedContentFileInfoCommandAsync(documentRelation);
                    if (relatedContent != null)
                    {
                        bool canViewProcess = false;
                        if (relatedContent.ProcessID > 0)
                        {
                            var checkResult = await ZalsaZo.API.Base.CommonFunctions.IsEntityAllowedForThisProcess(relatedContent.ProcessID, impersonatedEntityID);
                            if (string.IsNullOrEmpty(checkResult.ErrorContent))
                            {
                                canViewProcess = true;
                            }
                        }

                        if (!canViewProcess)
                        {
                            // The denial below needs a non-zero submitter different from the
                            // caller; a submitter of 0 skips it and the method ends by allowing.
                            if (relatedContent.GenEntityID != impersonatedEntityID &&
                            (relatedContent.SubmitterGenEntityID != 0 && relatedContent.SubmitterGenEntityID != impersonatedEntityID))
                            {
                                if (contentFileCustomIdentifierModel.RelatedTable.ToLower() == "developmentplanposition" ||
                                    contentFileCustomIdentifierModel.RelatedTable.ToLower() == "developmentplanpersonal" ||
                                    contentFileCustomIdentifierModel.RelatedTable.ToLower() == "employeetraining" ||
                                    contentFileCustomIdentifierModel.RelatedTable.ToLower() == "employeequalification")
                                {
                                    access = await BaseCallSecurity.AccessEntityReportsToImpersonatedEntity(impersonatedEntityID, relatedContent.GenEntityID);
                                    if (!access)
                                    {
                                        access = await BaseCallSecurity.AccessEntityReportsToImpersonatedEntity(impersonatedEntityID, relatedContent.SubmitterGenEntityID);
                                    }
                                    if (access)
                                    {
                                        return true;
                                    }
                                }
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // When no related content is found, the upload is allowed.
                        return true;
                    }
                }
            }
            else
            {
                // Without a valid custom identifier, the same JSON text is read as a content
                // identification with a process or step approver.
                ContentIdentificationModel contentIdentificationModel = null;

                try
                {
                    contentIdentificationModel = JsonConvert.DeserializeObject<ContentIdentificationModel>(str);
                }
                catch
                {
                    return false;
                }

                if (contentIdentificationModel != null && contentIdentificationModel.ProcessID > 0)
                {
                    var resultCheckSecurityResult = await ZalsaZo.API.Base.CommonFunctions.IsEntityAllowedForThisProcess(contentIdentificationModel.ProcessID, impersonatedEntityID);
                    if (string.IsNullOrEmpty(resultCheckSecurityResult.ErrorContent))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (contentIdentificationModel != null && contentIdentificationModel.StepApproverID.HasValidValue())
                {
                    var resultCheckSecurityResult = await ZalsaZo.API.Base.CommonFunctions.IsEntityAllowedForThisStepApprover(contentIdentificationModel.StepApproverID.Value, impersonatedEntityID);
                    if (string.IsNullOrEmpty(resultCheckSecurityResult.ErrorContent))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }

                // An identification with neither a positive process ID nor a valid step approver
                // is denied.
                return false;
            }
            // Reached only from the custom-identifier path when no branch returned a decision.
            return true;
        }

        /// <summary>
        /// Checks the custom identifier passed as the action's "input" argument. A missing or
        /// differently typed argument allows, and malformed keys deny.
        /// </summary>
        private async Task<bool> AllowViewCustomDocument(HttpRequestMessage request, int impersonatedEntityID, Dictionary<string, object> Arguments)
        {
            ContentFileCustomIdentifierModel contentFileCustomIdentifierModel = null;

            try
            {
                if (Arguments.ContainsKey("input") && Arguments["input"] is ContentFileCustomIdentifierModel)
                {
                    contentFileCustomIdentifierModel = Arguments["input"] as ContentFileCustomIdentifierModel;
                }
                

                // No identifier means nothing to restrict, so the call is allowed.
                if (contentFileCustomIdentifierModel == null)
                {
                    return true;
                }


                //Only support individual ids
                int intTest = -1;
                // A non-numeric RelatedKey is accepted only as a comma list of ints, and each key
                // is checked on its own. "12,15" runs the check twice and allows only if both
                // pass; "12,x" and "12,,15" deny at the first bad key.
                if (contentFileCustomIdentifierModel != null && !string.IsNullOrEmpty(contentFileCustomIdentifierModel.RelatedKey) &&
                    !int.TryParse(contentFileCustomIdentifierModel.RelatedKey, out intTest))
                {
                    if (!string.IsNullOrEmpty(contentFileCustomIdentifierModel.RelatedKey) &&
                    contentFileCustomIdentifierModel.RelatedKey.Contains(","))
                    {
                        string[] arrList = contentFileCustomIdentifierModel.RelatedKey.Split(',');
                        foreach (string key in arrList)
                        {
                            if (int.TryParse(key, out intTest))
                            {
                                // Each per-key model copies the table and entry point values, so
                                // only the related key differs from the input.
                                var keyModel = new ContentFileCustomIdentifierModel { RelatedTable = contentFileCustomIdentifierModel.RelatedTable, RelatedKey = key, EntryPointTable = contentFileCustomIdentifierModel.EntryPointTable, EntryPointKey = contentFileCustomIdentifierModel.EntryPointKey };
                                if (await AllowViewCustomDocument(keyModel, impersonatedEntityID))
                                {
                                    continue;
                                }
                                return false;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        return true;
                    }
                    else
                    {
                        // A non-numeric key without commas is denied.
                        return false;
                    }
                }

                intTest = -1;
                if (contentFileCustomIdentifierModel != null && !string.IsNullOrEmpty(contentFileCustomIdentifierModel.EntryPointKey) &&
                    !int.TryParse(contentFileCustomIdentifierModel.EntryPointKey, out intTest))
                {
                    // The entry point key must be a single int. A comma list of related keys
                    // returns before this check runs.
                    return false;
                }
            }
            catch
            {
                // Exceptions raised while reading or checking the argument deny access; the final
                // check below is outside this block.
                return false;
            }

            // Single-key identifiers reach this shared rule set directly.
            return await AllowViewCustomDocument(contentFileCustomIdentifierModel, impersonatedEntityID);            
        }

        /// <summary>
        /// The table rules for one custom identifier. An invalid or null identifier, no related
        /// content, or no denial all end in allow.
        /// </summary>
        private async Task<bool> AllowViewCustomDocument(ContentFileCustomIdentifierModel contentFileCustomIdentifierModel, int impersonatedEntityID)
        {
            if (contentFileCustomIdentifierModel != null && contentFileCustomIdentifierModel.IsValidObject())
            {
                if (!string.IsNullOrEmpty(contentFileCustomIdentifierModel.RelatedTable))
                {
                    if (contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("recruitment") ||
                    contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("processdef") ||
                    contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("actionnotification") ||
                    contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("notificationtemplate") ||
                    contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("contracttemplateheader") ||
                    contentFileCustomIdentifierModel.RelatedTable.ToLower().StartsWith("contractreview") ||
                    contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("notificationheader") ||
                    contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("contractheader"))
                    {
                        if (!string.IsNullOrEmpty(contentFileCustomIdentifierModel.RelatedKey))
                        {
                            return true;
                        }
                    }
                }
                // Reached even when the listed-table branch did not return, for example with an
                // empty key on an exempt table.
                if (contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("reviewline") ||
                    contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("reviewheader"))
                {
                    if (!string.IsNullOrEmpty(contentFileCustomIdentifierModel.RelatedKey))
                    {
                        int relatedLineID = 0;
                        int relatedHeaderID = 0;
                        if (contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("reviewline"))
                        {
                            int.TryParse(contentFileCustomIdentifierModel.RelatedKey, out relatedLineID);
                        }
                        if (contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("reviewheader"))
                        {
                            int.TryParse(contentFileCustomIdentifierModel.RelatedKey, out relatedHeaderID);
                        }
                        var resultContentReviewHeaderInfo = oGetContentReviewLineEntityInfoList.GetoGetContentReviewLineEntityInfoList(new iGetContentReviewLineEntityInfo(relatedHeaderID, relatedLineID));
                        if (resultContentReviewHeaderInfo != null && resultContentReviewHeaderInfo.Any())
                        {
                            foreach (var reviewLineInfo in resultContentReviewHeaderInfo)
                            {
                                //User has access to it if they are in the review header list
                                if (reviewLineInfo.GenEntityID == impersonatedEntityID ||
                                    reviewLineInfo.ReviewerGenEntityID == impersonatedEntityID ||
                                    reviewLineInfo.ReportsToEntityID == impersonatedEntityID)
                                {
                                    return true;
                                }
                            }
                        }
                    }

                }
                if (!string.IsNullOrEmpty(contentFileCustomIdentifierModel.RelatedTable) &&
                    contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("process") && !string.IsNullOrEmpty(contentFileCustomIdentifierModel.RelatedKey))
                {
                    int relatedKeyID = -1;
                    if (int.TryParse(contentFileCustomIdentifierModel.RelatedKey, out relatedKeyID))
                    {
                        var resultCheckSecurityResult = await ZalsaZo.API.Base.CommonFunctions.IsEntityAllowedForThisProcess(relatedKeyID, impersonatedEntityID);
                        if (string.IsNullOrEmpty(resultCheckSecurityResult.ErrorContent))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (!string.IsNullOrEmpty(contentFileCustomIdentifierModel.RelatedTable) &&
                    contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("stepapprover") && !string.IsNullOrEmpty(contentFileCustomIdentifierModel.RelatedKey))
                {
                    int relatedKeyID = -1;
                    if (int.TryParse(contentFileCustomIdentifierModel.RelatedKey, out relatedKeyID))
                    {
                        var resultCheckSecurityResult = await ZalsaZo.API.Base.CommonFunctions.IsEntityAllowedForThisStepApprover(relatedKeyID, impersonatedEntityID);
                        if (string.IsNullOrEmpty(resultCheckSecurityResult.ErrorContent))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // Same one-row derived table as the upload check, with quotes doubled in all
                    // four values.
                    string sql = string.Format(@"(Select NULL as ContentHeaderID, 
                                         '{0}' as RelatedTable, 
                                         '{1}' as RelatedKey,
                                         '{2}' as EntryTable, 
                                         '{3}' as EntryKey, 
                                         NULL as SubmitterGenEntityID, 
                                         0 as GenEntityID)", EscapeSqlLiteral(contentFileCustomIdentifierModel.RelatedTable), EscapeSqlLiteral(contentFileCustomIdentifierModel.RelatedKey),
                                         EscapeSqlLiteral(contentFileCustomIdentifierModel.EntryPointTable), EscapeSqlLiteral(contentFileCustomIdentifierModel.EntryPointKey));
                    var documentRelation = new iGetRelatedContentFileInfo(0);
                    documentRelation.CustomSqlList.Add(new VIP.Base.Si.Base.CustomSQL(sql));
                    var relatedContent = await GetRelatedContentFileInfoCommand.CallGetRelatedContentFileInfoCommandAsync(documentRelation);
                    if (relatedContent != null)
                    {
                        bool canViewProcess = false;
                        if (relatedContent.ProcessID > 0)
                        {
                            var checkResult = await ZalsaZo.API.Base.CommonFunctions.IsEntityAllowedForThisProcess(relatedContent.ProcessID, impersonatedEntityID);
                            if (string.IsNullOrEmpty(checkResult.ErrorContent))
                            {
                                canViewProcess = true;
                            }
                        }

                        if (!canViewProcess)
                        {
                            // As in the upload check, a submitter of 0 skips the denial and the
                            // method ends by allowing.
                            if (relatedContent.GenEntityID != impersonatedEntityID &&
                            (relatedContent.SubmitterGenEntityID != 0 && relatedContent.SubmitterGenEntityID != impersonatedEntityID))
                            {
                                if (contentFileCustomIdentifierModel.RelatedTable.ToLower() == "developmentplanposition" ||
                                    contentFileCustomIdentifierModel.RelatedTable.ToLower() == "developmentplanpersonal" ||
                                    contentFileCustomIdentifierModel.RelatedTable.ToLower() == "employeetraining" ||
                                    contentFileCustomIdentifierModel.RelatedTable.ToLower() == "employeequalification")
                                {
                                    bool access = await BaseCallSecurity.AccessEntityReportsToImpersonatedEntity(impersonatedEntityID, relatedContent.GenEntityID);
                                    if (!access)
                                    {
                                        access = await BaseCallSecurity.AccessEntityReportsToImpersonatedEntity(impersonatedEntityID, relatedContent.SubmitterGenEntityID);
                                    }
                                    if (access)
                                    {
                                        return true;
                                    }
                                }
                                return false;
                            }
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            // Invalid or null identifiers and every branch that did not deny reach here.
            return true;
        }

        /// <summary>
        /// Cloned entity details are shown when the target is the caller, the target's parent
        /// entity is the caller, or the parent is the applicant of the given process. A missing
        /// impersonation property denies.
        /// </summary>
        private async Task<bool> AllowViewClonedEntityDetails(object impersonatedEntityIDOut, int? actionOnEntityID, int? processID)
        {
            bool access = false;
            if (impersonatedEntityIDOut != null)
            {
                // The property must be a boxed int and actionOnEntityID must have a value, or the
                // cast or .Value throws.
                if ((int)impersonatedEntityIDOut == actionOnEntityID.Value)
                {
                    access = true;
                    return access;
                }
                else
                {
                    // Only the first parent row is compared with the impersonated entity.
                    var model = await oGetEntityParentEntityIDList.GetoGetEntityParentEntityIDListAsync(new iGetEntityParentEntityID { GenEntityID = actionOnEntityID.Value }, false);
                    if (model != null && model.Any() && (int)impersonatedEntityIDOut == model[0].GenEntityID)
                    {
                        access = true;
                        return access;
                    }
                    else if (processID.HasValidValue())
                    {
                        // With a valid process, access is granted when the first process row's
                        // applicant equals the target's first parent entity.
                        var entityInfo = await oGetEntityInfoFromProcessList.GetoGetEntityInfoFromProcessListAsync(new iGetEntityInfoFromProcess(processID.Value), false);
                        if (entityInfo != null && entityInfo.Any())
                        {
                            var processEntityInfo = entityInfo.FirstOrDefault();
                            if (processEntityInfo != null)
                            {
                                var modelInfo = await oGetEntityParentEntityIDList.GetoGetEntityParentEntityIDListAsync(new iGetEntityParentEntityID { GenEntityID = actionOnEntityID.Value }, false);
                                if (modelInfo != null && modelInfo.Any() && processEntityInfo.ApplicantGenEntityID == modelInfo[0].GenEntityID)
                                {
                                    access = true;
                                    return access;
                                }
                            }
                        }
                    }
                }
            }
            return access;
        }

        /// <summary>
        /// Applies only to module filters: a filter of another type leaves the result as the caller
        /// passed it. The caller reads the ref parameter; the return value is the same object.
        /// </summary>
        private CheckSecurityResultModel AllowModuleSecurity(ActionFilterAttribute ActionFilter, ref CheckSecurityResultModel result)
        {
            if (ActionFilter is ModuleSecurityFilter)
            {
                string module = ((ModuleSecurityFilter)ActionFilter).ModuleName;
                // An empty module name sets Result true, but the module view check below still
                // runs with that empty name and can deny.
                if (string.IsNullOrEmpty(module))
                {
                    result.Result = true;
                }

                // The denial message has the module name appended.
                bool resultStaticAuth = VIP.Base.BaseCsla.Authentication.StaticAuth.CanViewModule(module);
                if (!resultStaticAuth)
                {
                    result.Result = false;
                    result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.SecurityPreventedYouFromAccessingTheModu + module;
                }
            }
            return result;
        }

        /// <summary>
        /// Requires a valid step approver ID and a first row from the step admin lookup whose
        /// AdministrativePrivilege is true. A missing ID, an empty lookup or a false flag each deny
        /// with the same message.
        /// </summary>
        private CheckSecurityResultModel AllowStepAdminPrivilege(int? stepApproverID, ref CheckSecurityResultModel result)
        {
            if (!stepApproverID.HasValidValue())
            {
                result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                result.Result = false;
                return result;
            }

            // The first argument to iIsStepAdmin is passed as 0.
            var model = oIsStepAdminList.GetoIsStepAdminList(new iIsStepAdmin(0, stepApproverID.Value));
            if (model == null || !model.Any())
            {
                result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                result.Result = false;
                return result;
            }
            else if (!model[0].AdministrativePrivilege)
            {
                result.ErrorContent = VIP.Base.Localizer.VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                result.Result = false;
                return result;
            }

            result.Result = true;
            return result;
        }

        /// <summary>
        /// Finds a target entity ID in the action arguments and allows when it is the caller or the
        /// caller has reports-to access to it. A missing impersonation property or no entity ID
        /// found denies.
        /// </summary>
        private async Task<bool> AllowAccessEntityReportsToImpersonatedEntity(object impersonatedEntityIDOut, Dictionary<string, object> Arguments)
        {
            if (impersonatedEntityIDOut == null)
            {
                return false;
            }

            bool access = true;
            int entityID = 0;
            // Arguments are scanned in order. An argument named genentityid or entityid (any case)
            // is parsed directly; otherwise the argument object's properties with those names are
            // read, and the first non-zero ID ends the scan.
            foreach (var item in Arguments)
            {
                if (item.Key.ToLower() == "genentityid" || item.Key.ToLower() == "entityid")
                {
                    int.TryParse(item.Value.ToString(), out entityID);
                    break;
                }
                else if (item.Value == null)
                {
                    access = false;
                }
                else
                {
                    // The reflection search stops at the first matching property, even when its
                    // value parses to 0, and then moves on to the next argument.
                    var properties = item.Value.GetType().GetProperties();
                    for (int i = 0; i < properties.Length; ++i)
                    {
                        if (properties[i].Name.ToLower() == "genentityid" || properties[i].Name.ToLower() == "entityid")
                        {
                            int.TryParse(properties[i].GetValue(item.Value).ToString(), out entityID);
                            break;
                        }
                    }
                    if (entityID != 0)
                    {
                        break;
                    }
                }
            }
            // 0 covers both no match and a value that int.TryParse could not parse, so either one
            // denies.
            if (entityID == 0)
            {
                access = false;
                return access;
            }

            // The property must be a boxed int here. Example: impersonated 42 with an argument
            // object whose GenEntityID is 42 allows without a lookup.
            if ((int)impersonatedEntityIDOut == entityID)
            {
                access = true;
            }
            else
            {
                access = await BaseCallSecurity.AccessEntityReportsToImpersonatedEntity((int)impersonatedEntityIDOut, entityID);
            }

            return access;
        }

        /// <summary>
        /// Allowed only when the impersonated entity is the logged-on entity. Both default to -1
        /// when absent, so two missing properties also compare equal.
        /// </summary>
        private bool AllowViewReports(int impersonatedEntityID, int loggedOnGenEntityID)
        {
            return ((impersonatedEntityID == loggedOnGenEntityID) ? true : false);
        }

        /// <summary>
        /// The filter must be a PortalTypeFilter. The claim is compared case-insensitively: Self
        /// needs "ss", HR needs "hr", and Management needs "m". A missing claim or any other portal
        /// type denies.
        /// </summary>
        private bool AllowPortalTypeFilter(HttpRequestMessage request, ActionFilterAttribute ActionFilter)
        {
            object portalTypeClaim;

            VIP.Base.BaseBO.Security.eOnlinePortalType portalType = ((PortalTypeFilter)ActionFilter).PortalType;
            request.Properties.TryGetValue("http://www.sage.com/identity/portalType", out portalTypeClaim);
            if (portalTypeClaim != null)
            {
                switch (portalType)
                {
                    case VIP.Base.BaseBO.Security.eOnlinePortalType.Self:
                        return portalTypeClaim.ToString().ToLower() == "ss";
                    case VIP.Base.BaseBO.Security.eOnlinePortalType.HR:
                        return portalTypeClaim.ToString().ToLower() == "hr";
                    case VIP.Base.BaseBO.Security.eOnlinePortalType.Management:
                        return portalTypeClaim.ToString().ToLower() == "m";
                }
            }
            return false;
        }

        /// <summary>
        /// Builds one or more checks of the form (caller employee, applicant employee, claim
        /// header, grouped claim) from the arguments and allows only if every check passes. A
        /// missing impersonated-employee property denies.
        /// </summary>
        private async Task<bool> AllowAccessEmployeeClaims(object employeeIDOut, int impersonationEntityID, int vipUserID, Dictionary<string, object> Arguments)
        {
            if (employeeIDOut == null)
            {
                return false;
            }


            // Item1 is the caller's employee ID, Item2 the applicant (the caller when none is
            // found), Item3 the claim header ID and Item4 the grouped claim ID; -1 means none.
            List<Tuple<int, int, int, int>> paramList = new List<Tuple<int, int, int, int>>();

            int claimHeaderID = -1;
            int groupedClaimID = -1;
            int applicantEmployeeID = 0;

            for (int i = 0; i < Arguments.Count; ++i)
            {
                // An argument without a value (an optional one left out) names no claim or applicant.
                if (Arguments.ElementAt(i).Value == null)
                    continue;
                // A parsed claimid argument ends the whole argument scan, so arguments after it
                // are not read.
                if (Arguments.ElementAt(i).Key.ToLower() == "claimid")
                {
                    int parsedID;
                    if (int.TryParse(Arguments.ElementAt(i).Value.ToString(), out parsedID))
                    {
                        claimHeaderID = parsedID;
                        break;
                    }
                }
                // Any of these three names gives the applicant directly; a value that cannot be
                // parsed sets it to 0.
                if (Arguments.ElementAt(i).Key.ToLower() == "employeeid" || Arguments.ElementAt(i).Key.ToLower() == "applicantemployeeid" || 
                         Arguments.ElementAt(i).Key.ToLower() == "applicantid")
                {
                    int.TryParse(Arguments.ElementAt(i).Value.ToString(), out applicantEmployeeID);
                }
                // A parsed groupedclaimid argument also ends the scan at once.
                if (Arguments.ElementAt(i).Key.ToLower() == "groupedclaimid")
                {
                    int parsedID;
                    if (int.TryParse(Arguments.ElementAt(i).Value.ToString(), out parsedID))
                    {
                        groupedClaimID = parsedID;
                        break;
                    }
                }

                // The argument object's public properties are searched as well. An applicant
                // property is read only while no applicant is known, an applicantemployeeid
                // property is read each time it appears, and groupedclaimid is taken only while
                // still -1.
                var properties = Arguments.ElementAt(i).Value.GetType().GetProperties();
                for (int j = 0; j < properties.Length; ++j)
                {
                    if (applicantEmployeeID == 0 && properties[j].Name.ToLower() == "applicant" || properties[j].Name.ToLower() == "applicantemployeeid")
                    {
                        int.TryParse(properties[j].GetValue(Arguments.ElementAt(i).Value).ToString(), out applicantEmployeeID);
                    }
                    else if (groupedClaimID == -1 && properties[j].Name.ToLower() == "groupedclaimid")
                    {
                        int parsedID;
                        if (int.TryParse(properties[j].GetValue(Arguments.ElementAt(i).Value).ToString(), out parsedID))
                        {
                            groupedClaimID = parsedID;
                        }
                    }
                }
                // A list argument gives one check per element, built from that element's own
                // applicant and grouped claim properties; the claim header of these checks stays
                // -1.
                if (Arguments.ElementAt(i).Value is List<object>)
                {
                    var list = (List<object>)Arguments.ElementAt(i).Value;
                    for (int j = 0; j < list.Count; ++j)
                    {
                        int applicantEmployeeIDin = 0;
                        int claimHeaderIDin = -1;
                        int groupedClaimIDin = -1;
                        properties = list[j].GetType().GetProperties();
                        for (int k = 0; k < properties.Length; ++k)
                        {
                            if (properties[k].Name.ToLower() == "applicant" || properties[k].Name.ToLower() == "applicantemployeeid")
                            {
                                int.TryParse(properties[k].GetValue(list[j]).ToString(), out applicantEmployeeIDin);
                                break;
                            }
                            else if (properties[k].Name.ToLower() == "groupedclaimid")
                            {
                                int parsedID;
                                if (int.TryParse(properties[k].GetValue(list[j]).ToString(), out parsedID))
                                {
                                    groupedClaimIDin = parsedID;
                                    break;
                                }
                            }
                        }

                        // The caller's employee ID must be a boxed int for this cast. Elements
                        // without an applicant use the caller as the applicant.
                        paramList.Add(new Tuple<int, int, int, int>((int)employeeIDOut,
                                                                     (applicantEmployeeIDin == 0 ? (int)employeeIDOut : applicantEmployeeIDin),
                                                                     claimHeaderIDin, groupedClaimIDin));
                    }
                }
            }

            // Without list elements, one check is built from the values found in the scan.
            // Example: caller 7 with only claimID "15" gives (7, 7, 15, -1).
            if (!paramList.Any())
            {
                paramList.Add(new Tuple<int, int, int, int>((int)employeeIDOut,
                                                                (applicantEmployeeID == 0 ? (int)employeeIDOut : applicantEmployeeID),
                                                                claimHeaderID, groupedClaimID));
            }

            bool access = false;
            // access is set to true on the first check and then combined with each result, so the
            // loop ends false at the first failure.
            for (int i = 0; i < paramList.Count; ++i)
            {
                if (i == 0)
                {
                    access = true;
                }

                // With no claim header and no grouped claim, the caller must have employee
                // security over the applicant.
                if (paramList[i].Item3 <= 0 && paramList[i].Item4 <= 0)
                {
                    access = (access && await BaseCallSecurity.CheckImpersonationEmployeeSecurity(paramList[i].Item2,
                                                               impersonationEntityID, vipUserID));
                }
                else
                {
                    //Will now try and find out the process id from claimheader
                    var retCheckList = await GetProcessIDFromClaimCommand.CallGetProcessIDFromClaimCommandAsync(new iGetProcessIDFromClaim(claimHeaderID, groupedClaimID));
                    // The process lookup uses the claim header and grouped claim IDs from the
                    // top-level scan, not the values in the check. When a process is found,
                    // process access decides; otherwise the claim access check is used.
                    if (retCheckList != null && retCheckList.ProcessID.HasValidValue())
                    {
                        var ret = await ZalsaZo.API.Base.CommonFunctions.IsEntityAllowedForThisProcess(retCheckList.ProcessID, impersonationEntityID);
                        access = (access && ret.Result);
                    }
                    else
                    {
                        access = (access && await BaseCallSecurity.AccessEmployeeClaims(paramList[i].Item1,
                                                                   paramList[i].Item2,
                                                                   paramList[i].Item3, paramList[i].Item4));
                    }
                }

                // Stops at the first denial, so later checks are not run.
                if (!access)
                {
                    break;
                }
            }

            return access;
        }

        /// <summary>
        /// Allowed only when the named contract step exists and its approver is the impersonated
        /// entity. Without the argument, or with an invalid ID, it denies.
        /// </summary>
        private async Task<bool> AllowViewContractStep(HttpRequestMessage request, int impersonatedEntityID, Dictionary<string, object> Arguments)
        {
            int? contractReviewStepID = null;
            if (Arguments.ContainsKey("contractStepID"))
            {
                // int.Parse throws on a value that is not numeric, and the exception is not caught
                // here.
                contractReviewStepID = int.Parse(Arguments["contractStepID"].ToString());
            }

            if (contractReviewStepID.HasValidValue())
            {
                var cs = VIP.Base.BaseBO.Performance.ContractStep.GetContractStep(contractReviewStepID.Value);
                return cs != null && cs.ContractStepID > 0 && cs.ApproverGenEntityID == impersonatedEntityID;
            }

            return false;
        }

        /// <summary>
        /// Allowed when the contract review exists and either the request's portal type claim is HR
        /// or the caller owns the review's contract header.
        /// </summary>
        private async Task<bool> AllowViewPerformanceReview(HttpRequestMessage request, int impersonatedEntityID, Dictionary<string, object> Arguments)
        {
            int? contractReviewID = null;
            if (Arguments.ContainsKey("contractReviewID"))
            {
                contractReviewID = int.Parse(Arguments["contractReviewID"].ToString());
            }            

            if (contractReviewID.HasValidValue())
            {
                var cr = await VIP.Base.BaseBO.Performance.ContractReview.GetContractReviewAsync(contractReviewID.Value);
                if (cr != null && cr.ContractReviewID > 0)
                {
                    var ch = await VIP.Base.BaseBO.Performance.ContractHeader.GetContractHeaderAsync(cr.ContractHeaderID);
                    string portalType = "";
                    // The HR portal claim allows any existing review, even when the contract
                    // header lookup found nothing.
                    if (request.Properties.TryGetValue("http://www.sage.com/identity/portalType", out portalType) && portalType.ToLower() == "hr") return true;
                    else return ch != null && ch.ContractHeaderID > 0 && ch.ContractOwnerGenEntityID == impersonatedEntityID;                    
                }
            }

            return false;
        }

        /// <summary>
        /// Takes the process ID from an "input" content identification first, then from an int
        /// "processID" argument. Without a valid ID it denies; otherwise the shared process check
        /// decides.
        /// </summary>
        private async Task<bool> AllowViewProcess(HttpRequestMessage request, int impersonatedEntityID, Dictionary<string, object> Arguments)
        {
            int? processID = null;
            if (Arguments.ContainsKey("input") && Arguments["input"] is ContentIdentificationModel)
            {
                ContentIdentificationModel contentIdentification = (ContentIdentificationModel)Arguments["input"];
                if (contentIdentification != null)
                {
                    processID = contentIdentification.ProcessID;
                }
            }
            // The "processID" fallback is used only when the argument is a boxed int; a string
            // value is ignored.
            if (!processID.HasValidValue() && Arguments.ContainsKey("processID") && Arguments["processID"] is int)
            {
                processID = (int)Arguments["processID"];
            }

            return (processID.HasValidValue() && (await ZalsaZo.API.Base.CommonFunctions.IsEntityAllowedForThisProcess(processID.Value, impersonatedEntityID)).Result);
        }



        /// <summary>
        /// Allows when no training ID is given or no record is found. A found record is allowed for
        /// its own entity, or when entity security over that entity passes.
        /// </summary>
        private async Task<bool> AllowViewEmployeeTraining(int impersonatedEntityID, int loggedOnGenEntityID,
                                                     int loggedOnVIPUserID, Dictionary<string, object> Arguments)
        {
            int employeeTrainingID = -1;
            if (Arguments.ContainsKey("employeeTrainingID") && Arguments["employeeTrainingID"] != null)
            {
                // A value that cannot be parsed becomes 0 rather than -1, so a record with key 0
                // is looked up.
                int.TryParse(Arguments["employeeTrainingID"].ToString(), out employeeTrainingID);
            }

            if (employeeTrainingID != -1)
            {
                bool access = false;
                var model = await VIP.Base.BaseBO.EmployeeTransaction.EmployeeTraining.GetItemByKeyAsync(employeeTrainingID);
                if (model != null)
                {
                    if (model.GenEntityID == impersonatedEntityID)
                    {
                        access = true;
                    }
                    else
                    {
                        access = await BaseCallSecurity.CheckImpersonationEntitySecurity(impersonatedEntityID, loggedOnGenEntityID, loggedOnVIPUserID, model.GenEntityID);
                    }
                    return access;
                }
            }
            return true;
        }



        /// <summary>
        /// Same rules as the training check, applied to the qualification record named by
        /// "employeeQualificationID".
        /// </summary>
        private async Task<bool> AllowViewEmployeeQualification(int impersonatedEntityID, int loggedOnGenEntityID,
                                                     int loggedOnVIPUserID, Dictionary<string, object> Arguments)
        {
            int employeeQualificationID = -1;
            if (Arguments.ContainsKey("employeeQualificationID") && Arguments["employeeQualificationID"] != null)
            {
                int.TryParse(Arguments["employeeQualificationID"].ToString(), out employeeQualificationID);
            }

            if (employeeQualificationID != -1)
            {
                bool access = false;
                var model = await VIP.Base.BaseBO.EmployeeTransaction.EmployeeQualification.GetItemByKeyAsync(employeeQualificationID);
                if (model != null)
                {
                    if (model.GenEntityID == impersonatedEntityID)
                    {
                        access = true;
                    }
                    else
                    {
                        access = await BaseCallSecurity.CheckImpersonationEntitySecurity(impersonatedEntityID, loggedOnGenEntityID, loggedOnVIPUserID, model.GenEntityID);
                    }
                    return access;
                }
            }
            return true;
        }

        /// <summary>
        /// Allows when no positive notification ID is in the route; otherwise the caller must
        /// appear in the notification view lookup for that notification.
        /// </summary>
        private async Task<bool> AllowViewNotification(HttpRequestMessage request, int impersonatedEntityID, int loggedOnGenEntityID,
                                                     int loggedOnVIPUserID, Dictionary<string, object> Arguments)
        {

            // "notificationHeaderID" is tried first and "NotificationID" second.
            int? notificationHeaderID = request.GetRouteValue<int?>("notificationHeaderID");
            if (notificationHeaderID == null)
            {
                notificationHeaderID = request.GetRouteValue<int?>("NotificationID");
            }

            if (notificationHeaderID != null && notificationHeaderID > 0)
            { 
                var result = await VIP.Base.BaseBO.Notification.SI.oAllowESSNotificationViewList.GetoAllowESSNotificationViewListAsync(new VIP.Base.BaseBO.Notification.SI.iAllowESSNotificationView(impersonatedEntityID, notificationHeaderID.Value), false);

                // Any row returned means the impersonated entity may view the notification.
                if (result.Count() > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// True only when the API key property is present, non-empty and not equal to the text form
        /// of Guid.Empty.
        /// </summary>
        private bool RequiresAPIKey(HttpRequestMessage request)
        {
            object APIKeyOut;
            string apiKey = string.Empty;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out APIKeyOut);
            if (APIKeyOut != null)
            {
                apiKey = APIKeyOut.ToString();
            }
            if (APIKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks the API key against a header type taken from the route, from a line GUID or from
        /// a header GUID, with the access code given by the caller. Only the constant codes "C",
        /// "V" and "P" are passed in.
        /// </summary>
        private async Task<bool> HasAccessToAPIHeader(HttpRequestMessage request, string KeyAccessType)
        {
            ResultModel resultApiHandler = new ResultModel()
            {
                Success = false
            };

            string apiKey = string.Empty;
            object APIKeyOut;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out APIKeyOut);
            if (APIKeyOut != null)
            {
                apiKey = APIKeyOut.ToString();
            }
            // The same key presence rule as RequiresAPIKey; every HasAccessTo method starts with
            // it.
            if (APIKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
            {
                return false;
            }

            int headerTypeID = 0;

            //In api controller it is /Base/Header/HeaderType/{headerType}/Create

            string headerType = request.GetRouteValue<string>("headerType");

            // Creation ("C") needs a header type in the route; the other codes can find it from an
            // identifier instead.
            if ((headerType == null || string.IsNullOrEmpty(headerType)) && KeyAccessType == "C")
            {
                return false;
            }

            // URLs containing "api/apibase/header/permit/d" are always denied here.
            if (request.RequestUri.ToString().ToLower().Contains("api/apibase/header/permit/d"))
            {
                resultApiHandler.Message = VIP.Base.Localizer.VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                return false;
            }
            
            //In api controller it is  /Base/Header/{Identifier}/Process
            if (string.IsNullOrEmpty(headerType))
            {
                // Without a header type, the "Identifier" route value must parse as a GUID, or the
                // check denies.
                string identifier = request.GetRouteValue<string>("Identifier");
                if (string.IsNullOrEmpty(identifier))
                {
                    return false;
                }

                Guid LineGuid = Guid.Empty;

                if (!Guid.TryParse(identifier, out LineGuid))
                {
                    return false;
                }

                // Line validation paths find the header type from the line with this GUID; a null
                // result denies.
                if (request.RequestUri != null && request.RequestUri.LocalPath.ToLower().Contains("validateline"))
                {
                    var resultLineId = await APIHeaderTypeFromLineCommand.CallAPIHeaderTypeFromLineCommandAsync(new iAPIHeaderTypeFromLine(LineGuid));
                    if (resultLineId == null)
                    {
                        return false;
                    }
                    headerTypeID = resultLineId.APIHeaderTypeID;
                }
                else if (request.RequestUri != null)
                {
                    // Header validation and process paths find the header type from the header
                    // with this GUID. Other paths leave the ID at 0, so the code lookup below runs
                    // with the empty header type.
                    if (request.RequestUri.LocalPath.ToLower().Contains("validateheader") ||
                        request.RequestUri.LocalPath.ToLower().Contains("process"))
                    {
                        var resultId = await APIHeaderTypeCommand.CallAPIHeaderTypeCommandAsync(new iAPIHeaderType(LineGuid));
                        if (resultId == null)
                        {
                            return false;
                        }
                        headerTypeID = resultId.APIHeaderTypeID;
                    }
                }
            }

            // When no ID came from a GUID, the header type is looked up by its code among the
            // static header type parameters, and the first match is used; no match denies.
            if (headerTypeID == 0)
            {
                var resultHeaderType = VIP.Base.BaseBO.API.StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(VIP.Base.BaseBO.API.APIHeaderType.CodeProperty.Name, headerType);
                if (resultHeaderType == null || resultHeaderType.Count == 0)
                {
                    return false;
                }
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)resultHeaderType[0]).APIHeaderTypeID;
            }

            // The key is quote-doubled and the header type ID is an int. The access code is
            // inserted as given, which holds only because callers pass fixed one-letter literals.
            // A matching row must also have Access = 1.
            string sql = string.Format(@"(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)",
                                        EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var resultKeyAccessResult = await VIP.Base.BaseBO.API.APIKeyAccessList.GetCustomAsync(new VIP.Base.BaseCsla.CustomQueryConditions() { SQLWhere = sql });
            if (resultKeyAccessResult == null || !resultKeyAccessResult.Any())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Grants when the key has "G" access on the GENERICGET header type and a generic entry
        /// exists for that key whose code equals the last URL segment.
        /// </summary>
        private async Task<bool> HasAccessToGenericAPI(HttpRequestMessage request, string KeyAccessType)
        {
            string apiKey = string.Empty;
            object APIKeyOut;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out APIKeyOut);
            if (APIKeyOut != null)
            {
                apiKey = APIKeyOut.ToString();
            }
            if (APIKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
            {
                return false;
            }

            // headerTypeID starts at 0, so the code lookup below always runs; the same holds in
            // each per-area method that follows.
            int headerTypeID = 0;

            if (headerTypeID == 0)
            {
                var resultHeaderType = VIP.Base.BaseBO.API.StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(VIP.Base.BaseBO.API.APIHeaderType.CodeProperty.Name, "GENERICGET");
                if (resultHeaderType == null || resultHeaderType.Count == 0)
                {
                    return false;
                }
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)resultHeaderType[0]).APIHeaderTypeID;
            }

            string sql = string.Format(@"(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)",
                                        EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var resultKeyAccessResult = await VIP.Base.BaseBO.API.APIKeyAccessList.GetCustomAsync(new VIP.Base.BaseCsla.CustomQueryConditions() { SQLWhere = sql });
            if (resultKeyAccessResult != null && resultKeyAccessResult.Any())
            {
                // The code is the last URI segment. A trailing slash stays part of it, so
                // "/x/CODE/" gives "CODE/".
                string code = request.RequestUri.Segments.LastOrDefault();
                sql = string.Format(@"(APIKeyID = '{0}' and Code = '{1}')",
                                        EscapeSqlLiteral(apiKey), EscapeSqlLiteral(code));
                var resultGeneric = await VIP.Base.BaseBO.API.GenericGetAPIList.GetCustomAsync(new VIP.Base.BaseCsla.CustomQueryConditions() { SQLWhere = sql });
                if (resultGeneric.Count > 0 || resultGeneric.Any())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Key check for employee endpoints against the EMPLOYEEFULL header type; the URL branches
        /// pass "O", "U" or "E".
        /// </summary>
        private async Task<bool> HasAccessToEmployeeAPI(HttpRequestMessage request, string KeyAccessType)
        {
            object APIKeyOut;
            string apiKey = string.Empty;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out APIKeyOut);
            if (APIKeyOut != null)
            {
                apiKey = APIKeyOut.ToString();
            }
            if (APIKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
            {
                return false;
            }

            int headerTypeID = 0;


            if (headerTypeID == 0)
            {
                var resultHeaderType = VIP.Base.BaseBO.API.StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(VIP.Base.BaseBO.API.APIHeaderType.CodeProperty.Name, "EMPLOYEEFULL");
                if (resultHeaderType == null || resultHeaderType.Count == 0)
                {
                    return false;
                }
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)resultHeaderType[0]).APIHeaderTypeID;
            }

            string sql = string.Format(@"(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)",
                                        EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var resultKeyAccess = await VIP.Base.BaseBO.API.APIKeyAccessList.GetCustomAsync(new VIP.Base.BaseCsla.CustomQueryConditions() { SQLWhere = sql });
            if (resultKeyAccess == null || !resultKeyAccess.Any())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Key check for payslip PDF downloads against the PAYSLIPPDF header type; only "E" is
        /// passed.
        /// </summary>
        private async Task<bool> HasAccessToPayslipPdfAPI(HttpRequestMessage request, string KeyAccessType)
        {
            object APIKeyOut;
            string apiKey = string.Empty;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out APIKeyOut);
            if (APIKeyOut != null)
            {
                apiKey = APIKeyOut.ToString();
            }
            if (APIKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
            {
                return false;
            }

            int headerTypeID = 0;


            if (headerTypeID == 0)
            {
                var resultHeaderType = VIP.Base.BaseBO.API.StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(VIP.Base.BaseBO.API.APIHeaderType.CodeProperty.Name, "PAYSLIPPDF");
                if (resultHeaderType == null || resultHeaderType.Count == 0)
                {
                    return false;
                }
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)resultHeaderType[0]).APIHeaderTypeID;
            }

            string sql = string.Format(@"(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)",
                                        EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var resultKeyAccessResult = await VIP.Base.BaseBO.API.APIKeyAccessList.GetCustomAsync(new VIP.Base.BaseCsla.CustomQueryConditions() { SQLWhere = sql });
            if (resultKeyAccessResult == null || !resultKeyAccessResult.Any())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Key check for tax certificate PDF downloads against the TAXCERTPDF header type; only "E"
        /// is passed.
        /// </summary>
        private async Task<bool> HasAccessToTaxCertPdfAPI(HttpRequestMessage request, string KeyAccessType)
        {
            object APIKeyOut;
            string apiKey = string.Empty;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out APIKeyOut);
            if (APIKeyOut != null)
            {
                apiKey = APIKeyOut.ToString();
            }
            if (APIKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
            {
                return false;
            }

            int headerTypeID = 0;


            if (headerTypeID == 0)
            {
                var resultHeaderType = VIP.Base.BaseBO.API.StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(VIP.Base.BaseBO.API.APIHeaderType.CodeProperty.Name, "TAXCERTPDF");
                if (resultHeaderType == null || resultHeaderType.Count == 0)
                {
                    return false;
                }
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)resultHeaderType[0]).APIHeaderTypeID;
            }

            string sql = string.Format(@"(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)",
                                        EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var resultKeyAccessResult = await VIP.Base.BaseBO.API.APIKeyAccessList.GetCustomAsync(new VIP.Base.BaseCsla.CustomQueryConditions() { SQLWhere = sql });
            if (resultKeyAccessResult == null || !resultKeyAccessResult.Any())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Key check for leave adjustment posts against the LEAVEADJUSTMENT header type; only "O"
        /// is passed.
        /// </summary>
        private async Task<bool> HasAccessToLeaveAdjustmentAPI(HttpRequestMessage request, string KeyAccessType)
        {
            object APIKeyOut;
            string apiKey = string.Empty;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out APIKeyOut);
            if (APIKeyOut != null)
            {
                apiKey = APIKeyOut.ToString();
            }
            if (APIKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
            {
                return false;
            }

            int headerTypeID = 0;


            if (headerTypeID == 0)
            {
                var resultHeaderType = VIP.Base.BaseBO.API.StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(VIP.Base.BaseBO.API.APIHeaderType.CodeProperty.Name, "LEAVEADJUSTMENT");
                if (resultHeaderType == null || resultHeaderType.Count == 0)
                {
                    return false;
                }
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)resultHeaderType[0]).APIHeaderTypeID;
            }

            string sql = string.Format(@"(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)",
                                        EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var resultKeyAccessResult = await VIP.Base.BaseBO.API.APIKeyAccessList.GetCustomAsync(new VIP.Base.BaseCsla.CustomQueryConditions() { SQLWhere = sql });
            if (resultKeyAccessResult == null || !resultKeyAccessResult.Any())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Key check shared by the hierarchy read, create and update URLs, all against the
        /// HIERARCHYITEMS header type with "O" or "U".
        /// </summary>
        private async Task<bool> HasAccessToHierarchyAPI(HttpRequestMessage request, string KeyAccessType)
        {
            object APIKeyOut;
            string apiKey = string.Empty;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out APIKeyOut);
            if (APIKeyOut != null)
            {
                apiKey = APIKeyOut.ToString();
            }
            if (APIKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
            {
                return false;
            }

            int headerTypeID = 0;

            if (headerTypeID == 0)
            {
                var resultHeaderType = VIP.Base.BaseBO.API.StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(VIP.Base.BaseBO.API.APIHeaderType.CodeProperty.Name, "HIERARCHYITEMS");
                if (resultHeaderType == null || resultHeaderType.Count == 0)
                {
                    return false;
                }
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)resultHeaderType[0]).APIHeaderTypeID;
            }

            string sql = string.Format(@"(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)",
                                        EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var resultKeyAccessResult = await VIP.Base.BaseBO.API.APIKeyAccessList.GetCustomAsync(new VIP.Base.BaseCsla.CustomQueryConditions() { SQLWhere = sql });
            if (resultKeyAccessResult == null || !resultKeyAccessResult.Any())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Key check for entity endpoints against the ENTITY header type; the create, update and
        /// read URLs pass "O", "U" and "E".
        /// </summary>
        private async Task<bool> HasAccessToEntityAPI(HttpRequestMessage request, string KeyAccessType)
        {
            object APIKeyOut;
            string apiKey = string.Empty;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out APIKeyOut);
            if (APIKeyOut != null)
            {
                apiKey = APIKeyOut.ToString();
            }
            if (APIKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
            {
                return false;
            }

            int headerTypeID = 0;

            if (headerTypeID == 0)
            {
                var resultHeaderType = VIP.Base.BaseBO.API.StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(VIP.Base.BaseBO.API.APIHeaderType.CodeProperty.Name, "ENTITY");
                if (resultHeaderType == null || resultHeaderType.Count == 0)
                {
                    return false;
                }
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)resultHeaderType[0]).APIHeaderTypeID;
            }

            string sql = string.Format(@"(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)",
                                        EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var resultKeyAccessResult = await VIP.Base.BaseBO.API.APIKeyAccessList.GetCustomAsync(new VIP.Base.BaseCsla.CustomQueryConditions() { SQLWhere = sql });
            if (resultKeyAccessResult == null || !resultKeyAccessResult.Any())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Key check for the employee increase history read against the INCREASE header type with
        /// "E".
        /// </summary>
        private async Task<bool> HasAccessToEmployeeIncreaseHistory(HttpRequestMessage request, string KeyAccessType)
        {
            object APIKeyOut;
            string apiKey = string.Empty;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out APIKeyOut);
            if (APIKeyOut != null)
            {
                apiKey = APIKeyOut.ToString();
            }
            if (APIKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
            {
                return false;
            }

            int headerTypeID = 0;

            if (headerTypeID == 0)
            {
                var resultHeaderType = VIP.Base.BaseBO.API.StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(VIP.Base.BaseBO.API.APIHeaderType.CodeProperty.Name, "INCREASE");
                if (resultHeaderType == null || resultHeaderType.Count == 0)
                {
                    return false;
                }
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)resultHeaderType[0]).APIHeaderTypeID;
            }

            string sql = string.Format(@"(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)",
                                        EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var resultKeyAccessResult = await VIP.Base.BaseBO.API.APIKeyAccessList.GetCustomAsync(new VIP.Base.BaseCsla.CustomQueryConditions() { SQLWhere = sql });
            if (resultKeyAccessResult == null || !resultKeyAccessResult.Any())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Key check for the medical aid rules read against the MEDICALAID header type with "E".
        /// </summary>
        private async Task<bool> HasAccessToMedicalAid(HttpRequestMessage request, string KeyAccessType)
        {
            object APIKeyOut;
            string apiKey = string.Empty;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out APIKeyOut);
            if (APIKeyOut != null)
            {
                apiKey = APIKeyOut.ToString();
            }
            if (APIKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
            {
                return false;
            }

            int headerTypeID = 0;

            if (headerTypeID == 0)
            {
                var resultHeaderType = VIP.Base.BaseBO.API.StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(VIP.Base.BaseBO.API.APIHeaderType.CodeProperty.Name, "MEDICALAID");
                if (resultHeaderType == null || resultHeaderType.Count == 0)
                {
                    return false;
                }
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)resultHeaderType[0]).APIHeaderTypeID;
            }

            string sql = string.Format(@"(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)",
                                        EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var resultKeyAccessResult = await VIP.Base.BaseBO.API.APIKeyAccessList.GetCustomAsync(new VIP.Base.BaseCsla.CustomQueryConditions() { SQLWhere = sql });
            if (resultKeyAccessResult == null || !resultKeyAccessResult.Any())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Key check for job grade endpoints against the JOBGRADE header type with "O", "U" or "E".
        /// </summary>
        private async Task<bool> HasAccessToJobGradeAPI(HttpRequestMessage request, string KeyAccessType)
        {
            object APIKeyOut;
            string apiKey = string.Empty;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out APIKeyOut);
            if (APIKeyOut != null)
            {
                apiKey = APIKeyOut.ToString();
            }
            if (APIKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
            {
                return false;
            }

            int headerTypeID = 0;

            if (headerTypeID == 0)
            {
                var resultHeaderType = VIP.Base.BaseBO.API.StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(VIP.Base.BaseBO.API.APIHeaderType.CodeProperty.Name, "JOBGRADE");
                if (resultHeaderType == null || resultHeaderType.Count == 0)
                {
                    return false;
                }
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)resultHeaderType[0]).APIHeaderTypeID;
            }

            string sql = string.Format(@"(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)",
                                        EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var resultKeyAccessResult = await VIP.Base.BaseBO.API.APIKeyAccessList.GetCustomAsync(new VIP.Base.BaseCsla.CustomQueryConditions() { SQLWhere = sql });
            if (resultKeyAccessResult == null || !resultKeyAccessResult.Any())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Key check for job title endpoints against the JOBTITLE header type with "O", "U" or "E".
        /// </summary>
        private async Task<bool> HasAccessToJobTitleAPI(HttpRequestMessage request, string KeyAccessType)
        {
            object APIKeyOut;
            string apiKey = string.Empty;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out APIKeyOut);
            if (APIKeyOut != null)
            {
                apiKey = APIKeyOut.ToString();
            }
            if (APIKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
            {
                return false;
            }

            int headerTypeID = 0;

            if (headerTypeID == 0)
            {
                var resultHeaderType = VIP.Base.BaseBO.API.StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(VIP.Base.BaseBO.API.APIHeaderType.CodeProperty.Name, "JOBTITLE");
                if (resultHeaderType == null || resultHeaderType.Count == 0)
                {
                    return false;
                }
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)resultHeaderType[0]).APIHeaderTypeID;
            }

            string sql = string.Format(@"(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)",
                                        EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var resultKeyAccessResult = await VIP.Base.BaseBO.API.APIKeyAccessList.GetCustomAsync(new VIP.Base.BaseCsla.CustomQueryConditions() { SQLWhere = sql });
            if (resultKeyAccessResult == null || !resultKeyAccessResult.Any())
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Key check for motor vehicle fringe benefit endpoints against the FBMVEHICLEDEF header
        /// type with "O", "U" or "E".
        /// </summary>
        private async Task<bool> HasAccessToMotorVehicleFringeBenefitAPI(HttpRequestMessage request, string KeyAccessType)
        {
            object APIKeyOut;
            string apiKey = string.Empty;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out APIKeyOut);
            if (APIKeyOut != null)
            {
                apiKey = APIKeyOut.ToString();
            }
            if (APIKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
            {
                return false;
            }

            int headerTypeID = 0;

            if (headerTypeID == 0)
            {
                var resultHeaderType = VIP.Base.BaseBO.API.StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(VIP.Base.BaseBO.API.APIHeaderType.CodeProperty.Name, "FBMVEHICLEDEF");
                if (resultHeaderType == null || resultHeaderType.Count == 0)
                {
                    return false;
                }
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)resultHeaderType[0]).APIHeaderTypeID;
            }

            string sql = string.Format(@"(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)",
                                        EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var resultKeyAccessResult = await VIP.Base.BaseBO.API.APIKeyAccessList.GetCustomAsync(new VIP.Base.BaseCsla.CustomQueryConditions() { SQLWhere = sql });
            if (resultKeyAccessResult == null || !resultKeyAccessResult.Any())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Key check for unit line batch endpoints against the ULBATCH header type. It is the only
        /// check reached with "D", as well as with "O", "U" and "E".
        /// </summary>
        private async Task<bool> HasAccessToUnitLineBatchAPI(HttpRequestMessage request, string KeyAccessType)
        {
            object APIKeyOut;
            string apiKey = string.Empty;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out APIKeyOut);
            if (APIKeyOut != null)
            {
                apiKey = APIKeyOut.ToString();
            }
            if (APIKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
            {
                return false;
            }

            int headerTypeID = 0;

            if (headerTypeID == 0)
            {
                var resultHeaderType = VIP.Base.BaseBO.API.StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(VIP.Base.BaseBO.API.APIHeaderType.CodeProperty.Name, "ULBATCH");
                if (resultHeaderType == null || resultHeaderType.Count == 0)
                {
                    return false;
                }
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)resultHeaderType[0]).APIHeaderTypeID;
            }

            string sql = string.Format(@"(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)",
                                        EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var resultKeyAccessResult = await VIP.Base.BaseBO.API.APIKeyAccessList.GetCustomAsync(new VIP.Base.BaseCsla.CustomQueryConditions() { SQLWhere = sql });
            if (resultKeyAccessResult == null || !resultKeyAccessResult.Any())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Key check for maintenance endpoints against the PMAINTENANCE header type with "U" or
        /// "E".
        /// </summary>
        private async Task<bool> HasAccessToPMaintenance(HttpRequestMessage request, string KeyAccessType)
        {
            object APIKeyOut;
            string apiKey = string.Empty;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out APIKeyOut);
            if (APIKeyOut != null)
            {
                apiKey = APIKeyOut.ToString();
            }
            if (APIKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
            {
                return false;
            }

            int headerTypeID = 0;

            if (headerTypeID == 0)
            {
                var resultHeaderType = VIP.Base.BaseBO.API.StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(VIP.Base.BaseBO.API.APIHeaderType.CodeProperty.Name, "PMAINTENANCE");
                if (resultHeaderType == null || resultHeaderType.Count == 0)
                {
                    return false;
                }
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)resultHeaderType[0]).APIHeaderTypeID;
            }

            string sql = string.Format(@"(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)",
                                        EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var resultKeyAccessResult = await VIP.Base.BaseBO.API.APIKeyAccessList.GetCustomAsync(new VIP.Base.BaseCsla.CustomQueryConditions() { SQLWhere = sql });
            if (resultKeyAccessResult == null || !resultKeyAccessResult.Any())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The class holds no fields or resources, so disposing an instance does nothing.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
