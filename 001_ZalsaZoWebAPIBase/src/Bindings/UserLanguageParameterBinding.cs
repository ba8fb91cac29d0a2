/*
 * Binds an int parameter to the user's language ID from the request properties. An unauthenticated
 * OWIN user gets a 404 with the localized not-authenticated text, and the argument is set to 0.
 * Otherwise the property is parsed as an int and passed on with no range check.
 */
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;
using VIP.Base.Localizer;

namespace ZalsaZo.WebAPI.Base.Bindings
{
    public class UserLanguageParameterBinding : HttpParameterBinding
    {
        public UserLanguageParameterBinding(HttpParameterDescriptor descriptor) : base(descriptor)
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
            int languageID = -1;

            request.Properties.TryGetValue("http://www.sage.com/identity/language", out value);

            if (value != null)
            {
                // TryParse writes 0 when parsing fails, so unparseable text binds as 0, not -1.
                int.TryParse(value.ToString(), out languageID);
            }

            actionContext.ActionArguments[Descriptor.ParameterName] = languageID;
        }
    }
}
