/*
 * Decides whether an authenticated Web API request may run, and returns a CheckSecurityResultModel
 * whose Result flag and localized ErrorContent the caller acts on. CheckSecurityPerType reads the
 * OWIN user, the route values and identity values held in request.Properties. It rejects requests
 * whose process or step approver the impersonated entity may not act on, then dispatches on the
 * filter's CallSecurityType to one private Allow* or HasAccessTo* check whose answer becomes the
 * result. The API-key checks share one pattern: resolve an API header type id from the cached
 * StaticCSLAObjects.APIHeaderTypeParameters list, then require an APIKeyAccess row that matches
 * the key, the header type and a one-letter access type. Requests that no type branch answers fall
 * through to models stored in request.Properties (password change, user creation, claim applicant,
 * impersonation) and end in a Helpers.BaseCallSecurity employee or entity check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Claims;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web.Http.Filters;
using Csla;
using Newtonsoft.Json;
using Sage.Base.WebAPI.Base.Models;
using Sage.Base.WebAPI.Content.Models;
using Sage.Base.WebAPI.Security.Models;
using Sage.Base.WebAPI.Security.Services;
using Sage.DataPortal.BaseLib.WebAPI.Extensions;
using ZalsaZo.API.Base;
using ZalsaZo.API.Base.Models;
using ZalsaZo.API.Content;
using ZalsaZo.API.Employee;
using ZalsaZo.API.Security;
using ZalsaZo.API.Workflow;
using ZalsaZo.WebAPI.Base.Filters;
using ZalsaZo.WebAPI.Base.Interfaces;
using ZalsaZo.WebAPI.Base.Models;
using VIP.Base.BaseBO.API;
using VIP.Base.BaseBO.EmployeeTransaction;
using VIP.Base.BaseBO.Notification.SI;
using VIP.Base.BaseBO.Performance;
using VIP.Base.BaseBO.Security;
using VIP.Base.BaseCsla;
using VIP.Base.BaseCsla.Authentication;
using VIP.Base.Localizer;
using VIP.Base.Si.Base;
using VIP.BaseInterfaces.BaseBO.Base;


namespace ZalsaZo.WebAPI.Base.Services
{
    /// <summary>
    /// Holds no fields, so every check works only from the request, the action filter and the
    /// argument dictionary passed in, nothing carries over from one call to the next, and Dispose
    /// has nothing to release.
    /// </summary>
    public class CheckSecurityService : ICheckSecurityService, IDisposable
    {
        /// <summary>
        /// Starts from an allowed result and returns as soon as any check decides; every denial
        /// sets Result to false and, on most paths, a localized ErrorContent. ActionFilter must
        /// derive from SecurityBaseActionFilter, and the PortalTypeFilter call type also casts it
        /// to PortalTypeFilter. Arguments holds named values such as input, processID or
        /// contractStepID, which the type-specific checks look up by key.
        /// </summary>
        public async Task<CheckSecurityResultModel> CheckSecurityPerType(HttpRequestMessage request, ActionFilterAttribute ActionFilter, Dictionary<string, object> Arguments)
        {
            // A direct cast, so a filter that is not a SecurityBaseActionFilter throws
            // InvalidCastException before any check runs.
            Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType callSecurityType = ((SecurityBaseActionFilter)ActionFilter).SecurityCallType;
            // The default is allow with an empty message; only the branches below turn it into a
            // denial.
            CheckSecurityResultModel result = new CheckSecurityResultModel() { ErrorContent = "", Result = true };

            var context = request.GetOwinContext();
            ClaimsPrincipal user = context.Authentication.User;
            IIdentity identity = user.Identity;
            // Unauthenticated callers are turned away before any route value or request property
            // is read, so none of the lookups below run for them.
            if (!identity.IsAuthenticated)
            {
                result.ErrorContent = VIPResLocalizer.Web.Common.NotAuthenticated;
                result.Result = false;
                return result;
            }

            // Absent route values come back as null here; actionOnEmployeeID may later be replaced
            // from process data or from a ClaimApplicantModel.
            int? actionOnEmployeeID = request.GetRouteValue<int?>("employeeID");
            int? actionOnEntityID = request.GetRouteValue<int?>("entityID");
            int? stepApproverID = null;
            // -1 marks a missing impersonated entity; if the property exists but does not parse,
            // int.TryParse leaves 0 instead of -1.
            int impersonatedEntityID = -1;
            // The raw boxed value is kept because several helpers test it for null to detect
            // impersonation and unbox it with (int), which needs the stored value to be a boxed
            // int.
            object impersonatedEntityIDOut;
            // The impersonated entity id is read from request.Properties under an
            // impersonatedentityid key, not from the claims of the OWIN user.
            request.Properties.TryGetValue("http://www.sage.com/identity/impersonatedentityid", out impersonatedEntityIDOut);
            if (impersonatedEntityIDOut != null)
                int.TryParse(impersonatedEntityIDOut.ToString(), out impersonatedEntityID);

            ProcessSubmitterModel processSumitterModel;
            // A ProcessSubmitterModel in the request properties takes priority over the processID
            // and stepApproverID route values.
            request.Properties.TryGetValue(ProcessSubmitterModel.ModelName, out processSumitterModel);
            int? processID;
            if (processSumitterModel != null)
            {
                processID = processSumitterModel.ProcessID;
                // Removed once consumed, so any later call for this same request takes the
                // route-value path instead.
                request.Properties.Remove(ProcessSubmitterModel.ModelName);
                // The impersonated entity must be the approver or the nominated approver; for
                // example, with approver 10 and nominee 12, an impersonated entity of 12 passes
                // and 15 is denied.
                if (!(impersonatedEntityID.Equals(processSumitterModel.ApproverGenEntityID) || impersonatedEntityID.Equals(processSumitterModel.NominatedApproverGenEntityID)))
                {
                    result.ErrorContent = VIPResLocalizer.Web.Common.ApproverEntityIDIsNotTheSameAsTheImperso;
                    result.Result = false;
                    return result;
                }
            }
            else
            {
                // Without a submitter model, both the process and the step approver come from the
                // route.
                processID = request.GetRouteValue<int?>("processID");
                stepApproverID = request.GetRouteValue<int?>("stepApproverID");
                // A valid step approver id is checked first; a non-empty ErrorContent from
                // CommonFunctions denies, and its Result flag is not consulted.
                if (BaseUtil.HasValidValue(stepApproverID))
                {
                    // Passes -1 as the entity when no impersonation property was found, so the
                    // lookup sees a non-existent entity rather than being skipped.
                    CheckSecurityResultModelBase result1 = await CommonFunctions.IsEntityAllowedForThisStepApprover(stepApproverID.Value, impersonatedEntityID);
                    if (!string.IsNullOrEmpty(result1.ErrorContent))
                    {
                        result.ErrorContent = result1.ErrorContent;
                        result.Result = false;
                        return result;
                    }
                }
            }

            // The process check runs only when no valid step approver was given, so a step
            // approver route value replaces it; on the submitter path stepApproverID stays null,
            // so a valid process id is always checked there.
            if (!BaseUtil.HasValidValue(stepApproverID) && BaseUtil.HasValidValue(processID))
            {
                // Same rule as for the step approver: error text from CommonFunctions is copied
                // into the result and ends the check.
                CheckSecurityResultModelBase result1 = await CommonFunctions.IsEntityAllowedForThisProcess(processID.Value, impersonatedEntityID);
                if (!string.IsNullOrEmpty(result1.ErrorContent))
                {
                    result.ErrorContent = result1.ErrorContent;
                    result.Result = false;
                    return result;
                }
            }

            // Check for a valid process id for parameterless calls
            int impersonatedEmployeeID = -1;
            // Each of these ids stays -1 when its request property is absent.
            int loggedOnGenEntityID = -1;
            int loggedOnVIPUserID = -1;

            // When a process is known but the route names no employee, the process's applicant
            // becomes the employee that the final CheckSecurity call is about.
            if (BaseUtil.HasValidValue(processID) && !BaseUtil.HasValidValue(actionOnEmployeeID))
            {
                // Asynchronous lookup of the entity rows linked to the process id.
                oGetEntityInfoFromProcessList processInfo = await oGetEntityInfoFromProcessList.GetoGetEntityInfoFromProcessListAsync(new iGetEntityInfoFromProcess(processID.Value));
                // A null or empty result means the process id names nothing known, and the request
                // is denied with that id formatted into the message.
                if (processInfo == null || !processInfo.Any())
                {
                    result.ErrorContent = string.Format(VIPResLocalizer.Web.Common.UnableToFindTheProcessInformationForThis, processID.Value);
                    result.Result = false;
                    return result;
                }
                else
                {
                    // Only the first row is used; any further rows from the process lookup are
                    // ignored.
                    actionOnEmployeeID = processInfo.First().ApplicantEmployeeID;
                }
            }

            // These three ids feed the employee and entity checks further down; a present but
            // unparsable value becomes 0, not -1, because int.TryParse zeroes its output on
            // failure.
            object employeeIDOut;
            request.Properties.TryGetValue("http://www.sage.com/identity/impersonatedemployeeid", out employeeIDOut);
            if (employeeIDOut != null)
                int.TryParse(employeeIDOut.ToString(), out impersonatedEmployeeID);
            object entityIDOut;
            request.Properties.TryGetValue("http://www.sage.com/identity/loggedonentityid", out entityIDOut);
            if (entityIDOut != null)
                int.TryParse(entityIDOut.ToString(), out loggedOnGenEntityID);
            object vipUserIDOut;
            request.Properties.TryGetValue("http://www.sage.com/identity/vipuserid", out vipUserIDOut);
            if (vipUserIDOut != null)
                int.TryParse(vipUserIDOut.ToString(), out loggedOnVIPUserID);

            // Placed after the process checks, so a process-level denial message is returned in
            // preference to this generic one.
            if (callSecurityType == Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType.IsBadCallType)
            {
                result.Result = false;
                result.ErrorContent = VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                return result;
            }

            // From here each call type picks one private check; a false answer gets the generic
            // localized denial, and every branch returns, so later branches never see a type
            // handled earlier.
            if (callSecurityType == Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType.FamilyMemberDetails)
            {
                // Receives the raw property object rather than the parsed int so that a null value
                // can mean no impersonation.
                result.Result = await AllowViewFamilyMemberDetails(impersonatedEntityIDOut, actionOnEntityID);
                if (!result.Result) result.ErrorContent = VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                return result;
            }

            if (callSecurityType == Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType.ViewDocument)
            {
                // The document is named by the documentID or id route value; both the raw and the
                // parsed impersonated entity are passed so the helper can tell impersonation
                // apart.
                result.Result = await AllowViewDocument(request, impersonatedEntityIDOut, impersonatedEntityID);
                if (!result.Result) result.ErrorContent = VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                return result;
            }

            if (callSecurityType == Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType.ViewCustomDocument)
            {
                // Looks at the input argument rather than route values; a missing or differently
                // typed input is treated as allowed.
                result.Result = await AllowViewCustomDocument(request, impersonatedEntityID, Arguments);
                if (!result.Result) result.ErrorContent = VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                return result;
            }

            if (callSecurityType == Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType.UploadDocument)
            {
                // Reads the request body itself, so the body is buffered first inside the helper.
                result.Result = await AllowUploadDocument(request, impersonatedEntityID);
                if (!result.Result) result.ErrorContent = VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                return result;
            }

            if (callSecurityType == Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType.ClonedEntityDetails)
            {
                // processID here is the one resolved above, from the submitter model or from the
                // route.
                result.Result = await AllowViewClonedEntityDetails(impersonatedEntityIDOut, actionOnEntityID, processID);
                if (!result.Result) result.ErrorContent = VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                return result;
            }

            if (callSecurityType == Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType.ModuleAccess)
            {
                // The module and step-admin checks write Result and ErrorContent into result
                // through ref, so their return value is not needed here.
                AllowModuleSecurity(ActionFilter, ref result);
                return result;
            }

            if (callSecurityType == Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType.StepAdminPrivilege)
            {
                AllowStepAdminPrivilege(stepApproverID, ref result);
                return result;
            }

            if (callSecurityType == Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType.AccessEntityReports)
            {
                // Finds the target entity inside Arguments, not in the route values.
                result.Result = await AllowAccessEntityReportsToImpersonatedEntity(impersonatedEntityIDOut, Arguments);
                if (!result.Result) result.ErrorContent = VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                return result;
            }

            if (callSecurityType == Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType.ViewReports)
            {
                // A plain comparison of two parsed ids with no lookup.
                result.Result = AllowViewReports(impersonatedEntityID, loggedOnGenEntityID);
                if (!result.Result) result.ErrorContent = VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                return result;
            }

            if (callSecurityType == Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType.PortalTypeFilter)
            {
                // Compares the filter's configured portal type with the portal type stored on the
                // request.
                result.Result = AllowPortalTypeFilter(request, ActionFilter);
                if (!result.Result) result.ErrorContent = VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                return result;
            }

            if (callSecurityType == Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType.Claims)
            {
                // Passes the raw impersonated-employee property so the helper can deny when it is
                // absent.
                result.Result = await AllowAccessEmployeeClaims(employeeIDOut, impersonatedEntityID, loggedOnVIPUserID, Arguments);
                if (!result.Result) result.ErrorContent = VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                return result;
            }

            if (callSecurityType == Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType.ViewProcess)
            {
                // ViewProcess takes its process id from Arguments, separately from the route-based
                // process check done earlier.
                result.Result = await AllowViewProcess(request, impersonatedEntityID, Arguments);
                if (!result.Result) result.ErrorContent = VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                return result;
            }

            if (callSecurityType == Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType.ViewContractStep)
            {
                // The contract step and performance review checks look up the keys contractStepID
                // and contractReviewID in Arguments.
                result.Result = await AllowViewContractStep(request, impersonatedEntityID, Arguments);
                if (!result.Result) result.ErrorContent = VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                return result;
            }

            if (callSecurityType == Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType.ViewPerformanceReview)
            {
                result.Result = await AllowViewPerformanceReview(request, impersonatedEntityID, Arguments);
                if (!result.Result) result.ErrorContent = VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                return result;
            }

            if (callSecurityType == Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType.ViewEmployeeTraining)
            {
                // The training and qualification checks also receive the logged-on entity and user
                // ids for the impersonation check they may fall back to.
                result.Result = await AllowViewEmployeeTraining(impersonatedEntityID, loggedOnGenEntityID, loggedOnVIPUserID, Arguments);
                if (!result.Result) result.ErrorContent = VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                return result;
            }

            if (callSecurityType == Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType.ViewEmployeeQualification)
            {
                result.Result = await AllowViewEmployeeQualification(impersonatedEntityID, loggedOnGenEntityID, loggedOnVIPUserID, Arguments);
                if (!result.Result) result.ErrorContent = VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                return result;
            }

            if (callSecurityType == Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType.ViewNotification)
            {
                // Notification ids come from the route rather than from Arguments.
                result.Result = await AllowViewNotification(request, impersonatedEntityID, loggedOnGenEntityID, loggedOnVIPUserID, Arguments);
                if (!result.Result) result.ErrorContent = VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                return result;
            }

            if (callSecurityType == Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType.RequiresAPIKey)
            {
                // RequiresAPIKey is synchronous and is run on the thread pool; a false answer
                // leaves ErrorContent empty, so callers must read Result.
                result.Result = await Task.Run(() =>
                {
                    return RequiresAPIKey(request);
                });
                return result;
            }

            if (callSecurityType == Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType.CustomAPI)
            {
                // C, V and P are the access-type letters matched against APIKeyAccess.AccessType.
                // On denial, the last path segment is quoted in the message; for example,
                // AbsolutePath /api/x/key123 gives LastIndexOf 6 and apiKey key123, while a
                // trailing slash gives an empty string.
                result.Result = await HasAccessToAPIHeader(request, "C");
                if (!result.Result)
                {
                    string apiKey = request.RequestUri.AbsolutePath.Substring(request.RequestUri.AbsolutePath.LastIndexOf("/") + 1);
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess + apiKey + " sent: Invalid / does not exit";
                }
                return result;
            }

            if (callSecurityType == Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType.ViewAPI)
            {
                result.Result = await HasAccessToAPIHeader(request, "V");
                if (!result.Result)
                {
                    string apiKey = request.RequestUri.AbsolutePath.Substring(request.RequestUri.AbsolutePath.LastIndexOf("/") + 1);
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess + apiKey + " sent: Invalid / does not exit";
                }
                return result;
            }

            if (callSecurityType == Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType.ProcessAPI)
            {
                result.Result = await HasAccessToAPIHeader(request, "P");
                if (!result.Result)
                {
                    string apiKey = request.RequestUri.AbsolutePath.Substring(request.RequestUri.AbsolutePath.LastIndexOf("/") + 1);
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess + apiKey + " sent: Invalid / does not exit";
                }
                return result;
            }

            if (callSecurityType == Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType.GenericGet)
            {
                // GenericGet first checks access to the GENERICGET header type, then checks access
                // to the specific code named by the last URI segment.
                result.Result = await HasAccessToGenericAPI(request, "G");
                if (!result.Result)
                {
                    string apiKey = request.RequestUri.AbsolutePath.Substring(request.RequestUri.AbsolutePath.LastIndexOf("/") + 1);
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess + apiKey + " sent: Invalid / does not exit";
                }
                return result;
            }

            // The four API families below match the lowercased full URI, query string included,
            // against path fragments in order, and the first Contains hit wins. A URI that matches
            // none falls through to the model checks after these blocks. Each hit fills
            // ErrorContent whether or not access is granted, so Result is what decides.
            if (callSecurityType == Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType.OtherAPI)
            {
                string uri = request.RequestUri.ToString().ToLower();
                // The letter passed to each helper is the family's access type: O for this family,
                // U for updates, E for gets and D for deletes.
                if (uri.Contains("api/apibase/entity/c"))
                {
                    result.Result = await HasAccessToEntityAPI(request, "O");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (uri.Contains("api/apibase/createjobgrades"))
                {
                    result.Result = await HasAccessToJobGradeAPI(request, "O");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (uri.Contains("api/apibase/gethierarchy"))
                {
                    result.Result = await HasAccessToHierarchyAPI(request, "O");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (uri.Contains("api/apibase/createhierarchyheader"))
                {
                    // URIs containing createhierarchyheaderitem also contain this fragment, so
                    // they are answered here by the same hierarchy helper with O.
                    result.Result = await HasAccessToHierarchyAPI(request, "O");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (uri.Contains("api/apibase/createhierarchyheaderitem"))
                {
                    result.Result = await HasAccessToHierarchyAPI(request, "O");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (uri.Contains("api/apibase/leaveadjustment"))
                {
                    result.Result = await HasAccessToLeaveAdjustmentAPI(request, "O");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (uri.Contains("api/apibase/employee"))
                {
                    result.Result = await HasAccessToEmployeeAPI(request, "O");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (uri.Contains("api/apibase/jobtitle"))
                {
                    result.Result = await HasAccessToJobTitleAPI(request, "O");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (uri.Contains("api/apibase/motorvehiclefringebenefit"))
                {
                    result.Result = await HasAccessToMotorVehicleFringeBenefitAPI(request, "O");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (uri.Contains("api/apibase/ulbatch"))
                {
                    result.Result = await HasAccessToUnitLineBatchAPI(request, "O");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
            }
            else if (callSecurityType == Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType.UpdateAPI)
            {
                string uri = request.RequestUri.ToString().ToLower();
                // Update URIs are checked with access type U against the same lowercased URI.
                if (uri.Contains("api/apibase/entity/u"))
                {
                    result.Result = await HasAccessToEntityAPI(request, "U");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (uri.Contains("api/apibase/updatejobgrade"))
                {
                    result.Result = await HasAccessToJobGradeAPI(request, "U");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (uri.Contains("api/apibase/updatehierarchyheader"))
                {
                    // URIs containing updatehierarchyheaderitem also contain this fragment, so
                    // they are answered here by the same hierarchy helper with U.
                    result.Result = await HasAccessToHierarchyAPI(request, "U");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (uri.Contains("api/apibase/updatehierarchyheaderitem"))
                {
                    result.Result = await HasAccessToHierarchyAPI(request, "U");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (uri.Contains("api/apibase/jobtitle/update"))
                {
                    result.Result = await HasAccessToJobTitleAPI(request, "U");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (uri.Contains("api/apibase/employee"))
                {
                    result.Result = await HasAccessToEmployeeAPI(request, "U");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (uri.Contains("api/apibase/motorvehiclefringebenefit/update"))
                {
                    result.Result = await HasAccessToMotorVehicleFringeBenefitAPI(request, "U");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (uri.Contains("api/apibase/ulbatch"))
                {
                    result.Result = await HasAccessToUnitLineBatchAPI(request, "U");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (uri.Contains("api/apibase/pmaintenance"))
                {
                    result.Result = await HasAccessToPMaintenance(request, "U");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
            }
            else if (callSecurityType == Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType.GetAPI)
            {
                string uri = request.RequestUri.ToString().ToLower();
                if (uri.Contains("api/apibase/entity/get"))
                {
                    // Get URIs use access type E; two of these fragments, for increase history and
                    // medical aid rules, lie outside api/apibase.
                    result.Result = await HasAccessToEntityAPI(request, "E");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (uri.Contains("api/employee/employeesincreasehistory"))
                {
                    result.Result = await HasAccessToEmployeeIncreaseHistory(request, "E");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (uri.Contains("api/employeemedical/getmedicalaidrules"))
                {
                    result.Result = await HasAccessToMedicalAid(request, "E");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (uri.Contains("api/apibase/getjobgrade"))
                {
                    result.Result = await HasAccessToJobGradeAPI(request, "E");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (uri.Contains("api/apibase/jobtitle/getjobtitles"))
                {
                    result.Result = await HasAccessToJobTitleAPI(request, "E");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (uri.Contains("api/apibase/employee"))
                {
                    result.Result = await HasAccessToEmployeeAPI(request, "E");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (uri.Contains("api/apibase/pspdf"))
                {
                    result.Result = await HasAccessToPayslipPdfAPI(request, "E");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (uri.Contains("api/apibase/txcert"))
                {
                    result.Result = await HasAccessToTaxCertPdfAPI(request, "E");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (uri.Contains("api/apibase/motorvehiclefringebenefit/getmotorvehicles"))
                {
                    result.Result = await HasAccessToMotorVehicleFringeBenefitAPI(request, "E");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (uri.Contains("api/apibase/ulbatch"))
                {
                    result.Result = await HasAccessToUnitLineBatchAPI(request, "E");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
                else if (uri.Contains("api/apibase/pmaintenance"))
                {
                    result.Result = await HasAccessToPMaintenance(request, "E");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
            }
            else if (callSecurityType == Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType.DeleteAPI)
            {
                string uri = request.RequestUri.ToString().ToLower();
                // Only ulbatch URIs have a delete check; any other DeleteAPI URI falls through to
                // the model and employee checks below.
                if (uri.Contains("api/apibase/ulbatch"))
                {
                    result.Result = await HasAccessToUnitLineBatchAPI(request, "D");
                    result.ErrorContent = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                    return result;
                }
            }

            // Reached by every call type without a dedicated branch above, and by API-family calls
            // whose URI matched no fragment.
            ChangePasswordEmployeeModel changePasswordEmployeeModel;
            request.Properties.TryGetValue(ChangePasswordEmployeeModel.ModelName, out changePasswordEmployeeModel);
            // A password change is allowed if CheckSecurity passes for at least one listed
            // employee; the loop stops at the first pass, and an empty EmployeeList is denied.
            if (changePasswordEmployeeModel != null)
            {
                bool canChangePassword = false;

                foreach (int employeeID in changePasswordEmployeeModel.EmployeeList)
                {
                    // Each listed employee is checked with the same impersonated and logged-on ids
                    // and with the action filter itself.
                    bool checkSecurity = await Helpers.BaseCallSecurity.CheckSecurity(
                        impersonatedEmployeeID,
                        loggedOnGenEntityID,
                        loggedOnVIPUserID,
                        employeeID,
                        ActionFilter);
                    if (checkSecurity)
                    {
                        canChangePassword = true;
                        break;
                    }
                }
                if (!canChangePassword)
                {
                    result.ErrorContent = VIPResLocalizer.Web.Common.ThePasswordCannotBeChangedDueToSecurity;
                }
                result.Result = canChangePassword;
                return result;
            }

            CreateUserBindingModel createUserBindingModel;
            request.Properties.TryGetValue(CreateUserBindingModel.ModelName, out createUserBindingModel);
            // User creation follows the same at-least-one rule with its own message;
            // canChangePassword is only the pass flag here.
            if (createUserBindingModel != null)
            {
                bool canChangePassword = false;

                foreach (int employeeID in createUserBindingModel.EmployeeList)
                {
                    bool checkSecurity = await Helpers.BaseCallSecurity.CheckSecurity(
                        impersonatedEmployeeID,
                        loggedOnGenEntityID,
                        loggedOnVIPUserID,
                        employeeID,
                        ActionFilter);
                    if (checkSecurity)
                    {
                        canChangePassword = true;
                        break;
                    }
                }
                if (!canChangePassword)
                {
                    result.ErrorContent = VIPResLocalizer.Web.Common.UserAccountCannotBeCreatedDueToSecurity;
                }
                result.Result = canChangePassword;
                return result;
            }

            ClaimApplicantModel claimApplicantModel;
            request.Properties.TryGetValue(ClaimApplicantModel.ModelName, out claimApplicantModel);
            // A claim applicant replaces the employee taken from the route or the process, but
            // only the final CheckSecurity call below uses it.
            if (claimApplicantModel != null)
            {
                actionOnEmployeeID = claimApplicantModel.ApplicantEmployeeID;
            }

            ImpersonationEmployeeModel employeeBase;
            // Looked up by the literal key ImpersonationEmployeeModel; only a positive EmployeeID
            // triggers this check, and it then decides the result on its own.
            request.Properties.TryGetValue("ImpersonationEmployeeModel", out employeeBase);
            if (employeeBase != null && employeeBase.EmployeeID > 0)
            {
                bool checkSecurity = await Helpers.BaseCallSecurity.CheckSecurity(
                    impersonatedEmployeeID,
                    loggedOnGenEntityID,
                    loggedOnVIPUserID,
                    employeeBase.EmployeeID,
                    ActionFilter);
                if (!checkSecurity)
                {
                    // string.Format receives callSecurityType, so a {0} placeholder in the
                    // localized text shows the call type, and text without one is used as is.
                    result.ErrorContent =
                        string.Format(VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct,
                            callSecurityType);
                }
                result.Result = checkSecurity;
                return result;
            }

            bool status = false;
            // EntityAccess checks the route's entityID against the logged-on and impersonated ids;
            // every other type checks the employee resolved above, from the route, the process
            // applicant or the claim applicant.
            if (callSecurityType == Sage.Base.WebAPI.Security.SecurityCommon.CallSecurityType.EntityAccess)
            {
                status = await Helpers.BaseCallSecurity.CheckImpersonationEntitySecurity(
                        impersonatedEmployeeID,
                        loggedOnGenEntityID,
                        loggedOnVIPUserID,
                        actionOnEntityID);
            }
            else
            {
                status = await Helpers.BaseCallSecurity.CheckSecurity(
                        impersonatedEmployeeID,
                        loggedOnGenEntityID,
                        loggedOnVIPUserID,
                        actionOnEmployeeID,
                        ActionFilter);
            }
            if (!status)
            {
                result.ErrorContent =
                    string.Format(VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct,
                        callSecurityType);
            }
            result.Result = status;
            return result;
        }

        /// <summary>
        /// Allows when there is no impersonation, when the impersonated entity is the target
        /// itself, or when IsFamilyMemberCommand reports a relationship between them; any other
        /// outcome, including a null command result, denies. actionOnEntityID must have a value
        /// once impersonation is present, since .Value is read.
        /// </summary>
        private async Task<bool> AllowViewFamilyMemberDetails(object impersonatedEntityIDOut, int? actionOnEntityID)
        {
            var result = true;
            if (impersonatedEntityIDOut != null)
            {
                result = false;
                if ((int) impersonatedEntityIDOut == actionOnEntityID.Value)
                {
                    result = true;
                    return result;
                }
                iIsFamilyMember familyInfo = new iIsFamilyMember((int)impersonatedEntityIDOut, actionOnEntityID.Value);
                oIsFamilyMember relItem = await IsFamilyMemberCommand.CallIsFamilyMemberCommandAsync(familyInfo);
                if (relItem != null)
                {
                    // GetValueOrDefault(false) treats an unknown relationship as no relationship.
                    if (relItem.IsRelationship.GetValueOrDefault(false))
                    {
                        result = true;
                        return result;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Without impersonation every document is viewable. With impersonation, the file's related
        /// table decides. Open tables and the submitter pass. Review links pass for the subject,
        /// the reviewer or the reports-to manager. Process and step approver links defer to
        /// CommonFunctions. Anything else goes through the related-content lookup and ownership
        /// rules.
        /// </summary>
        private async Task<bool> AllowViewDocument(HttpRequestMessage request, object impersonatedEntityIDOut, int impersonatedEntityID)
        {
            bool result = true; // assume no impersonation
            if (impersonatedEntityIDOut != null)
            {
                int documentID = -1;
                // The documentID route value is tried first and id second; a value of zero or
                // below on both means no document, which is allowed.
                documentID = request.GetRouteValue<int>("documentID");
                if (documentID <= 0)
                {
                    documentID = request.GetRouteValue<int>("id");
                }
                if (documentID <= 0)
                {
                    return result;
                }

                result = true;
                oGetAPIContentFileInfo fileInfo = await GetAPIContentFileInfoCommand.CallGetAPIContentFileInfoCommandAsync(new iGetAPIContentFileInfo(documentID));

                // A missing file record, a file submitted by the impersonated entity, or an empty
                // RelatedTable all allow; table names are compared lowercased, and contractreview
                // matches as a prefix, so contractreviewline also passes.
                if (fileInfo == null || (fileInfo.SubmitterGenEntityID == impersonatedEntityID) ||
                                         string.IsNullOrEmpty(fileInfo.RelatedTable) ||
                                                (fileInfo.RelatedTable.ToLower().StartsWith("contractreview") ||
                                                 fileInfo.RelatedTable.ToLower() == "processdef" ||
                                                 fileInfo.RelatedTable.ToLower() == "recruitment" ||
                                                 fileInfo.RelatedTable.ToLower() == "actionnotification" ||
                                                 fileInfo.RelatedTable.ToLower() == "notificationtemplate" ||
                                                 fileInfo.RelatedTable.ToLower() == "contracttemplateheader" ||
                                                 fileInfo.RelatedTable.ToLower() == "notificationheader"))
                {
                    // these can be viewed by everyone (need to allow clicking on news, download templates or downloading action notifications)
                    return result;
                }

                // Review files need a RelatedKey, which fills the line slot for reviewline and the
                // header slot for reviewheader, the other slot staying 0; for example,
                // reviewheader key 40 gives the arguments (40, 0).
                if ((fileInfo.RelatedTable.ToLower().Equals("reviewline") || fileInfo.RelatedTable.ToLower().Equals("reviewheader")) && fileInfo.RelatedKey.HasValue)
                {
                    int reviewLinkEntityID = fileInfo.RelatedTable.ToLower().Equals("reviewline") ? fileInfo.RelatedKey.Value : 0;
                    int reviewHeaderEntityID = fileInfo.RelatedTable.ToLower().Equals("reviewheader") ? fileInfo.RelatedKey.Value : 0;
                    iGetContentReviewLineEntityInfo iRec = new iGetContentReviewLineEntityInfo(reviewHeaderEntityID, reviewLinkEntityID);

                    // A synchronous fetch; a match on a row's subject, reviewer or reports-to
                    // entity allows at once, while no match falls through to the lookups below
                    // rather than denying.
                    oGetContentReviewLineEntityInfoList isList = oGetContentReviewLineEntityInfoList.GetoGetContentReviewLineEntityInfoList(iRec);

                    if (isList != null && isList.Any())
                    {
                        foreach (oGetContentReviewLineEntityInfo item in isList)
                        {
                            if (item.GenEntityID == impersonatedEntityID || item.ReviewerGenEntityID == impersonatedEntityID || item.ReportsToEntityID == impersonatedEntityID)
                                return true;
                        }
                    }
                }

                if (fileInfo.RelatedTable.ToLower().Equals("process") && fileInfo.RelatedKey.HasValue)
                {
                    // Unlike in CheckSecurityPerType, the Result flag rather than ErrorContent
                    // decides here.
                    CheckSecurityResultModelBase returnResult = await CommonFunctions.IsEntityAllowedForThisProcess(fileInfo.RelatedKey.Value, impersonatedEntityID);
                    result = returnResult.Result;
                }
                else if (fileInfo.RelatedTable.ToLower().Equals("stepapprover") && fileInfo.RelatedKey.HasValue)
                {
                    CheckSecurityResultModelBase returnResult = await CommonFunctions.IsEntityAllowedForThisStepApprover(fileInfo.RelatedKey.Value, impersonatedEntityID);
                    result = returnResult.Result;
                }
                else
                {
                    // Any other table is resolved through GetRelatedContentFileInfoCommand for
                    // this document id, with Content.ContentHeader passed as its custom SQL entry.
                    iGetRelatedContentFileInfo iRec = new iGetRelatedContentFileInfo(documentID);
                    iRec.CustomSqlList.Add(new CustomSQL("Content.ContentHeader"));
                    oGetRelatedContentFileInfo result2 = await GetRelatedContentFileInfoCommand.CallGetRelatedContentFileInfoCommandAsync(iRec);

                    if (result2 != null)
                    {
                        bool allowThisFileInfo = false;
                        // When the related content belongs to a process, a process check without
                        // error text returns its Result directly; a check that reports an error
                        // falls through to the ownership rules.
                        if (result2.ProcessID > 0)
                        {
                            CheckSecurityResultModelBase returnResult = await CommonFunctions.IsEntityAllowedForThisProcess(result2.ProcessID, impersonatedEntityID);
                            if (String.IsNullOrEmpty(returnResult.ErrorContent))
                                return returnResult.Result;
                        }

                        if (!allowThisFileInfo)
                        {
                            // The impersonated entity passes when it is the content's subject or
                            // submitter; otherwise only the four development plan, training and
                            // qualification tables get a reports-to check, and everything else is
                            // denied.
                            if (result2.GenEntityID != impersonatedEntityID &&
                                 result2.SubmitterGenEntityID != impersonatedEntityID)
                            {
                                // check if reports to mgr
                                if (fileInfo.RelatedTable.ToLower() == "developmentplanposition" || fileInfo.RelatedTable.ToLower() == "developmentplanpersonal"
                                    || fileInfo.RelatedTable.ToLower() == "employeetraining" || fileInfo.RelatedTable.ToLower() == "employeequalification")
                                {
                                    // Tries the subject first and the submitter second, so a
                                    // manager who is reports-to for either one is allowed.
                                    result = await Helpers.BaseCallSecurity.AccessEntityReportsToImpersonatedEntity(impersonatedEntityID, result2.GenEntityID);
                                    if (!result)
                                    {
                                        // when an employee uploads a document for an entity the content file info will be set to their login id
                                        result = await Helpers.BaseCallSecurity.AccessEntityReportsToImpersonatedEntity(impersonatedEntityID, result2.SubmitterGenEntityID);
                                    }

                                    if (result)
                                        allowThisFileInfo = true;
                                }

                                // All neccessary checks have failed, do not allow
                                if (!allowThisFileInfo)
                                    return false;
                            }
                        }
                    }
                }
            }

            // True when there is no impersonation, no usable document id, a null related-content
            // result or an ownership match; otherwise this is the Result of the process or step
            // approver check.
            return result;
        }

        /// <summary>
        /// Finds the upload's identifying JSON in the raw body and checks it much as
        /// AllowViewCustomDocument does, except that a ContentFileCustomIdentifierModel that fails
        /// IsValidObject falls back to a ContentIdentificationModel, which must name a process or a
        /// step approver.
        /// </summary>
        private async Task<bool> AllowUploadDocument(HttpRequestMessage request, int impersonatedEntityID)
        {
            bool result = true;
            // Buffering lets the body be read here and still be read again by whatever handles the
            // upload afterwards.
            await request.Content.LoadIntoBufferAsync();
            string hue = await request.Content.ReadAsStringAsync();
            string[] stringSeparators = new string[] { Environment.NewLine };
            // Only the first ten lines, split on Environment.NewLine, are searched, and the first
            // one holding a braced span becomes the JSON; for example, if line four is a JSON
            // object naming RelatedTable process and RelatedKey 12, that trimmed line is used and
            // later lines are ignored.
            string[] lines = hue.Split(stringSeparators, StringSplitOptions.None);
            string content = string.Empty;
            for (int i = 0; i < 10 && i < lines.Length; i++)
            {
                bool match = Regex.IsMatch(lines[i], @"\{[^\}]+\}");
                if (match)
                {
                    content = lines[i].Trim();
                    break;
                }
            }

            ContentFileCustomIdentifierModel iRecm = null;
            // Both keys must be whole integers when present, so a non-numeric RelatedKey or
            // EntryPointKey, or JSON that fails to deserialize, denies the upload.
            try
            {
                iRecm = JsonConvert.DeserializeObject<ContentFileCustomIdentifierModel>(content);
                int testKey = -1;
                if (iRecm != null && !string.IsNullOrEmpty(iRecm.RelatedKey))
                {
                    if (!int.TryParse(iRecm.RelatedKey, out testKey))
                        return false;
                }

                testKey = -1;
                if (iRecm != null && !string.IsNullOrEmpty(iRecm.EntryPointKey))
                {
                    if (!int.TryParse(iRecm.EntryPointKey, out testKey))
                        return false;
                }
            }
            catch
            {
                return false;
            }

            if (iRecm != null && iRecm.IsValidObject())
            {
                // Open tables need only a non-empty RelatedKey; unlike the custom-document view
                // check, contractheader is not in this list.
                if (!string.IsNullOrEmpty(iRecm.RelatedTable) && (
                    iRecm.RelatedTable.ToLower().Equals("recruitment") ||
                    iRecm.RelatedTable.ToLower().Equals("processdef") ||
                    iRecm.RelatedTable.ToLower().Equals("actionnotification") ||
                    iRecm.RelatedTable.ToLower().Equals("notificationtemplate") ||
                    iRecm.RelatedTable.ToLower().Equals("contracttemplateheader") ||
                    iRecm.RelatedTable.ToLower().StartsWith("contractreview") ||
                    iRecm.RelatedTable.ToLower().Equals("notificationheader")) &&
                    !string.IsNullOrEmpty(iRecm.RelatedKey))
                {
                    // there are these exceptions which we need to verify here
                    return true;
                }

                // For reviewheader uploads only the header slot is filled; a matching subject,
                // reviewer or reports-to entity allows at once, and no match continues to the
                // generic branch below.
                if (!string.IsNullOrEmpty(iRecm.RelatedTable) && iRecm.RelatedTable.ToLower().Equals("reviewheader") && !string.IsNullOrEmpty(iRecm.RelatedKey))
                {
                    int reviewHeaderEntityID = -1;
                    if (!int.TryParse(iRecm.RelatedKey, out reviewHeaderEntityID))
                        return false;

                    iGetContentReviewLineEntityInfo iRec = new iGetContentReviewLineEntityInfo(reviewHeaderEntityID, 0);

                    oGetContentReviewLineEntityInfoList isList = oGetContentReviewLineEntityInfoList.GetoGetContentReviewLineEntityInfoList(iRec);

                    if (isList != null && isList.Any())
                    {
                        foreach (oGetContentReviewLineEntityInfo item in isList)
                        {
                            if (item.GenEntityID == impersonatedEntityID || item.ReviewerGenEntityID == impersonatedEntityID || item.ReportsToEntityID == impersonatedEntityID)
                                return true;
                        }
                    }
                }

                // Process and step approver uploads are denied when CommonFunctions reports error
                // text; otherwise they reach the final return with result still true.
                if (!string.IsNullOrEmpty(iRecm.RelatedTable) && iRecm.RelatedTable.ToLower().Equals("process") && !string.IsNullOrEmpty(iRecm.RelatedKey))
                {
                    int processID = -1;
                    if (!int.TryParse(iRecm.RelatedKey, out processID))
                    {
                        return false;
                    }
                    else
                    {
                        CheckSecurityResultModelBase returnResult = await CommonFunctions.IsEntityAllowedForThisProcess(processID, impersonatedEntityID);
                        if (!String.IsNullOrEmpty(returnResult.ErrorContent))
                            return false;
                    }
                }
                else if (!string.IsNullOrEmpty(iRecm.RelatedTable) && iRecm.RelatedTable.ToLower().Equals("stepapprover") && !string.IsNullOrEmpty(iRecm.RelatedKey))
                {
                    int stepApproverID = -1;
                    if (!int.TryParse(iRecm.RelatedKey, out stepApproverID))
                    {
                        return false;
                    }
                    else
                    {
                        CheckSecurityResultModelBase returnResult = await CommonFunctions.IsEntityAllowedForThisStepApprover(stepApproverID, impersonatedEntityID);
                        if (!String.IsNullOrEmpty(returnResult.ErrorContent))
                            return false;
                    }
                }
                else
                {
                    // The identifier becomes a one-row derived table whose four values are quoted
                    // literals escaped by EscapeSqlLiteral, so ab'c becomes 'ab''c';
                    // GetRelatedContentFileInfoCommand then resolves it with document id 0.
                    string sql = string.Format(@"(Select NULL as ContentHeaderID, 
                                         '{0}' as RelatedTable, 
                                         '{1}' as RelatedKey,
                                         '{2}' as EntryTable, 
                                         '{3}' as EntryKey, 
                                         NULL as SubmitterGenEntityID, 
                                         0 as GenEntityID)", EscapeSqlLiteral(iRecm.RelatedTable), EscapeSqlLiteral(iRecm.RelatedKey), EscapeSqlLiteral(iRecm.EntryPointTable), EscapeSqlLiteral(iRecm.EntryPointKey));

                    iGetRelatedContentFileInfo iRec = new iGetRelatedContentFileInfo(0);
                    iRec.CustomSqlList.Add(new CustomSQL(sql));
                    oGetRelatedContentFileInfo result2 = await GetRelatedContentFileInfoCommand.CallGetRelatedContentFileInfoCommandAsync(iRec);

                    if (result2 != null)
                    {
                        bool allowThisFileInfo = false;
                        // A process behind the content that passes the process check allows the
                        // upload outright.
                        if (result2.ProcessID > 0)
                        {
                            CheckSecurityResultModelBase returnResult = await CommonFunctions.IsEntityAllowedForThisProcess(result2.ProcessID, impersonatedEntityID);
                            if (String.IsNullOrEmpty(returnResult.ErrorContent))
                                allowThisFileInfo = true;
                        }

                        if (!allowThisFileInfo)
                        {
                            // A SubmitterGenEntityID of 0 never counts as the impersonated
                            // submitter; otherwise ownership by the subject or the submitter
                            // allows, and the four development plan, training and qualification
                            // tables also accept a reports-to manager.
                            if (result2.GenEntityID != impersonatedEntityID &&
                                (result2.SubmitterGenEntityID == 0 ||
                                 result2.SubmitterGenEntityID != impersonatedEntityID))
                            {
                                // check if reports to mgr
                                if (iRecm.RelatedTable.ToLower() == "developmentplanposition" || iRecm.RelatedTable.ToLower() == "developmentplanpersonal"
                                    || iRecm.RelatedTable.ToLower() == "employeetraining" || iRecm.RelatedTable.ToLower() == "employeequalification")
                                {
                                    result = await Helpers.BaseCallSecurity.AccessEntityReportsToImpersonatedEntity(impersonatedEntityID, result2.GenEntityID);
                                    if (!result)
                                    {
                                        // when an employee uploads a document for an entity the content file info will be set to their login id
                                        result = await Helpers.BaseCallSecurity.AccessEntityReportsToImpersonatedEntity(impersonatedEntityID, result2.SubmitterGenEntityID);
                                    }

                                    if (result) allowThisFileInfo = true;
                                }

                                // All neccessary checks have failed, do not allow
                                if (!allowThisFileInfo)
                                    return false;
                            }
                        }
                    }
                }
            }
            else
            {
                // The fallback reads a ContentIdentificationModel from the same JSON line, which
                // must carry a positive ProcessID or a valid StepApproverID; with neither, or on a
                // parse failure, the upload is denied.
                ContentIdentificationModel model = null;

                try
                {
                    model = JsonConvert.DeserializeObject<ContentIdentificationModel>(content);
                }
                catch
                {
                    return false;
                }

                if (model != null && model.ProcessID > 0)
                {
                    CheckSecurityResultModelBase returnResult = await CommonFunctions.IsEntityAllowedForThisProcess(model.ProcessID, impersonatedEntityID);
                    if (!String.IsNullOrEmpty(returnResult.ErrorContent))
                        return false;
                }
                else if (model != null && BaseUtil.HasValidValue(model.StepApproverID))
                {
                    CheckSecurityResultModelBase returnResult = await CommonFunctions.IsEntityAllowedForThisStepApprover(model.StepApproverID.Value, impersonatedEntityID);
                    if (!String.IsNullOrEmpty(returnResult.ErrorContent))
                        return false;
                }
                else
                {
                    return false;
                }
            }
            return result;
        }

        /// <summary>
        /// Validates the input argument and delegates to the model-based overload; a missing input,
        /// or one of another type, is allowed without further checks. Any exception raised during
        /// validation denies through the catch.
        /// </summary>
        private async Task<bool> AllowViewCustomDocument(HttpRequestMessage request, int impersonatedEntityID, Dictionary<string, object> Arguments)
        {
            ContentFileCustomIdentifierModel contentFileCustomIdentifierModel = null;
            try
            {
                if (Arguments.ContainsKey("input"))
                {
                    if (Arguments["input"] is ContentFileCustomIdentifierModel)
                    {
                        contentFileCustomIdentifierModel = Arguments["input"] as ContentFileCustomIdentifierModel;
                    }
                }
                if (contentFileCustomIdentifierModel == null)
                    return true;

                int testKey = -1;
                if (contentFileCustomIdentifierModel != null && !string.IsNullOrEmpty(contentFileCustomIdentifierModel.RelatedKey))
                {
                    // A RelatedKey that is not a single integer is accepted only as a comma list
                    // of integers, each checked by the overload in turn; for example, 12,15 is
                    // checked as 12 and then 15, while 12,,15 or 12,x is denied at the bad
                    // element.
                    if (!int.TryParse(contentFileCustomIdentifierModel.RelatedKey, out testKey))
                    {
                        // need to find out if them are a list of related keys in the relatedkey
                        if (!string.IsNullOrEmpty(contentFileCustomIdentifierModel.RelatedKey) && contentFileCustomIdentifierModel.RelatedKey.Contains(","))
                        { 
                            string originalRelatedKey = contentFileCustomIdentifierModel.RelatedKey;
                            string[] relatedKeyList = contentFileCustomIdentifierModel.RelatedKey.Split(',');
                            foreach (string keyRel in relatedKeyList)
                            {
                                if (int.TryParse(keyRel, out testKey))
                                {
                                    // The shared model is narrowed to one key for the call and
                                    // restored right after, so the caller's object ends up holding
                                    // the original list again.
                                    contentFileCustomIdentifierModel.RelatedKey = keyRel;
                                    bool allow = await AllowViewCustomDocument(contentFileCustomIdentifierModel, impersonatedEntityID);
                                    contentFileCustomIdentifierModel.RelatedKey = originalRelatedKey;
                                    if (!allow)
                                        return false;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            // Every element passed; EntryPointKey is not examined on this path.
                            return true;
                        }
                        
                        return false;
                    }
                }

                testKey = -1;
                if (contentFileCustomIdentifierModel != null && !string.IsNullOrEmpty(contentFileCustomIdentifierModel.EntryPointKey))
                {
                    // A non-integer EntryPointKey denies, just as a non-integer RelatedKey does.
                    if (!int.TryParse(contentFileCustomIdentifierModel.EntryPointKey, out testKey))
                    {
                        return false;
                    }
                }
            }
            catch
            {
                return false;
            }

            return await AllowViewCustomDocument(contentFileCustomIdentifierModel, impersonatedEntityID);
        }

        /// <summary>
        /// Null or invalid models are allowed. Valid ones follow the same table rules as the upload
        /// check, with contractheader added to the open tables and reviewline accepted alongside
        /// reviewheader. The method ends in true once no rule has denied.
        /// </summary>
        private async Task<bool> AllowViewCustomDocument(ContentFileCustomIdentifierModel contentFileCustomIdentifierModel, int impersonatedEntityID)
        {
            if (contentFileCustomIdentifierModel != null && contentFileCustomIdentifierModel.IsValidObject())
            {
                if (!string.IsNullOrEmpty(contentFileCustomIdentifierModel.RelatedTable) && (
                    contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("recruitment") ||
                    contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("processdef") ||
                    contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("actionnotification") ||
                    contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("notificationtemplate") ||
                    contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("contracttemplateheader") ||
                    contentFileCustomIdentifierModel.RelatedTable.ToLower().StartsWith("contractreview") ||
                    contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("notificationheader") ||
                    contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("contractheader")) &&
                    !string.IsNullOrEmpty(contentFileCustomIdentifierModel.RelatedKey))
                {
                    // there are these exceptions which we need to verify here
                    return true;
                }

                if (
                    (contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("reviewline")
                        || contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("reviewheader")) &&
                    !string.IsNullOrEmpty(contentFileCustomIdentifierModel.RelatedKey))
                {
                    int reviewLinkEntityID = 0;
                    int reviewHeaderEntityID = 0;
                    // An unparsable key leaves its slot at 0; for example, reviewline with key abc
                    // looks up (0, 0).
                    if (contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("reviewline")) int.TryParse(contentFileCustomIdentifierModel.RelatedKey, out reviewLinkEntityID);
                    if (contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("reviewheader")) int.TryParse(contentFileCustomIdentifierModel.RelatedKey, out reviewHeaderEntityID);

                    iGetContentReviewLineEntityInfo iRec = new iGetContentReviewLineEntityInfo(reviewHeaderEntityID, reviewLinkEntityID);

                    oGetContentReviewLineEntityInfoList isList = oGetContentReviewLineEntityInfoList.GetoGetContentReviewLineEntityInfoList(iRec);

                    if (isList != null && isList.Any())
                    {
                        foreach (oGetContentReviewLineEntityInfo item in isList)
                        {
                            if (item.GenEntityID == impersonatedEntityID || item.ReviewerGenEntityID == impersonatedEntityID || item.ReportsToEntityID == impersonatedEntityID)
                                return true;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(contentFileCustomIdentifierModel.RelatedTable) && contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("process") && !string.IsNullOrEmpty(contentFileCustomIdentifierModel.RelatedKey))
                {
                    int processID = -1;
                    if (!int.TryParse(contentFileCustomIdentifierModel.RelatedKey, out processID))
                    {
                        return false;
                    }
                    else
                    {
                        CheckSecurityResultModelBase returnResult = await CommonFunctions.IsEntityAllowedForThisProcess(processID, impersonatedEntityID);
                        if (!String.IsNullOrEmpty(returnResult.ErrorContent))
                            return false;
                    }
                }
                else if (!string.IsNullOrEmpty(contentFileCustomIdentifierModel.RelatedTable) && contentFileCustomIdentifierModel.RelatedTable.ToLower().Equals("stepapprover") && !string.IsNullOrEmpty(contentFileCustomIdentifierModel.RelatedKey))
                {
                    int stepApproverID = -1;
                    if (!int.TryParse(contentFileCustomIdentifierModel.RelatedKey, out stepApproverID))
                    {
                        return false;
                    }
                    else
                    {
                        CheckSecurityResultModelBase returnResult = await CommonFunctions.IsEntityAllowedForThisStepApprover(stepApproverID, impersonatedEntityID);
                        if (!String.IsNullOrEmpty(returnResult.ErrorContent))
                            return false;
                    }
                }
                else
                {
                    // This is the same one-row derived table as in the upload check; each quoted
                    // value goes through EscapeSqlLiteral, and a null value is formatted as empty.
                    string sql = string.Format(@"(Select NULL as ContentHeaderID, 
                                         '{0}' as RelatedTable, 
                                         '{1}' as RelatedKey,
                                         '{2}' as EntryTable, 
                                         '{3}' as EntryKey, 
                                         NULL as SubmitterGenEntityID, 
                                         0 as GenEntityID)",
                        EscapeSqlLiteral(contentFileCustomIdentifierModel.RelatedTable),
                        EscapeSqlLiteral(contentFileCustomIdentifierModel.RelatedKey),
                        EscapeSqlLiteral(contentFileCustomIdentifierModel.EntryPointTable),
                        EscapeSqlLiteral(contentFileCustomIdentifierModel.EntryPointKey));
                    iGetRelatedContentFileInfo iRec = new iGetRelatedContentFileInfo(0);
                    iRec.CustomSqlList.Add(new CustomSQL(sql));
                    oGetRelatedContentFileInfo result = await GetRelatedContentFileInfoCommand.CallGetRelatedContentFileInfoCommandAsync(iRec);

                    if (result != null)
                    {
                        bool allowThisFileInfo = false;
                        if (result.ProcessID > 0)
                        {
                            CheckSecurityResultModelBase returnResult = await CommonFunctions.IsEntityAllowedForThisProcess(result.ProcessID, impersonatedEntityID);
                            if (String.IsNullOrEmpty(returnResult.ErrorContent))
                                allowThisFileInfo = true;
                        }

                        if (!allowThisFileInfo)
                        {
                            // Same ownership rule as for uploads: a zero submitter never matches,
                            // and only the four development plan, training and qualification
                            // tables fall back to reports-to checks on the subject and then the
                            // submitter.
                            if (result.GenEntityID != impersonatedEntityID &&
                                (result.SubmitterGenEntityID == 0 ||
                                 result.SubmitterGenEntityID != impersonatedEntityID))
                            {
                                // check if reports to mgr
                                if (contentFileCustomIdentifierModel.RelatedTable.ToLower() == "developmentplanposition" || contentFileCustomIdentifierModel.RelatedTable.ToLower() == "developmentplanpersonal"
                                    || contentFileCustomIdentifierModel.RelatedTable.ToLower() == "employeetraining" || contentFileCustomIdentifierModel.RelatedTable.ToLower() == "employeequalification")
                                {
                                    bool retResult = await Helpers.BaseCallSecurity.AccessEntityReportsToImpersonatedEntity(impersonatedEntityID, result.GenEntityID);
                                    if (!retResult)
                                    {
                                        // when an employee uploads a document for an entity the content file info will be set to their login id
                                        retResult = await Helpers.BaseCallSecurity.AccessEntityReportsToImpersonatedEntity(impersonatedEntityID, result.SubmitterGenEntityID);
                                    }

                                    if (retResult) allowThisFileInfo = true;
                                }

                                // All neccessary checks have failed, do not allow
                                if (!allowThisFileInfo)
                                    return false;
                            }
                        }
                    }
                }
            }
            else
            {
                return true;
            }
            return true;
        }

        /// <summary>
        /// Denies by default, including when no impersonated entity is present. Allows when the
        /// impersonated entity is the target, when it is the target's parent entity, or when the
        /// target's parent is the applicant of the given process. actionOnEntityID must have a
        /// value once impersonation is present.
        /// </summary>
        private async Task<bool> AllowViewClonedEntityDetails(object impersonatedEntityIDOut, int? actionOnEntityID, int? processID)
        {
            var result = false; // assume no impersonation
            if (impersonatedEntityIDOut != null)
            {
                if ((int) impersonatedEntityIDOut == actionOnEntityID.Value)
                {
                    result = true;
                    return result;
                }

                iGetEntityParentEntityID hasAccessToEmployee = new iGetEntityParentEntityID
                {
                    GenEntityID = actionOnEntityID.Value
                };

                // Looks up the parent entity rows for the target entity id.
                var accessList = await oGetEntityParentEntityIDList.GetoGetEntityParentEntityIDListAsync(hasAccessToEmployee);

                if (accessList != null && accessList.Any())
                {
                    // Only the first parent row is compared.
                    if (accessList[0].GenEntityID == (int) impersonatedEntityIDOut)
                    {
                        result = true;
                        return result;
                    }
                }

                if (BaseUtil.HasValidValue(processID))
                {
                    oGetEntityInfoFromProcessList processInfo =
                        await
                            oGetEntityInfoFromProcessList.GetoGetEntityInfoFromProcessListAsync(
                                new iGetEntityInfoFromProcess(processID.Value));
                    if (processInfo != null && processInfo.Any())
                    {
                        // if the submitter entity id matches the impersonated entity id then allow
                        oGetEntityInfoFromProcess info = processInfo.FirstOrDefault();
                        if (info != null)
                        {
                            // Repeats the parent lookup for the target, now comparing it with the
                            // process's ApplicantGenEntityID instead of the impersonated entity.
                            var accessListSubmitter =
                                await oGetEntityParentEntityIDList.GetoGetEntityParentEntityIDListAsync(
                                    new iGetEntityParentEntityID
                                        {
                                            GenEntityID = actionOnEntityID.Value
                                        });

                            if (accessListSubmitter != null && accessListSubmitter.Any())
                            {
                                if (accessListSubmitter[0].GenEntityID == info.ApplicantGenEntityID)
                                {
                                    result = true;
                                    return result;
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Acts only for a ModuleSecurityFilter; for any other filter, result is returned as it
        /// came in, which at this point is still the default allow. A module the user cannot view,
        /// according to StaticAuth.CanViewModule, is denied with the module name appended to the
        /// message.
        /// </summary>
        private CheckSecurityResultModel AllowModuleSecurity(ActionFilterAttribute ActionFilter, ref CheckSecurityResultModel result)
        {
            if (ActionFilter is ModuleSecurityFilter)
            {
                var moduleToCheck = ((ModuleSecurityFilter)ActionFilter).ModuleName;

                if (string.IsNullOrEmpty(moduleToCheck))
                {
                    result.Result = true;
                }

                if (!VIP.Base.BaseCsla.Authentication.StaticAuth.CanViewModule(moduleToCheck))
                {
                    result.Result = false;
                    result.ErrorContent =
                        VIPResLocalizer.Web.Common.SecurityPreventedYouFromAccessingTheModu + moduleToCheck;
                }
            }
            return result;
        }

        /// <summary>
        /// Requires a valid step approver id, and requires the first row of oIsStepAdminList for
        /// that id to carry AdministrativePrivilege; a missing id, no rows or no privilege all deny
        /// with the generic message.
        /// </summary>
        private CheckSecurityResultModel AllowStepAdminPrivilege(int? stepApproverID, ref CheckSecurityResultModel result)
        {
            if (!BaseUtil.HasValidValue(stepApproverID))
            {
                result.ErrorContent =
                    VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                result.Result = false;
                return result;
            }
            else
            {
                // The first constructor argument is fixed at 0, so only the step approver id
                // selects the rows.
                iIsStepAdmin isAdminRec = new iIsStepAdmin(0, stepApproverID.Value);
                oIsStepAdminList isAdminList = oIsStepAdminList.GetoIsStepAdminList(isAdminRec);
                if (isAdminList == null || !isAdminList.Any())
                {
                    result.ErrorContent =
                        VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                    result.Result = false;
                    return result;
                }
                else if (!isAdminList[0].AdministrativePrivilege)
                {
                    result.ErrorContent =
                        VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;
                    result.Result = false;
                    return result;
                }
                else
                {
                    result.Result = true;
                    return result;
                }
            }
        }

        /// <summary>
        /// Resolves one target entity from Arguments and allows it when it is the impersonated
        /// entity or when Helpers.BaseCallSecurity.AccessEntityReportsToImpersonatedEntity grants
        /// access. No impersonation, or no target found, denies.
        /// </summary>
        private async Task<bool> AllowAccessEntityReportsToImpersonatedEntity(object impersonatedEntityIDOut, Dictionary<string, object> Arguments)
        {
            if (impersonatedEntityIDOut == null)
            {
                return false;
            }

            bool result = true;
            int genEntityID = 0;

            // There are several cases where a genEntityID should be in the Arguments. 
            // We only want to add in the main genEntityID and no other related genEntityID's 
            // so the case below only takes into account strings that have a key of either "genEntityID" or "entityID"
            // and discards all others
            foreach (var item in Arguments)
            {
                // A top-level genEntityID or entityID key, compared case-insensitively, ends the
                // search; for example, an entityID argument of 42 gives 42 whatever the later
                // arguments hold.
                if (item.Key.ToLower() == "genentityid" || item.Key.ToLower() == "entityid")
                {
                    // An unparsable value leaves genEntityID at 0, which denies below.
                    int.TryParse(item.Value.ToString(), out genEntityID);
                    break;
                }
                else
                {
                    // For this case we look for a base object that contains a genEntityID or entityID
                    // Then we find the value inside of that base object's values and add to the genEntityID from that
                    if (item.Value == null)
                    {
                        result = false;
                        continue;
                    }

                    // Otherwise the argument object's public properties are searched by reflection
                    // for the first GenEntityID or EntityID, and a non-zero hit ends the search;
                    // for example, a model whose GenEntityID is 42 yields 42.
                    Type objectType = item.Value.GetType();
                    PropertyInfo[] properties = objectType.GetProperties();
                    for (int i = 0; i < properties.Length; i++)
                    {
                        if (properties[i].Name.ToLower() == "genentityid" || properties[i].Name.ToLower() == "entityid")
                        {
                            int.TryParse(properties[i].GetValue(item.Value).ToString(), out genEntityID);
                            break;
                        }
                    }
                    if (genEntityID != 0)
                    {
                        break;
                    }
                }
            }
            // 0 also covers an unparsable value, since int.TryParse writes 0 on failure.
            if (genEntityID == 0)
            {
                result = false;
                return result;
            }

            if ((int)impersonatedEntityIDOut == genEntityID)
            {
                result = true;
                return result;
            }
            // Determine if the impersonated entity can view reports
            result = await Helpers.BaseCallSecurity.AccessEntityReportsToImpersonatedEntity((int)impersonatedEntityIDOut, genEntityID);
            return result;
        }

        /// <summary>
        /// Allows only when the impersonated and logged-on entity ids are equal; when both
        /// properties are absent, both ids are -1 and the comparison holds.
        /// </summary>
        private bool AllowViewReports(int impersonatedEntityID, int loggedOnGenEntityID)
        {
            return impersonatedEntityID == loggedOnGenEntityID;
        }

        /// <summary>
        /// Maps the filter's PortalType to the portalType request property: SelfService needs ss,
        /// HRService needs hr and HRAssist needs m, compared case-insensitively. Any other enum
        /// value, or a missing property, denies.
        /// </summary>
        private bool AllowPortalTypeFilter(HttpRequestMessage request, ActionFilterAttribute ActionFilter)
        {
            object portalTypeObj;
            var portalType = ((PortalTypeFilter)ActionFilter).PortalType;
            request.Properties.TryGetValue("http://www.sage.com/identity/portalType", out portalTypeObj);
            if (portalTypeObj != null)
            {
                switch (portalType)
                {
                    case eOnlinePortalType.SelfService:
                        return portalTypeObj.ToString().ToLower() == "ss";
                    case eOnlinePortalType.HRService:
                        return portalTypeObj.ToString().ToLower() == "hr";
                    case eOnlinePortalType.HRAssist:
                        return portalTypeObj.ToString().ToLower() == "m";
                    default:
                        return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds tuples of (impersonated employee property, target employee, claim header, grouped
        /// claim) from Arguments and requires every tuple to pass, stopping at the first failure. A
        /// missing impersonated employee id denies at once.
        /// </summary>
        private async Task<bool> AllowAccessEmployeeClaims(object employeeIDOut, int impersonationEntityID, int vipUserID, Dictionary<string, object> Arguments)
        {
            if (employeeIDOut == null)
            {
                return false;
            }

            var paramList = new List<Tuple<int, int, int, int>>(); // logon employee, impersonated employee, claim header id, grouped claim id

            // Possible values that should be checked.
            int claimHeaderID = -1;
            int groupedClaimID = -1;
            int employeeID = 0;

            // Arguments are walked in order; a parsable claimid or groupedclaimid key ends the
            // whole walk, so later arguments are never inspected, while the employee keys keep the
            // walk going.
            for (int i = 0; i < Arguments.Count; i++)
            {
                if (Arguments.ElementAt(i).Key.ToLower() == "claimid")
                {
                    int tempHeaderClaimID;
                    if (int.TryParse(Arguments.ElementAt(i).Value.ToString(), out tempHeaderClaimID))
                    {
                        claimHeaderID = tempHeaderClaimID;
                        break;
                    }
                }
                else if (Arguments.ElementAt(i).Key.ToLower() == "employeeid" ||
                         Arguments.ElementAt(i).Key.ToLower() == "applicantemployeeid" ||
                         Arguments.ElementAt(i).Key.ToLower() == "applicantid")
                {
                    int.TryParse(Arguments.ElementAt(i).Value.ToString(), out employeeID);
                }
                else if (Arguments.ElementAt(i).Key.ToLower() == "groupedclaimid")
                {
                    int tempGroupedClaimID;
                    if (int.TryParse(Arguments.ElementAt(i).Value.ToString(), out tempGroupedClaimID))
                    {
                        groupedClaimID = tempGroupedClaimID;
                        break;
                    }
                }

                // Each argument's own public properties can also supply the employee and a grouped
                // claim id not yet set. Applicant is used only while no employee is known, and
                // ApplicantEmployeeID always overwrites.
                Type objectType = Arguments.ElementAt(i).Value.GetType();
                PropertyInfo[] properties = objectType.GetProperties();

                for (int p = 0; p < properties.Length; p++)
                {
                    if ((employeeID == 0 && properties[p].Name.ToLower() == "applicant") || properties[p].Name.ToLower() == "applicantemployeeid")
                    {
                        int.TryParse(properties[p].GetValue(Arguments.ElementAt(i).Value).ToString(), out employeeID);
                    }
                    else if (groupedClaimID == -1 && properties[p].Name.ToLower() == "groupedclaimid")
                    {
                        int tempGroupedClaimID;
                        if (int.TryParse(properties[p].GetValue(Arguments.ElementAt(i).Value).ToString(), out tempGroupedClaimID))
                        {
                            groupedClaimID = tempGroupedClaimID;
                        }
                    }
                }

                // A List<Object> argument yields one tuple per element, taking Applicant or
                // ApplicantEmployeeID and GroupedClaimID from the element and defaulting the
                // employee to the impersonated employee; the tuple's claim id stays -1.
                if (Arguments.ElementAt(i).Value is List<Object>)
                {
                    var arguments = Arguments.ElementAt(i).Value as List<Object>;
                    for (int j = 0; j < arguments.Count; j++)
                    {
                        int listEmployeeID = 0;
                        int listClaimID = -1;
                        int listGroupedClaimID = -1;
                        Type listObjectType = arguments[j].GetType();
                        PropertyInfo[] listObjectProperties = listObjectType.GetProperties();
                        for (int p = 0; p < listObjectProperties.Length; p++)
                        {
                            if (listObjectProperties[p].Name.ToLower() == "applicant" || listObjectProperties[p].Name.ToLower() == "applicantemployeeid")
                            {
                                int.TryParse(listObjectProperties[p].GetValue(arguments[j]).ToString(), out listEmployeeID);
                                break;
                            }
                            else if (listObjectProperties[p].Name.ToLower() == "groupedclaimid")
                            {
                                int tempGroupedClaimID;
                                if (int.TryParse(listObjectProperties[p].GetValue(arguments[j]).ToString(), out tempGroupedClaimID))
                                {
                                    listGroupedClaimID = tempGroupedClaimID;
                                    break;
                                }
                            }
                        }

                        paramList.Add(new Tuple<int, int, int, int>((int)employeeIDOut, listEmployeeID == 0 ? (int)employeeIDOut : listEmployeeID, listClaimID, listGroupedClaimID));
                    }
                }
            }
            // With no list tuples, a single tuple is built from the scalar values; for example, an
            // argument claimID of 77 alone gives (E, E, 77, -1), where E is the impersonated
            // employee id.
            if (!paramList.Any())
                paramList.Add(new Tuple<int, int, int, int>((int)employeeIDOut, employeeID == 0 ? (int)employeeIDOut : employeeID, claimHeaderID, groupedClaimID));

            bool access = false;

            for (int i = 0; i < paramList.Count; i++)
            {
                // access starts true at the first tuple and is ANDed with each check after that.
                if (i == 0) access = true;

                // Determine whether the claim header just uses the core logic or not
                if (paramList[i].Item3 <= 0 && paramList[i].Item4 <= 0)
                {
                    // Tuples with neither claim id fall back to the plain employee impersonation
                    // check for the target employee.
                    access = access && (await Helpers.BaseCallSecurity.CheckImpersonationEmployeeSecurity(paramList[i].Item2, impersonationEntityID, vipUserID));
                }
                else
                {
                    // now to check if claim has a workflow

                    oGetProcessIDFromClaim workflow = await GetProcessIDFromClaimCommand.CallGetProcessIDFromClaimCommandAsync(new iGetProcessIDFromClaim(claimHeaderID, groupedClaimID));
                    // GetProcessIDFromClaimCommand is asked with the method-level claimHeaderID
                    // and groupedClaimID; a claim with a workflow process is decided by the
                    // process check, and one without is decided by AccessEmployeeClaims on the
                    // tuple.
                    if (workflow != null && BaseUtil.HasValidValue(workflow.ProcessID))
                    {
                        CheckSecurityResultModelBase returnResult = await CommonFunctions.IsEntityAllowedForThisProcess(workflow.ProcessID, impersonationEntityID);
                        access = access && returnResult.Result;
                    }
                    else
                    {
                        access = access && (await Helpers.BaseCallSecurity.AccessEmployeeClaims(paramList[i].Item1, paramList[i].Item2, paramList[i].Item3, paramList[i].Item4));
                    }
                }
                if (!access)
                {
                    break;
                }
            }
            return access;
        }

        /// <summary>
        /// Allows only when the contractStepID argument names an existing contract step whose
        /// approver is the impersonated entity; a missing argument denies, and a non-integer one
        /// makes int.Parse throw FormatException.
        /// </summary>
        private async Task<bool> AllowViewContractStep(HttpRequestMessage request, int impersonatedEntityID, Dictionary<string, object> Arguments)
        {
            int? contractStepId = null;
            if (Arguments.ContainsKey("contractStepID"))
            {
                contractStepId = int.Parse(Arguments["contractStepID"].ToString());
            }

            if (BaseUtil.HasValidValue(contractStepId))
            {
                // A synchronous load; ContractStepID > 0 treats an empty object as not found.
                ContractStep contractStep = ContractStep.GetContractStep(contractStepId.Value);
                return contractStep != null && contractStep.ContractStepID > 0 &&
                       contractStep.ApproverGenEntityID == impersonatedEntityID;
            }
            return false;
        }

        /// <summary>
        /// Needs a contractReviewID argument that names an existing review; the HR portal then
        /// allows it outright, and otherwise the review's contract header must be owned by the
        /// impersonated entity. int.Parse throws on a non-integer argument, and a missing or
        /// unknown review denies.
        /// </summary>
        private async Task<bool> AllowViewPerformanceReview(HttpRequestMessage request, int impersonatedEntityID, Dictionary<string, object> Arguments)
        {
            int? contractReviewID = null;
            if (Arguments.ContainsKey("contractReviewID"))
            {
                contractReviewID = int.Parse(Arguments["contractReviewID"].ToString());
            }

            if (BaseUtil.HasValidValue(contractReviewID))
            {
                // ContractReviewID > 0 and ContractHeaderID > 0 treat an empty loaded object as
                // not found.
                ContractReview contractReview = await ContractReview.GetContractReviewAsync(contractReviewID.Value);
                if (contractReview != null && contractReview.ContractReviewID > 0)
                {
                    ContractHeader contractHeader =
                        await ContractHeader.GetContractHeaderAsync(contractReview.ContractHeaderID);

                    // be a HR rep
                    string currentPortalType = "";
                    // HR portal callers are allowed for any existing review; the portal value is
                    // compared lowercased.
                    if (request.Properties.TryGetValue("http://www.sage.com/identity/portalType", out currentPortalType))
                    {
                        if (currentPortalType.ToLower() == "hr")
                        {
                            return true;
                        }
                    }
                    return contractHeader != null && 
                           contractHeader.ContractHeaderID > 0 &&
                           contractHeader.ContractOwnerGenEntityID == impersonatedEntityID;
                }
            }
            return false;
        }

        /// <summary>
        /// Takes the process id from an input ContentIdentificationModel, or else from a processID
        /// argument that is a boxed int, and returns the Result of the process check; with no valid
        /// id it denies.
        /// </summary>
        private async Task<bool> AllowViewProcess(HttpRequestMessage request, int impersonatedEntityID, Dictionary<string, object> Arguments)
        {
            int? processID = null;
            if (Arguments.ContainsKey("input"))
            {
                if (Arguments["input"] is ContentIdentificationModel)
                {
                    var model = Arguments["input"] as ContentIdentificationModel;
                    if (model != null)
                        processID = model.ProcessID;
                }
            }
            if (!BaseUtil.HasValidValue(processID))
                if (Arguments.ContainsKey("processID") && Arguments["processID"] is int)
                    processID = (int)Arguments["processID"];

            if (BaseUtil.HasValidValue(processID))
            {
                CheckSecurityResultModelBase returnResult = await CommonFunctions.IsEntityAllowedForThisProcess(processID.Value, impersonatedEntityID);
                return returnResult.Result;
            }
            return false;
        }

        /// <summary>
        /// An employeeTrainingID argument that names an existing record is allowed for the record's
        /// owner, and otherwise defers to the entity impersonation check for the record's
        /// GenEntityID. No argument, or an id with no record, is allowed; an unparsable argument
        /// becomes 0 through int.TryParse and is looked up as 0.
        /// </summary>
        private async Task<bool> AllowViewEmployeeTraining(int impersonatedEntityID, int loggedOnGenEntityID, int loggedOnVIPUserID, Dictionary<string, object> Arguments)
        {
            int employeeTrainingID = -1;
            if (Arguments.ContainsKey("employeeTrainingID") && Arguments["employeeTrainingID"] != null)
            {
                int.TryParse(Arguments["employeeTrainingID"].ToString(), out employeeTrainingID); 
            }
            if (employeeTrainingID != -1)
            {
                bool result = false;
                // A null result means no record has that key, and control reaches the final allow.
                EmployeeTraining trainingTrain = await EmployeeTraining.GetItemByKeyAsync(employeeTrainingID);

                if (trainingTrain != null)
                {
                    if (trainingTrain.GenEntityID == impersonatedEntityID)
                    {
                        result = true;
                    }
                    else
                    {
                        // an employee can view their own employee training
                        // a manager can view their impersonated employee's qualification
                        result = await Helpers.BaseCallSecurity.CheckImpersonationEntitySecurity(impersonatedEntityID, loggedOnGenEntityID, loggedOnVIPUserID, trainingTrain.GenEntityID);
                    }

                    return result;
                }
            }
            return true;
        }

        /// <summary>
        /// Applies the same rules as the training check to the employeeQualificationID argument and
        /// EmployeeQualification records.
        /// </summary>
        private async Task<bool> AllowViewEmployeeQualification(int impersonatedEntityID, int loggedOnGenEntityID, int loggedOnVIPUserID, Dictionary<string, object> Arguments)
        {
            int employeeQualificationID = -1;
            if (Arguments.ContainsKey("employeeQualificationID") && Arguments["employeeQualificationID"] != null)
            {
                int.TryParse(Arguments["employeeQualificationID"].ToString(), out employeeQualificationID);
            }
            if (employeeQualificationID != -1)
            {
                bool result = false;
                EmployeeQualification employeeQualification = await EmployeeQualification.GetItemByKeyAsync(employeeQualificationID);

                if (employeeQualification != null)
                {
                    if (employeeQualification.GenEntityID == impersonatedEntityID)
                    {
                        result = true;
                    }
                    else
                    {
                        // an employee can view their own employee qualification
                        // a manager can view their impersonated employee's qualification
                        result = await Helpers.BaseCallSecurity.CheckImpersonationEntitySecurity(impersonatedEntityID, loggedOnGenEntityID, loggedOnVIPUserID, employeeQualification.GenEntityID);
                    }
                    return result;
                }
            }
            return true;
        }

        /// <summary>
        /// Uses the notificationHeaderID route value, or else NotificationID; a positive id is
        /// allowed only when oAllowESSNotificationViewList returns at least one row for the
        /// impersonated entity, and no positive id is allowed.
        /// </summary>
        private async Task<bool> AllowViewNotification(HttpRequestMessage request, int impersonatedEntityID, int loggedOnGenEntityID, int loggedOnVIPUserID, Dictionary<string, object> Arguments)
        {
            int? notificationHeaderID = request.GetRouteValue<int?>("notificationHeaderID")
                                        ?? request.GetRouteValue<int?>("NotificationID");
            if (notificationHeaderID.HasValue &&
                notificationHeaderID.GetValueOrDefault() > 0)
            {
                // The impersonated entity and the notification id form the lookup; any returned
                // row means permission.
                iAllowESSNotificationView iRec = new iAllowESSNotificationView(impersonatedEntityID, notificationHeaderID.Value);
                oAllowESSNotificationViewList list = await oAllowESSNotificationViewList.GetoAllowESSNotificationViewListAsync(iRec);
                return list.Count() > 0;
            }
            return true;
        }

        /// <summary>
        /// True only when the apikey request property is present, not empty and not equal to
        /// Guid.Empty's string form; it checks that a key is present, not what the key may access.
        /// </summary>
        private bool RequiresAPIKey(HttpRequestMessage request)
        {
            object apiKeyOut;
            string apiKey = string.Empty;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out apiKeyOut);
            if (apiKeyOut != null)
                apiKey = apiKeyOut.ToString();
            if (apiKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
                return false;
            else
                return true;
        }

        /// <summary>
        /// Resolves the API header type from the headerType route value or, failing that, from the
        /// Identifier GUID of a line or header. It then requires an APIKeyAccess row for the key,
        /// the header type and KeyAccessType with Access set; access type C needs a headerType
        /// route value.
        /// </summary>
        private async Task<bool> HasAccessToAPIHeader(HttpRequestMessage request, string KeyAccessType)
        {
            var result = new ResultModel() { Success = false };
            string apiKey = string.Empty;
            object apiKeyOut;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out apiKeyOut);
            if (apiKeyOut != null)
                apiKey = apiKeyOut.ToString();
            // A missing, empty or Guid.Empty key is rejected before any database query runs.
            if (apiKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
                return false;

            int headerTypeID = 0;
            // headerType may be null; only access type C refuses that outright.
            string headerType = request.GetRouteValue<string>("headerType");
            if ((headerType == null || string.IsNullOrEmpty(headerType)) && KeyAccessType == "C")
                return false;

            string uri = request.RequestUri.ToString().ToLower();
            // Any URI containing api/apibase/header/permit/d is refused, whatever the key's
            // rights.
            if (uri.Contains("api/apibase/header/permit/d"))
            {
                result.Message = VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess;
                return false;
            }

            if (string.IsNullOrEmpty(headerType))
            {
                // Without a headerType, the route must carry an Identifier that parses as a GUID;
                // otherwise access is denied.
                string itemIdentifier = request.GetRouteValue<string>("Identifier");
                if (string.IsNullOrEmpty(itemIdentifier))
                    return false;

                Guid identifierGuid = Guid.Empty;
                if (!Guid.TryParse(itemIdentifier, out identifierGuid))
                    return false;

                // validateline is tested first, so a path containing both validateline and process
                // resolves through the line. A path matching neither leaves headerTypeID at 0, and
                // the lookup by code below runs with the empty headerType.
                if (request.RequestUri != null &&
                    request.RequestUri.LocalPath.ToLower().Contains("validateline"))
                {
                    // A null command result denies; otherwise its APIHeaderTypeID replaces the
                    // lookup by code.
                    var commandResult = await APIHeaderTypeFromLineCommand.CallAPIHeaderTypeFromLineCommandAsync(new iAPIHeaderTypeFromLine(identifierGuid));
                    if (commandResult == null)
                        return false;

                    headerTypeID = commandResult.APIHeaderTypeID;

                }
                else if (request.RequestUri != null &&
                         (request.RequestUri.LocalPath.ToLower().Contains("validateheader") ||
                          request.RequestUri.LocalPath.ToLower().Contains("process")))
                {
                    var commandResult = await APIHeaderTypeCommand.CallAPIHeaderTypeCommandAsync(new iAPIHeaderType(identifierGuid));
                    if (commandResult == null)
                        return false;

                    headerTypeID = commandResult.APIHeaderTypeID;
                }
            }

            if (headerTypeID == 0)
            {
                // Filters the cached header-type list by code and takes the first match's id; no
                // match denies.
                IVIPBusinessReadOnlyCommonList headerTypeList = StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(APIHeaderType.CodeProperty.Name, headerType, false);
                if (headerTypeList == null || headerTypeList.Count == 0)
                    return false;
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)headerTypeList[0]).APIHeaderTypeID;
            }

            // For example, key abc, header type 5 and access V give (APIKeyID = 'abc' and
            // APIHeaderTypeID = 5 and AccessType = 'V' and Access = 1). KeyAccessType is inserted
            // unescaped, so callers pass only the fixed letters.
            string sqlWhere = string.Format("(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)", EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var cq = new CustomQueryConditions();
            cq.SQLWhere = sqlWhere;
            // Any returned row grants access; its fields are not examined.
            APIKeyAccessList keyAccessList = await APIKeyAccessList.GetCustomAsync(cq);
            if (keyAccessList == null || !keyAccessList.Any())
                return false;

            return true;
        }

        /// <summary>
        /// Two queries must both succeed: the key needs access type KeyAccessType on the GENERICGET
        /// header type, and a GenericGetAPI row must pair the key with the code taken from the last
        /// URI segment.
        /// </summary>
        private async Task<bool> HasAccessToGenericAPI(HttpRequestMessage request, string KeyAccessType)
        {
            string apiKey = string.Empty;
            object apiKeyOut;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out apiKeyOut);
            if (apiKeyOut != null)
                apiKey = apiKeyOut.ToString();
            if (apiKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
                return false;

            int headerTypeID = 0;
            // Get the ID of the header type
            if (headerTypeID == 0)
            {
                // GENERICGET is this helper's fixed header code, and an unknown code in the cached
                // list denies.
                IVIPBusinessReadOnlyCommonList headerTypeList = StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(APIHeaderType.CodeProperty.Name, "GENERICGET", false);
                if (headerTypeList == null || headerTypeList.Count == 0)
                    return false;
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)headerTypeList[0]).APIHeaderTypeID;
            }

            // Check that we have access to this api type
            string sqlWhere = string.Format("(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)", EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);

            var cq = new CustomQueryConditions();
            cq.SQLWhere = sqlWhere;
            APIKeyAccessList keyAccessList = await APIKeyAccessList.GetCustomAsync(cq);
            if (keyAccessList != null && keyAccessList.Any())
            {
                // We have permission to access the generic API for this type, Now check if we have permission to access the code
                string code = request.RequestUri.Segments.LastOrDefault();
                string sqlWhere2 = string.Format("(APIKeyID = '{0}' and Code = '{1}')", EscapeSqlLiteral(apiKey), EscapeSqlLiteral(code));
                var cq2 = new CustomQueryConditions();
                cq2.SQLWhere = sqlWhere2;
                // Any row pairing the key with the code grants access.
                GenericGetAPIList genericApiKeyCode = await GenericGetAPIList.GetCustomAsync(cq2);
                if (genericApiKeyCode.Count > 0 || genericApiKeyCode.Any())
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Grants access when the key has an APIKeyAccess row with Access set for header type
        /// EMPLOYEEFULL and the given letter; CheckSecurityPerType uses it with O, U or E for URIs
        /// containing api/apibase/employee.
        /// </summary>
        private async Task<bool> HasAccessToEmployeeAPI(HttpRequestMessage request, string KeyAccessType)
        {
            string apiKey = string.Empty;
            object apiKeyOut;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out apiKeyOut);
            if (apiKeyOut != null)
                apiKey = apiKeyOut.ToString();
            if (apiKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
                return false;

            int headerTypeID = 0;
            // Get the ID of the header type
            if (headerTypeID == 0)
            {
                // The header code is fixed for each helper of this shape, so the id always comes
                // from the cached list, and a code missing from the list denies.
                IVIPBusinessReadOnlyCommonList headerTypeList = StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(APIHeaderType.CodeProperty.Name, "EMPLOYEEFULL", false);
                if (headerTypeList == null || headerTypeList.Count == 0)
                    return false;
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)headerTypeList[0]).APIHeaderTypeID;
            }

            string sqlWhere = string.Format("(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)", EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var cq = new CustomQueryConditions();
            cq.SQLWhere = sqlWhere;
            APIKeyAccessList keyAccessList = await APIKeyAccessList.GetCustomAsync(cq);
            if (keyAccessList == null || !keyAccessList.Any())
                return false;

            return true;
        }

        /// <summary>
        /// Same key-access check for header type PAYSLIPPDF; CheckSecurityPerType uses it with E
        /// for pspdf URIs.
        /// </summary>
        private async Task<bool> HasAccessToPayslipPdfAPI(HttpRequestMessage request, string KeyAccessType)
        {
            string apiKey = string.Empty;
            object apiKeyOut;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out apiKeyOut);
            if (apiKeyOut != null)
                apiKey = apiKeyOut.ToString();
            if (apiKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
                return false;

            int headerTypeID = 0;
            // Get the ID of the header type
            if (headerTypeID == 0)
            {
                IVIPBusinessReadOnlyCommonList headerTypeList = StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(APIHeaderType.CodeProperty.Name, "PAYSLIPPDF", false);
                if (headerTypeList == null || headerTypeList.Count == 0)
                    return false;
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)headerTypeList[0]).APIHeaderTypeID;
            }

            string sqlWhere = string.Format("(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)", EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var cq = new CustomQueryConditions();
            cq.SQLWhere = sqlWhere;
            APIKeyAccessList keyAccessList = await APIKeyAccessList.GetCustomAsync(cq);
            if (keyAccessList == null || !keyAccessList.Any())
                return false;

            return true;
        }

        /// <summary>
        /// Same key-access check for header type TAXCERTPDF; CheckSecurityPerType uses it with E
        /// for txcert URIs.
        /// </summary>
        private async Task<bool> HasAccessToTaxCertPdfAPI(HttpRequestMessage request, string KeyAccessType)
        {
            string apiKey = string.Empty;
            object apiKeyOut;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out apiKeyOut);
            if (apiKeyOut != null)
                apiKey = apiKeyOut.ToString();
            if (apiKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
                return false;

            int headerTypeID = 0;
            // Get the ID of the header type
            if (headerTypeID == 0)
            {
                IVIPBusinessReadOnlyCommonList headerTypeList = StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(APIHeaderType.CodeProperty.Name, "TAXCERTPDF", false);
                if (headerTypeList == null || headerTypeList.Count == 0)
                    return false;
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)headerTypeList[0]).APIHeaderTypeID;
            }

            string sqlWhere = string.Format("(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)", EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var cq = new CustomQueryConditions();
            cq.SQLWhere = sqlWhere;
            APIKeyAccessList keyAccessList = await APIKeyAccessList.GetCustomAsync(cq);
            if (keyAccessList == null || !keyAccessList.Any())
                return false;

            return true;
        }

        /// <summary>
        /// Same key-access check for header type LEAVEADJUSTMENT; CheckSecurityPerType uses it only
        /// with O for leaveadjustment URIs.
        /// </summary>
        private async Task<bool> HasAccessToLeaveAdjustmentAPI(HttpRequestMessage request, string KeyAccessType)
        {
            string apiKey = string.Empty;
            object apiKeyOut;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out apiKeyOut);
            if (apiKeyOut != null)
                apiKey = apiKeyOut.ToString();
            if (apiKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
                return false;

            int headerTypeID = 0;
            // Get the ID of the header type
            if (headerTypeID == 0)
            {
                IVIPBusinessReadOnlyCommonList headerTypeList = StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(APIHeaderType.CodeProperty.Name, "LEAVEADJUSTMENT", false);
                if (headerTypeList == null || headerTypeList.Count == 0)
                    return false;
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)headerTypeList[0]).APIHeaderTypeID;
            }

            string sqlWhere = string.Format("(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)", EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var cq = new CustomQueryConditions();
            cq.SQLWhere = sqlWhere;
            APIKeyAccessList keyAccessList = await APIKeyAccessList.GetCustomAsync(cq);
            if (keyAccessList == null || !keyAccessList.Any())
                return false;

            return true;
        }

        /// <summary>
        /// Same key-access check for header type HIERARCHYITEMS; CheckSecurityPerType uses it with
        /// O for the hierarchy get and create URIs and with U for the hierarchy update URIs.
        /// </summary>
        private async Task<bool> HasAccessToHierarchyAPI(HttpRequestMessage request, string KeyAccessType)
        {
            string apiKey = string.Empty;
            object apiKeyOut;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out apiKeyOut);
            if (apiKeyOut != null)
                apiKey = apiKeyOut.ToString();
            if (apiKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
                return false;

            int headerTypeID = 0;
            // Get the ID of the header type
            if (headerTypeID == 0)
            {
                IVIPBusinessReadOnlyCommonList headerTypeList = StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(APIHeaderType.CodeProperty.Name, "HIERARCHYITEMS", false);
                if (headerTypeList == null || headerTypeList.Count == 0)
                    return false;
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)headerTypeList[0]).APIHeaderTypeID;
            }

            string sqlWhere = string.Format("(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)", EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var cq = new CustomQueryConditions();
            cq.SQLWhere = sqlWhere;
            APIKeyAccessList keyAccessList = await APIKeyAccessList.GetCustomAsync(cq);
            if (keyAccessList == null || !keyAccessList.Any())
                return false;

            return true;
        }

        /// <summary>
        /// Same key-access check for header type ENTITY; CheckSecurityPerType uses it with O, U or
        /// E for the entity URIs.
        /// </summary>
        private async Task<bool> HasAccessToEntityAPI(HttpRequestMessage request, string KeyAccessType)
        {
            string apiKey = string.Empty;
            object apiKeyOut;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out apiKeyOut);
            if (apiKeyOut != null)
                apiKey = apiKeyOut.ToString();
            if (apiKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
                return false;

            int headerTypeID = 0;
            // Get the ID of the header type
            if (headerTypeID == 0)
            {
                IVIPBusinessReadOnlyCommonList headerTypeList = StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(APIHeaderType.CodeProperty.Name, "ENTITY", false);
                if (headerTypeList == null || headerTypeList.Count == 0)
                    return false;
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)headerTypeList[0]).APIHeaderTypeID;
            }

            string sqlWhere = string.Format("(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)", EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var cq = new CustomQueryConditions();
            cq.SQLWhere = sqlWhere;
            APIKeyAccessList keyAccessList = await APIKeyAccessList.GetCustomAsync(cq);
            if (keyAccessList == null || !keyAccessList.Any())
                return false;

            return true;
        }

        /// <summary>
        /// Same key-access check for header type INCREASE; CheckSecurityPerType uses it with E for
        /// employeesincreasehistory URIs.
        /// </summary>
        private async Task<bool> HasAccessToEmployeeIncreaseHistory(HttpRequestMessage request, string KeyAccessType)
        {
            string apiKey = string.Empty;
            object apiKeyOut;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out apiKeyOut);
            if (apiKeyOut != null)
                apiKey = apiKeyOut.ToString();
            if (apiKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
                return false;

            int headerTypeID = 0;
            // Get the ID of the header type
            if (headerTypeID == 0)
            {
                IVIPBusinessReadOnlyCommonList headerTypeList = StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(APIHeaderType.CodeProperty.Name, "INCREASE", false);
                if (headerTypeList == null || headerTypeList.Count == 0)
                    return false;
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)headerTypeList[0]).APIHeaderTypeID;
            }

            string sqlWhere = string.Format("(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)", EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var cq = new CustomQueryConditions();
            cq.SQLWhere = sqlWhere;
            APIKeyAccessList keyAccessList = await APIKeyAccessList.GetCustomAsync(cq);
            if (keyAccessList == null || !keyAccessList.Any())
                return false;

            return true;
        }

        /// <summary>
        /// Same key-access check for header type MEDICALAID; CheckSecurityPerType uses it with E
        /// for getmedicalaidrules URIs.
        /// </summary>
        private async Task<bool> HasAccessToMedicalAid(HttpRequestMessage request, string KeyAccessType)
        {
            string apiKey = string.Empty;
            object apiKeyOut;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out apiKeyOut);
            if (apiKeyOut != null)
                apiKey = apiKeyOut.ToString();
            if (apiKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
                return false;

            int headerTypeID = 0;
            // Get the ID of the header type
            if (headerTypeID == 0)
            {
                IVIPBusinessReadOnlyCommonList headerTypeList = StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(APIHeaderType.CodeProperty.Name, "MEDICALAID", false);
                if (headerTypeList == null || headerTypeList.Count == 0)
                    return false;
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)headerTypeList[0]).APIHeaderTypeID;
            }

            string sqlWhere = string.Format("(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)", EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var cq = new CustomQueryConditions();
            cq.SQLWhere = sqlWhere;
            APIKeyAccessList keyAccessList = await APIKeyAccessList.GetCustomAsync(cq);
            if (keyAccessList == null || !keyAccessList.Any())
                return false;

            return true;
        }

        /// <summary>
        /// Same key-access check for header type JOBGRADE; CheckSecurityPerType uses it with O for
        /// createjobgrades, U for updatejobgrade and E for getjobgrade.
        /// </summary>
        private async Task<bool> HasAccessToJobGradeAPI(HttpRequestMessage request, string KeyAccessType)
        {
            string apiKey = string.Empty;
            object apiKeyOut;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out apiKeyOut);
            if (apiKeyOut != null)
                apiKey = apiKeyOut.ToString();
            if (apiKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
                return false;

            int headerTypeID = 0;
            // Get the ID of the header type
            if (headerTypeID == 0)
            {
                IVIPBusinessReadOnlyCommonList headerTypeList = StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(APIHeaderType.CodeProperty.Name, "JOBGRADE", false);
                if (headerTypeList == null || headerTypeList.Count == 0)
                    return false;
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)headerTypeList[0]).APIHeaderTypeID;
            }

            string sqlWhere = string.Format("(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)", EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var cq = new CustomQueryConditions();
            cq.SQLWhere = sqlWhere;
            APIKeyAccessList keyAccessList = await APIKeyAccessList.GetCustomAsync(cq);
            if (keyAccessList == null || !keyAccessList.Any())
                return false;

            return true;
        }

        /// <summary>
        /// Same key-access check for header type JOBTITLE; CheckSecurityPerType uses it with O, U
        /// or E depending on the jobtitle URI.
        /// </summary>
        private async Task<bool> HasAccessToJobTitleAPI(HttpRequestMessage request, string KeyAccessType)
        {
            string apiKey = string.Empty;
            object apiKeyOut;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out apiKeyOut);
            if (apiKeyOut != null)
                apiKey = apiKeyOut.ToString();
            if (apiKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
                return false;

            int headerTypeID = 0;
            // Get the ID of the header type
            if (headerTypeID == 0)
            {
                IVIPBusinessReadOnlyCommonList headerTypeList = StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(APIHeaderType.CodeProperty.Name, "JOBTITLE", false);
                if (headerTypeList == null || headerTypeList.Count == 0)
                    return false;
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)headerTypeList[0]).APIHeaderTypeID;
            }

            string sqlWhere = string.Format("(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)", EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var cq = new CustomQueryConditions();
            cq.SQLWhere = sqlWhere;
            APIKeyAccessList keyAccessList = await APIKeyAccessList.GetCustomAsync(cq);
            if (keyAccessList == null || !keyAccessList.Any())
                return false;

            return true;
        }

        /// <summary>
        /// Same key-access check for header type FBMVEHICLEDEF; CheckSecurityPerType uses it with
        /// O, U or E for the motorvehiclefringebenefit URIs.
        /// </summary>
        private async Task<bool> HasAccessToMotorVehicleFringeBenefitAPI(HttpRequestMessage request, string KeyAccessType)
        {
            string apiKey = string.Empty;
            object apiKeyOut;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out apiKeyOut);
            if (apiKeyOut != null)
                apiKey = apiKeyOut.ToString();
            if (apiKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
                return false;

            int headerTypeID = 0;
            // Get the ID of the header type
            if (headerTypeID == 0)
            {
                IVIPBusinessReadOnlyCommonList headerTypeList = StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(APIHeaderType.CodeProperty.Name, "FBMVEHICLEDEF", false);
                if (headerTypeList == null || headerTypeList.Count == 0)
                    return false;
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)headerTypeList[0]).APIHeaderTypeID;
            }

            string sqlWhere = string.Format("(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)", EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var cq = new CustomQueryConditions();
            cq.SQLWhere = sqlWhere;
            APIKeyAccessList keyAccessList = await APIKeyAccessList.GetCustomAsync(cq);
            if (keyAccessList == null || !keyAccessList.Any())
                return false;

            return true;
        }

        /// <summary>
        /// Same key-access check for header type ULBATCH; it is the only helper
        /// CheckSecurityPerType calls with all four letters O, U, E and D.
        /// </summary>
        private async Task<bool> HasAccessToUnitLineBatchAPI(HttpRequestMessage request, string KeyAccessType)
        {
            string apiKey = string.Empty;
            object apiKeyOut;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out apiKeyOut);
            if (apiKeyOut != null)
                apiKey = apiKeyOut.ToString();
            if (apiKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
                return false;

            int headerTypeID = 0;
            // Get the ID of the header type
            if (headerTypeID == 0)
            {
                IVIPBusinessReadOnlyCommonList headerTypeList = StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(APIHeaderType.CodeProperty.Name, "ULBATCH", false);
                if (headerTypeList == null || headerTypeList.Count == 0)
                    return false;
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)headerTypeList[0]).APIHeaderTypeID;
            }

            string sqlWhere = string.Format("(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)", EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var cq = new CustomQueryConditions();
            cq.SQLWhere = sqlWhere;
            APIKeyAccessList keyAccessList = await APIKeyAccessList.GetCustomAsync(cq);
            if (keyAccessList == null || !keyAccessList.Any())
                return false;

            return true;
        }

        /// <summary>
        /// Same key-access check for header type PMAINTENANCE; CheckSecurityPerType uses it with U
        /// or E for pmaintenance URIs.
        /// </summary>
        private async Task<bool> HasAccessToPMaintenance(HttpRequestMessage request, string KeyAccessType)
        {
            string apiKey = string.Empty;
            object apiKeyOut;
            request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out apiKeyOut);
            if (apiKeyOut != null)
                apiKey = apiKeyOut.ToString();
            if (apiKeyOut == null || string.IsNullOrEmpty(apiKey) || apiKey == Guid.Empty.ToString())
                return false;

            int headerTypeID = 0;
            // Get the ID of the header type
            if (headerTypeID == 0)
            {
                IVIPBusinessReadOnlyCommonList headerTypeList = StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(APIHeaderType.CodeProperty.Name, "PMAINTENANCE", false);
                if (headerTypeList == null || headerTypeList.Count == 0)
                    return false;
                headerTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)headerTypeList[0]).APIHeaderTypeID;
            }

            string sqlWhere = string.Format("(APIKeyID = '{0}' and APIHeaderTypeID = {1} and AccessType = '{2}' and Access = 1)", EscapeSqlLiteral(apiKey), headerTypeID, KeyAccessType);
            var cq = new CustomQueryConditions();
            cq.SQLWhere = sqlWhere;
            APIKeyAccessList keyAccessList = await APIKeyAccessList.GetCustomAsync(cq);
            if (keyAccessList == null || !keyAccessList.Any())
                return false;

            return true;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted SQL literal, so ab'c
        /// becomes ab''c; null is returned as null, which string.Format then writes as an empty
        /// string.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Nothing to release; the method exists to satisfy IDisposable.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
