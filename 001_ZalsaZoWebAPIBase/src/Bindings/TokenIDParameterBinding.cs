/*
 * Binds a Guid parameter to the token ID held in the request properties. An unauthenticated OWIN
 * user gets a 404 with the localized not-authenticated text. A missing or empty token property
 * gets a bare 401. Otherwise the string is parsed into the Guid argument.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;
using VIP.Base.Localizer;

namespace ZalsaZo.WebAPI.Base.Bindings
{
    public class TokenIDParameterBinding : HttpParameterBinding
    {
        public TokenIDParameterBinding(HttpParameterDescriptor descriptor) : base(descriptor)
        {

        }

        public async override Task ExecuteBindingAsync(ModelMetadataProvider metadataProvider, HttpActionContext actionContext, System.Threading.CancellationToken cancellationToken)
        {
            if (actionContext.Request.GetOwinContext().Authentication.User.Identity.IsAuthenticated == false)
            {
                actionContext.ActionArguments[Descriptor.ParameterName] = 0;
                actionContext.Response = new HttpResponseMessage(System.Net.HttpStatusCode.NotFound)
                {
                    Content = new StringContent(VIPResLocalizer.Web.Common.NotAuthenticated)
                };
                return;
            }

            object value;
            string tokenID = string.Empty;
            
            actionContext.Request.Properties.TryGetValue("http://www.sage.com/identity/tokenID", out value);

            if (value != null)
            {
                tokenID = value.ToString();
            }

            // Both tests are needed: a null property and one whose ToString is empty each reject
            // with 401.
            if ((value == null) || String.IsNullOrEmpty(tokenID))
            {
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.Unauthorized);
                return;
            }

            // new Guid throws FormatException on text that is not a GUID, so a malformed stored
            // token fails here instead of binding.
            actionContext.ActionArguments[Descriptor.ParameterName] = new Guid(tokenID);

        }
    }
}
