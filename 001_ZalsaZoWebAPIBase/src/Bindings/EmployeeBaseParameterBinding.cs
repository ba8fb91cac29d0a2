/*
 * Checks that the request body names a positive employee ID and passes the parsed
 * ImpersonationEmployeeModel on through the request properties, not as the action argument. A null
 * model or an EmployeeID of zero or less gives a 404 with the localized invalid-ID text. Otherwise
 * the parameter is bound to null and the model is added under the key
 * "ImpersonationEmployeeModel".
 */
using Newtonsoft.Json;
using ZalsaZo.API.Workflow;
using ZalsaZo.WebAPI.Base.Interfaces;
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;
using VIP.Base.Localizer;

namespace ZalsaZo.WebAPI.Base.Bindings
{
    public class EmployeeBaseParameterBinding : HttpParameterBinding
    {
        public EmployeeBaseParameterBinding(HttpParameterDescriptor descriptor) : base(descriptor)
        {

        }

        public async override Task ExecuteBindingAsync(ModelMetadataProvider metadataProvider, HttpActionContext actionContext, System.Threading.CancellationToken cancellationToken)
        {
            var request = actionContext.Request;
            string requestString = await request.Content.ReadAsStringAsync();
            ImpersonationEmployeeModel model = JsonConvert.DeserializeObject<ImpersonationEmployeeModel>(requestString);
            // A null model maps to -1, so the single <= 0 test rejects both cases.
            var employeeID = model?.EmployeeID ?? (-1);

            if (model == null || employeeID <= 0)
            {
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.NotFound)
                {
                    Content = new StringContent(VIPResLocalizer.Web.Common.EmployeeIDIsInvalid)
                };
                return;
            }
            // The parameter itself receives null; the model is reachable only through the request
            // property added next.
            actionContext.ActionArguments[Descriptor.ParameterName] = null;
            actionContext.Request.Properties.Add("ImpersonationEmployeeModel", model);
        }
    }
}
