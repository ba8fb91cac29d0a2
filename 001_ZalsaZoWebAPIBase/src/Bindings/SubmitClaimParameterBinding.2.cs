/*
 * Reads a claim submission from the JSON body, requires a positive Applicant ID, and wraps that ID
 * in a ClaimApplicantModel. The model becomes the action argument. It is also stored in the
 * request Properties under ClaimApplicantModel.ModelName, replacing any earlier entry. A null
 * model, or an Applicant of zero or less, sets a 404 whose body is a fixed English message.
 */
using Sage.Base.WebAPI.Claims.Enums;
using Sage.Base.WebAPI.Claims.Models;
using ZalsaZo.WebAPI.Base.Models;
using Newtonsoft.Json;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;

namespace ZalsaZo.WebAPI.Base.Bindings
{
    public class SubmitClaimParameterBinding : HttpParameterBinding
    {
        #region Constructor
        public SubmitClaimParameterBinding(HttpParameterDescriptor descriptor)
            : base(descriptor)
        {
        }
        #endregion

        #region ExecuteBindingAsync
        public override async Task ExecuteBindingAsync(ModelMetadataProvider metadataProvider, HttpActionContext actionContext, CancellationToken cancellationToken)
        {
            var request = actionContext.Request;

            var json = actionContext.Request.Content.ReadAsStringAsync().Result;
            SubmitClaim model = JsonConvert.DeserializeObject<SubmitClaim>(json);

            // Using -1 for a null model lets one condition reject both a missing body and IDs such
            // as 0.
            int applicantEmployeeID = model != null ? model.Applicant : -1;
            if (model == null || (applicantEmployeeID <= 0))
            {
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.NotFound) { Content = new StringContent("applicant id expected...") };
                return;
            }

            ClaimApplicantModel claimApplicantModel = new ClaimApplicantModel()
            {
                ApplicantEmployeeID = applicantEmployeeID
            };
            actionContext.ActionArguments[Descriptor.ParameterName] = claimApplicantModel;

            // Removing the key before Add keeps Add from failing when the key is already set, so
            // the newest model always wins.
            if (actionContext.Request.Properties.ContainsKey(ClaimApplicantModel.ModelName))
            {
                actionContext.Request.Properties.Remove(ClaimApplicantModel.ModelName);
            }
            actionContext.Request.Properties.Add(ClaimApplicantModel.ModelName, claimApplicantModel);
        }
        #endregion
    }
}
