/*
 * Reads the request body as a SubmitClaim and passes its applicant on as a ClaimApplicantModel. A
 * null model or an applicant of zero or less gives a 404 with fixed English text. Otherwise the
 * model becomes both the action argument and a request property under its ModelName.
 */
using Newtonsoft.Json;
using Sage.Base.WebAPI.Claims.Models;
using ZalsaZo.WebAPI.Base.Models;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;

namespace ZalsaZo.WebAPI.Base.Bindings
{
    public class SubmitClaimParameterBinding : HttpParameterBinding
    {
        public SubmitClaimParameterBinding(HttpParameterDescriptor descriptor) : base(descriptor)
        {

        }

        public async override Task ExecuteBindingAsync(ModelMetadataProvider metadataProvider, HttpActionContext actionContext, System.Threading.CancellationToken cancellationToken)
        {
            var request = actionContext.Request;
            string requestString = await request.Content.ReadAsStringAsync();
            SubmitClaim model = JsonConvert.DeserializeObject<SubmitClaim>(requestString);
            // A null model maps to -1, so the single <= 0 test rejects both cases.
            var employeeID = model?.Applicant ?? (-1);

            if (model == null || employeeID <= 0)
            {
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.NotFound)
                {
                    Content = new StringContent("applicant id expected...")
                };
                return;
            }
            var claimApplicantModel = new ClaimApplicantModel { ApplicantEmployeeID = employeeID };
            actionContext.ActionArguments[Descriptor.ParameterName] = claimApplicantModel;
            // The old entry is removed first because adding a duplicate key would throw.
            if (actionContext.Request.Properties.ContainsKey(ClaimApplicantModel.ModelName))
            {
                actionContext.Request.Properties.Remove(ClaimApplicantModel.ModelName);
            }
            actionContext.Request.Properties.Add(ClaimApplicantModel.ModelName, claimApplicantModel);
        }
    }
}
