/*
 * Binds the caller's portal type string from the request Properties to an action parameter, using
 * "SS" when no value was stored. A caller who is not authenticated gets a 404 with localized text,
 * and the parameter is set to 0. Unlike the integer bindings, any stored value is passed on as its
 * ToString result without a check.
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
using System.Security.Principal;
using VIP.Base.BaseBO.Common;

namespace ZalsaZo.WebAPI.Base.Bindings
{
    public class PortalTypeParameterBinding : HttpParameterBinding
    {
        #region Constructor
        public PortalTypeParameterBinding(HttpParameterDescriptor descriptor)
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

            // Identity comes from the OWIN context's user, but the portal type itself is read from
            // the request Properties, not from the user's claims.
            if (!identity.IsAuthenticated)
            {
                // Take into account that the controller might not have non authenticated support
                actionContext.ActionArguments[Descriptor.ParameterName] = 0;
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.NotFound) { Content = new StringContent(VIPResLocalizer.Web.Common.NotAuthenticated) };
                return;
            }

            // "SS" is used only when the property is absent; a stored empty string is passed
            // through as empty and is not replaced.
            string portalType = "SS";
            object portalTypeOut;
            request.Properties.TryGetValue("http://www.sage.com/identity/portalType", out portalTypeOut);

            if (portalTypeOut != null)
                portalType = portalTypeOut.ToString();

            actionContext.ActionArguments[Descriptor.ParameterName] = portalType;
        }
        #endregion
    }
}
