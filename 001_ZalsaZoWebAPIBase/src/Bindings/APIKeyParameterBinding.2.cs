/*
 * Supplies an action parameter with the caller's API key as a Guid. The key is taken from a value
 * stored earlier in the request's Properties, not from the URL or the body. A caller who is not
 * authenticated gets a 404 response with the localized not-authenticated text. A missing or empty
 * key gets a 401 response with no body.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;
using VIP.Base.Localizer;
using Microsoft.Owin;

namespace ZalsaZo.WebAPI.Base.Bindings
{
    public class APIKeyParameterBinding : HttpParameterBinding
    {
        #region Constructor
        public APIKeyParameterBinding(HttpParameterDescriptor descriptor)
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

            // Authentication is read from the OWIN context's current user, so this binding depends
            // on OWIN authentication having run for the request.
            if (!identity.IsAuthenticated)
            {
                // Take into account that the controller might not have non authenticated support
                actionContext.ActionArguments[Descriptor.ParameterName] = 0;
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.NotFound) { Content = new StringContent(VIPResLocalizer.Web.Common.NotAuthenticated) };
                return;
            }

            string APIKey = string.Empty;
            object APIKeyOut;
            // TryGetValue leaves APIKeyOut null when the key is absent, and the check below treats
            // that the same as an empty string.
            actionContext.Request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out APIKeyOut);

            if (APIKeyOut != null)
                APIKey = APIKeyOut.ToString();

            if (APIKeyOut == null || string.IsNullOrEmpty(APIKey))
            {
                actionContext.Response = new HttpResponseMessage(System.Net.HttpStatusCode.Unauthorized);
                return;
            }

            // The string must be in a form the Guid constructor accepts; any other non-empty value
            // makes the constructor throw instead of producing a response.
            actionContext.ActionArguments[Descriptor.ParameterName] = new Guid(APIKey);
        }
        #endregion
    }
}
