/*
 * Binds the caller's token ID as a Guid, read from the request Properties, to an action parameter.
 * It follows the same steps as the API key binding. A caller who is not authenticated gets a 404
 * with localized text, and a missing or empty token gets a 401 with no body. Otherwise the string
 * is parsed as a Guid.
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
using System.Security.Claims;
using System.Security.Principal;

namespace ZalsaZo.WebAPI.Base.Bindings
{
    public class TokenIDParameterBinding : HttpParameterBinding
    {
        #region Constructor
        public TokenIDParameterBinding(HttpParameterDescriptor descriptor)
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

            string tokenID = string.Empty;
            object tokenIDOut;
            actionContext.Request.Properties.TryGetValue("http://www.sage.com/identity/tokenID", out tokenIDOut);

            if (tokenIDOut != null)
                tokenID = tokenIDOut.ToString();

            // Checking tokenIDOut for null as well keeps the absent-property case on this path,
            // even though tokenID would already be empty.
            if (tokenIDOut == null || string.IsNullOrEmpty(tokenID))
            {
                actionContext.Response = new HttpResponseMessage(System.Net.HttpStatusCode.Unauthorized);
                return;
            }

            // Parsing happens only here, so a non-empty string that the Guid constructor cannot
            // read throws rather than producing a 401.
            actionContext.ActionArguments[Descriptor.ParameterName] = new Guid(tokenID);
        }
        #endregion
    }
}
