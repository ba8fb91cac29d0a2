/*
 * Binds an int parameter to the logged-on VIP user ID held in the request properties. An
 * unauthenticated OWIN user gets a 404 with the localized not-authenticated text, and the argument
 * is set to 0. Otherwise the property is parsed as an int and bound as it is.
 */
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;
using VIP.Base.Localizer;

namespace ZalsaZo.WebAPI.Base.Bindings
{
    public class LoggedOnVIPUserParameterBinding : HttpParameterBinding
    {
        public LoggedOnVIPUserParameterBinding(HttpParameterDescriptor descriptor) : base(descriptor)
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
            // -1 binds when the property is missing.
            int vipUserID = -1;
            request.Properties.TryGetValue("http://www.sage.com/identity/vipuserid", out value);
            if (value != null)
            {
                // TryParse writes 0 on failure, so unparseable text binds as 0 rather than -1.
                int.TryParse(value.ToString(), out vipUserID);
            }

            actionContext.ActionArguments[Descriptor.ParameterName] = vipUserID;
        }
    }
}
