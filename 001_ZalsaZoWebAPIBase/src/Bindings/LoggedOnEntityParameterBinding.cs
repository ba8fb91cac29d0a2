/*
 * Binds an int parameter to the logged-on entity ID kept in the request properties. An
 * unauthenticated OWIN user gets a 404 with the localized not-authenticated text, and the argument
 * is set to 0. Otherwise the property is parsed as an int and bound with no range check.
 */
using Sage.Base.WebAPI.Security.Models;
using ZalsaZo.API.Security;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;
using VIP.Base.Localizer;

namespace ZalsaZo.WebAPI.Base.Bindings
{
    public class LoggedOnEntityParameterBinding : HttpParameterBinding
    {
        public LoggedOnEntityParameterBinding(HttpParameterDescriptor descriptor) : base(descriptor)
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
            int loggedOnEntityID = -1;
            request.Properties.TryGetValue("http://www.sage.com/identity/loggedonentityid", out value);
            if (value != null)
            {
                // TryParse writes 0 on failure, so unparseable text binds as 0 rather than -1; for
                // example, "12" binds as 12 and "x" as 0.
                int.TryParse(value.ToString(), out loggedOnEntityID);
            }

            actionContext.ActionArguments[Descriptor.ParameterName] = loggedOnEntityID;
        }
    }
}
