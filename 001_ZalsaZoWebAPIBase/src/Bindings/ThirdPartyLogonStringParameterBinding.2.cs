/*
 * Binds a string parameter from the ThirdPartyValue request property for authenticated OWIN users.
 * Unauthenticated requests get a 404 with the localized not-authenticated text, which ends the
 * request before the action runs.
 */
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;

namespace ZalsaZo.WebAPI.Base.Bindings
{
    /// <summary>
    /// Resolver to extract the third party logon value from the request properties
    /// </summary>
    public class ThirdPartyLogonStringParameterBinding : HttpParameterBinding
    {
        /// <summary>
        /// .ctor
        /// </summary>
        public ThirdPartyLogonStringParameterBinding(HttpParameterDescriptor descriptor): base(descriptor){}

        public override async Task ExecuteBindingAsync(ModelMetadataProvider metadataProvider, HttpActionContext actionContext, CancellationToken cancellationToken)
        {
            // Retrieve Authentication and users security details
            HttpRequestMessage request = actionContext.Request;
            var context = request.GetOwinContext();
            var user = context.Authentication.User;
            var identity = user.Identity;
            if (!identity.IsAuthenticated)
            {
                actionContext.ActionArguments[Descriptor.ParameterName] = 0;
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.NotFound) { Content = new StringContent(VIP.Base.Localizer.VIPResLocalizer.Web.Common.NotAuthenticated) };
                return;
            }

            // Any stored object is turned into text with ToString. A missing property, a null
            // value and an empty string all bind null, so the action never receives an empty
            // string.
            string thirdPartyStr = null;
            request.Properties.TryGetValue(CommonConst.PeopleClaims.ThirdPartyValue, out object thirdPartyStrOut);
            if (thirdPartyStrOut != null) thirdPartyStr = thirdPartyStrOut.ToString();
            actionContext.ActionArguments[Descriptor.ParameterName] = (string.IsNullOrEmpty(thirdPartyStr) ? null : thirdPartyStr);
        }
    }
}
