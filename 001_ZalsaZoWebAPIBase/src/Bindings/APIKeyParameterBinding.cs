/*
 * Binds an action parameter to a Guid read from the request's properties rather than from the URL
 * or body. An unauthenticated OWIN user gets a 404 carrying the localized not-authenticated text,
 * and the argument is set to 0. An authenticated request whose api-key property is missing or
 * empty gets a bare 401. Otherwise the property's string is parsed into the Guid argument.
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
    public class APIKeyParameterBinding : HttpParameterBinding
    {
        public APIKeyParameterBinding(HttpParameterDescriptor descriptor) : base(descriptor)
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

            var request = actionContext.Request;
            object value;
            string asKey = string.Empty;

            actionContext.Request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out value);

            if (value != null)
            {
                asKey = value.ToString();
            }

            if ((value == null) || String.IsNullOrEmpty(asKey))
            {
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.Unauthorized);
                return;
            }

            // new Guid throws FormatException when the stored text is not in a GUID format, so the
            // property must already hold a well-formed value.
            actionContext.ActionArguments[Descriptor.ParameterName] = new Guid(asKey);
           
        }
    }
}
