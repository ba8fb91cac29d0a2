/*
 * Binds a bool parameter to the keep-alive flag stored in the request properties. An
 * unauthenticated OWIN user gets a 404 with the localized not-authenticated text. Otherwise the
 * flag defaults to false and is true only when the property parses as true.
 */
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;
using VIP.Base.Localizer;

namespace ZalsaZo.WebAPI.Base.Bindings
{
    public class KeepAliveParameterBinding : HttpParameterBinding
    {
        public KeepAliveParameterBinding(HttpParameterDescriptor descriptor) : base(descriptor)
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
            bool keepAlive = false;

            request.Properties.TryGetValue("http://www.sage.com/identity/keepAlive", out value);
            if (value != null)
            {
                // bool.TryParse accepts "true" or "false" case-insensitively; any other text
                // leaves keepAlive false.
                bool.TryParse(value.ToString(), out keepAlive);
            }

            actionContext.ActionArguments[Descriptor.ParameterName] = keepAlive;
        }
    }
}
