/*
 * Checks that the JSON body holds an impersonation employee model with a positive EmployeeID. If
 * it does, the model is stored in the request Properties under the name
 * "ImpersonationEmployeeModel" and null is bound to the parameter itself. A missing model, or an
 * ID of zero or less, sets a 404 response with the localized invalid-ID text. Code that needs the
 * employee reads it from the request Properties, not from the action argument.
 */
using ZalsaZo.API.Employee;
using ZalsaZo.API.Security;
using ZalsaZo.WebAPI.Base.Interfaces;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;
using VIP.Base.Localizer;
using Microsoft.Owin;
using VIP.BaseFrameworkUtilities;
using System.Security.Claims;
using System.Security.Principal;
using Newtonsoft.Json;

namespace ZalsaZo.WebAPI.Base.Bindings
{
    public class EmployeeBaseParameterBinding : HttpParameterBinding
    {
        #region Constructor
        public EmployeeBaseParameterBinding(HttpParameterDescriptor descriptor)
            : base(descriptor)
        {
        }
        #endregion

        #region ExecuteBindingAsync
        public override async Task ExecuteBindingAsync(ModelMetadataProvider metadataProvider, HttpActionContext actionContext, CancellationToken cancellationToken)
        {
            var request = actionContext.Request;

            var json = actionContext.Request.Content.ReadAsStringAsync().Result;
            ImpersonationEmployeeModel EmployeeBaseParameterBindingModel = JsonConvert.DeserializeObject<ImpersonationEmployeeModel>(json);

            // Defaulting to -1 when the model is null lets the single check below reject a null
            // model as well as IDs such as 0 or -5.
            int employeeID = EmployeeBaseParameterBindingModel != null ? EmployeeBaseParameterBindingModel.EmployeeID : -1;
            if (EmployeeBaseParameterBindingModel == null || (employeeID <= 0))
            {
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.NotFound) { Content = new StringContent(VIPResLocalizer.Web.Common.EmployeeIDIsInvalid) };
                return;
            }

            // We send null in binding and put model in the request properties.
            actionContext.ActionArguments[Descriptor.ParameterName] = null;
            actionContext.Request.Properties.Add("ImpersonationEmployeeModel", EmployeeBaseParameterBindingModel);
        }
        #endregion
    }
}
