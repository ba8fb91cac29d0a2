/*
 * Binds the impersonated entity ID from the request Properties to an integer action parameter.
 * Unlike the employee and company rule bindings, it rejects any ID below 1. A caller who is not
 * authenticated, or a missing or invalid ID, binds 0 and sets a 404 response with localized text.
 * Only a positive ID reaches the action argument.
 */
using ZalsaZo.API.Security;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;
using VIP.Base.Localizer;
using Microsoft.Owin;
using System.Security.Claims;
using System.Linq;
using System.Security.Principal;

namespace ZalsaZo.WebAPI.Base.Bindings
{
    public class ImpersonatedEntityParameterBinding : HttpParameterBinding
    {
        #region Constructor
        public ImpersonatedEntityParameterBinding(HttpParameterDescriptor descriptor)
            : base(descriptor)
        {
        }
        #endregion

        #region ExecuteBindingAsync
        public override async Task ExecuteBindingAsync(ModelMetadataProvider metadataProvider, HttpActionContext actionContext, CancellationToken cancellationToken)
        {
            var request = actionContext.Request;

            IOwinContext context = request.GetOwinContext();
            var user = context.Authentication.User;
            var identity = user.Identity;

            if (!identity.IsAuthenticated)
            {
                // Take into account that the controller might not have non authenticated support
                actionContext.ActionArguments[Descriptor.ParameterName] = 0;
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.NotFound) { Content = new StringContent(VIPResLocalizer.Web.Common.NotAuthenticated) };
                return;
            }

            // An absent property leaves -1 and an unparsable value gives 0; the range check below
            // catches both.
            int entityID = -1; // Since we need to get it from the current user, can happen that the Request did not create yet this value.
            object entityIDOut;
            request.Properties.TryGetValue("http://www.sage.com/identity/impersonatedentityid", out entityIDOut);

            if (entityIDOut != null)
            {
                int.TryParse(entityIDOut.ToString(), out entityID);
            }

            // This test covers three cases: -1 when there is no property, 0 when the value is
            // unparsable or a stored zero, and any negative stored value. For example, "42" passes
            // and "0" is rejected.
            if (entityID < 1)
            {
                actionContext.ActionArguments[Descriptor.ParameterName] = 0;
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.NotFound) { Content = new StringContent(VIPResLocalizer.Web.Common.EntityIDNotFound) };
                return;
            }

            actionContext.ActionArguments[Descriptor.ParameterName] = entityID;
        }
        #endregion
    }
}
