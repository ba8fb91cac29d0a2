/*
 * Builds a ProcessSubmitterModel for an action parameter from the stepApproverID route value and
 * the impersonated-entity claim held in request properties. The pair goes to
 * CommonFunctions.IsEntityAllowedForThisStepApprover; on success the model becomes both the
 * argument and a request property, otherwise a 404 response ends the request.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;
using VIP.Base.BaseCsla;
using VIP.Base.Localizer;
using ZalsaZo.API.Base;
using ZalsaZo.API.Base.Models;
using ZalsaZo.WebAPI.Base.Models;
using Sage.DataPortal.BaseLib.WebAPI.Extensions;

namespace ZalsaZo.WebAPI.Base.Bindings
{
    public class ProcessSubmitterParameterBinding : HttpParameterBinding
    {
        public ProcessSubmitterParameterBinding(HttpParameterDescriptor descriptor) : base(descriptor)
        {
        }

        public async override Task ExecuteBindingAsync(ModelMetadataProvider metadataProvider, HttpActionContext actionContext, CancellationToken cancellationToken)
        {
            HttpRequestMessage request = actionContext.Request;

            int? processID = request.GetRouteValue<int?>("processID");
            int? stepApproverID = request.GetRouteValue<int?>("stepApproverID");

            // Cleared first so every failure path below leaves the argument null rather than
            // unset.
            actionContext.ActionArguments[base.Descriptor.ParameterName] = null;

            #region Verification
            // Setting actionContext.Response stops Web API from running the action; returning here
            // skips the approver lookup entirely.
            if (BaseUtil.IsNullOrZero(stepApproverID))
            {
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.NotFound) { Content = new StringContent(VIPResLocalizer.Web.Common.ToBuildUpAProcessSubmitterYouNeedAStepAp) };
                return;
            }

            object impersonatedEntityClaim;
            // Starts at -1 for an absent claim; int.TryParse writes 0 on failure, so claim "42"
            // gives 42, absent gives -1, "abc" gives 0.
            int impersonatedEntityID = -1;

            request.Properties.TryGetValue(CommonConst.PeopleClaims.ImpersonatedEntityID, out impersonatedEntityClaim);
            if (impersonatedEntityClaim != null)
            {
                int.TryParse(impersonatedEntityClaim.ToString(), out impersonatedEntityID);
            }
            // stepApproverID.Value cannot be null here because the check above returned on null.
            CheckSecurityResultModelBase approverCheck = await CommonFunctions.IsEntityAllowedForThisStepApprover(stepApproverID.Value, impersonatedEntityID);

            if (approverCheck.Result)
            {
                ProcessSubmitterModel processSubmitter = new ProcessSubmitterModel()
                {
                    ProcessID = approverCheck.ProcessID,
                    SubmitterGenEntityID = approverCheck.SubmitterGenEntityID,
                    ApproverGenEntityID = approverCheck.ApproverGenEntityID,
                    NominatedApproverGenEntityID = approverCheck.NominatedApproverGenEntityID
                };

                actionContext.ActionArguments[base.Descriptor.ParameterName] = processSubmitter;

                // Request.Properties.Add throws on a duplicate key, so any earlier entry is
                // removed before storing this model for later code in the request.
                if (actionContext.Request.Properties.ContainsKey(ProcessSubmitterModel.ModelName))
                {
                    actionContext.Request.Properties.Remove(ProcessSubmitterModel.ModelName);
                }

                actionContext.Request.Properties.Add(ProcessSubmitterModel.ModelName, processSubmitter);
            }
            else
            {
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.NotFound) { Content = new StringContent(approverCheck.ErrorContent) };
            }
            #endregion Verification
        }
    }
}
