/*
 * Supplies an action parameter with the third-party value that earlier request handling placed in
 * request properties under CommonConst.PeopleClaims.ThirdPartyValue. Callers whose OWIN identity
 * is not authenticated get a 404 with a localized message, and the action does not run.
 */
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;
using VIP.Base.Localizer;

namespace ZalsaZo.WebAPI.Base.Bindings
{
    public class ThirdPartyLogonStringParameterBinding : HttpParameterBinding
    {
        public ThirdPartyLogonStringParameterBinding(HttpParameterDescriptor descriptor) : base(descriptor)
        {
        }

        public async override Task ExecuteBindingAsync(ModelMetadataProvider metadataProvider, HttpActionContext actionContext, CancellationToken cancellationToken)
        {
            HttpRequestMessage request = actionContext.Request;
            var owinEnv = request.GetOwinContext();
            if (!owinEnv.Authentication.User.Identity.IsAuthenticated)
            {
                // The argument is set to 0 here, though the authenticated path binds a string or
                // null.
                actionContext.ActionArguments[Descriptor.ParameterName] = 0;
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.NotFound) { Content = new StringContent(VIPResLocalizer.Web.Common.NotAuthenticated) };
            }
            else
            {
                object thirdPartyValue;
                string thirdPartyLogonString = null;
                request.Properties.TryGetValue(CommonConst.PeopleClaims.ThirdPartyValue, out thirdPartyValue);
                if (thirdPartyValue != null)
                {
                    thirdPartyLogonString = thirdPartyValue.ToString();
                }

                // An empty string is passed on as null, so the action sees only null or a
                // non-empty value.
                actionContext.ActionArguments[Descriptor.ParameterName] = (string.IsNullOrEmpty(thirdPartyLogonString)? null: thirdPartyLogonString);
            }
        }
    }
}
