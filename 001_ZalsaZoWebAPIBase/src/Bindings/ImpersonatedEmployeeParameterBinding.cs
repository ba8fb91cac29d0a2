/*
 * Binds an int parameter to the impersonated employee ID kept in the request properties. An
 * unauthenticated OWIN user gets a 404 with the localized not-authenticated text, and the argument
 * is set to 0. Otherwise the property is parsed as an int and bound with no range check, so zero
 * and negative values reach the action.
 */
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;
using VIP.Base.Localizer;

namespace ZalsaZo.WebAPI.Base.Bindings
{
    public class ImpersonatedEmployeeParameterBinding : HttpParameterBinding
    {
        public ImpersonatedEmployeeParameterBinding(HttpParameterDescriptor descriptor) : base(descriptor)
        {

        }

        public async override Task ExecuteBindingAsync(ModelMetadataProvider metadataProvider, HttpActionContext actionContext, System.Threading.CancellationToken cancellationToken)
        {
            var request = actionContext.Request;
            if (request.GetOwinContext().Authentication.User.Identity.IsAuthenticated == false)
            {
                actionContext.ActionArguments[Descriptor.ParameterName] = 0;
                actionContext.Response = new HttpResponseMessage(System.Net.HttpStatusCode.NotFound)
                {
                    Content = new StringContent(VIPResLocalizer.Web.Common.NotAuthenticated)
                };
                return;
            }
            object value;
            // -1 binds when the property is absent.
            int employeeID = -1;
            request.Properties.TryGetValue("http://www.sage.com/identity/impersonatedemployeeid", out value);
            if (value != null)
            {
                // On failed parsing TryParse writes 0, so for example "abc" binds as 0, not -1.
                int.TryParse(value.ToString(), out employeeID);
            }

            actionContext.ActionArguments[Descriptor.ParameterName] = employeeID;
        }
    }
}
