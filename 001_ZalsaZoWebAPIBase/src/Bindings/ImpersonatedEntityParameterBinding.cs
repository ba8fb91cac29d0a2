/*
 * Binds the impersonated entity ID from the request properties and requires it to be positive. An
 * unauthenticated OWIN user gets a 404 with the localized not-authenticated text. A missing,
 * unparseable or non-positive ID gets a 404 with the localized entity-not-found text, and the
 * argument is set to 0. Only an ID of 1 or more reaches the action.
 */
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;
using VIP.Base.Localizer;

namespace ZalsaZo.WebAPI.Base.Bindings
{
    public class ImpersonatedEntityParameterBinding : HttpParameterBinding
    {
        public ImpersonatedEntityParameterBinding(HttpParameterDescriptor descriptor) : base(descriptor)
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
            int entityID = -1;
            request.Properties.TryGetValue("http://www.sage.com/identity/impersonatedentityid", out value);
            if (value != null)
            {
                // A failed parse sets entityID to 0, which the check below then rejects.
                int.TryParse(value.ToString(), out entityID);
            }
            // Covers an absent property (-1), unparseable text (0) and any zero or negative value;
            // for example, "0" and "-3" both end the binding here.
            if (entityID < 1)
            {
                actionContext.ActionArguments[Descriptor.ParameterName] = 0;
                actionContext.Response = new HttpResponseMessage(System.Net.HttpStatusCode.NotFound)
                {
                    Content = new StringContent(VIPResLocalizer.Web.Common.EntityIDNotFound)
                };
                return;
            }
            actionContext.ActionArguments[Descriptor.ParameterName] = entityID;
        }
    }
}
