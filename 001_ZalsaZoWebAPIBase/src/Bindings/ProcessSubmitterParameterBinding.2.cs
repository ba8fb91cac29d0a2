/*
 * Binds a ProcessSubmitterModel for the step approver named in the route. The route's
 * stepApproverID and the impersonated entity ID from the request properties are passed to
 * CommonFunctions.IsEntityAllowedForThisStepApprover. A successful result supplies the process,
 * submitter, approver and nominated approver entity IDs, which become the action argument and are
 * also stored in the request properties under ProcessSubmitterModel.ModelName. A rejection sets a
 * 404 response instead, so the action is not run.
 */
using ZalsaZo.API.Base;
using ZalsaZo.WebAPI.Base.Models;
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;
using VIP.Base.BaseCsla;
using VIP.Base.Localizer;
using Sage.DataPortal.BaseLib.WebAPI.Extensions;

namespace ZalsaZo.WebAPI.Base.Bindings
{
    /// <summary>
    /// Resolver to build the process submitter details for the step approver given in the route
    /// </summary>
    public class ProcessSubmitterParameterBinding : HttpParameterBinding
    {
        /// <summary>
        /// .ctor
        /// </summary>
        public ProcessSubmitterParameterBinding(HttpParameterDescriptor descriptor) : base(descriptor) { }

        public override async Task ExecuteBindingAsync(ModelMetadataProvider metadataProvider, HttpActionContext actionContext, CancellationToken cancellationToken)
        {
            HttpRequestMessage request = actionContext.Request;
            int? processID = request.GetRouteValue<int?>("processID", null);
            int? stepApproverID = request.GetRouteValue<int?>("stepApproverID", null);

            // The argument starts as null, so both 404 branches below leave null bound.
            actionContext.ActionArguments[Descriptor.ParameterName] = null;

            // Requests that fail this stepApproverID check stop here, before stepApproverID.Value
            // is read further down.
            if (BaseUtil.IsNullOrZero(stepApproverID))
            {
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.NotFound) { Content = new StringContent(VIPResLocalizer.Web.Common.ToBuildUpAProcessSubmitterYouNeedAStepAp) };
                return;
            }

            request.Properties.TryGetValue(CommonConst.PeopleClaims.ImpersonatedEntityID, out object impersonatedEntityIDOut);
            int impersonatedEntityID = -1;
            // An absent property keeps -1, and a value that int.TryParse cannot parse becomes 0.
            // Either value is still passed to the entitlement check.
            if (impersonatedEntityIDOut != null) int.TryParse(impersonatedEntityIDOut.ToString(), out impersonatedEntityID);

            var results = await CommonFunctions.IsEntityAllowedForThisStepApprover(stepApproverID.Value, impersonatedEntityID);

            if (results.Result)
            {
                // ProcessID is taken from the lookup result, not from the processID route value
                // read above.
                ProcessSubmitterModel processSubmitterModel = new ProcessSubmitterModel()
                {
                    ProcessID = results.ProcessID,
                    SubmitterGenEntityID = results.SubmitterGenEntityID,
                    ApproverGenEntityID = results.ApproverGenEntityID,
                    NominatedApproverGenEntityID = results.NominatedApproverGenEntityID
                };

                actionContext.ActionArguments[Descriptor.ParameterName] = processSubmitterModel;
                // Remove before Add, because Add throws on a duplicate key.
                if (actionContext.Request.Properties.ContainsKey(ProcessSubmitterModel.ModelName))
                {
                    actionContext.Request.Properties.Remove(ProcessSubmitterModel.ModelName);
                }

                actionContext.Request.Properties.Add(ProcessSubmitterModel.ModelName, processSubmitterModel);
            }
            else
            {
                // The lookup's ErrorContent becomes the 404 body.
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.NotFound) { Content = new StringContent(results.ErrorContent) };
            }
        }
    }
}
