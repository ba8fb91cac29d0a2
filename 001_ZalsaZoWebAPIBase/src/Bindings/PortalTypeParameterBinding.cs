/*
 * Binds a string parameter to the portal type stored in the request properties. An unauthenticated
 * OWIN user gets a 404 with the localized not-authenticated text, and the argument is set to 0.
 * Otherwise the property's text is bound, or "SS" when the property is absent.
 */
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;
using VIP.Base.Localizer;

namespace ZalsaZo.WebAPI.Base.Bindings
{
    public class PortalTypeParameterBinding : HttpParameterBinding
    {
        public PortalTypeParameterBinding(HttpParameterDescriptor descriptor) : base(descriptor)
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
            // "SS" is bound only when the property is absent; any present value replaces it, even
            // an empty string.
            string uiType = "SS";


            request.Properties.TryGetValue("http://www.sage.com/identity/portalType", out value);
            if (value != null)
            {
                uiType = value.ToString();
            }

            actionContext.ActionArguments[Descriptor.ParameterName] = uiType;
        }
    }
}
