/*
 * Binds an int parameter to the impersonated company rule ID stored in the request properties. An
 * unauthenticated OWIN user gets a 404 with the localized not-authenticated text, and the argument
 * is set to 0. For an authenticated user the property's text is parsed as an int and passed to the
 * action with no range check.
 */
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;
using VIP.Base.Localizer;

namespace ZalsaZo.WebAPI.Base.Bindings
{
    public class ImpersonatedCompanyRuleParameterBinding : HttpParameterBinding
    {
        public ImpersonatedCompanyRuleParameterBinding(HttpParameterDescriptor descriptor) : base(descriptor)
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

            // -1 is what binds when the property is absent.
            int companyRuleID = -1;

            request.Properties.TryGetValue("http://www.sage.com/identity/impersonatedcompanyruleid", out value);

            if (value != null)
            {
                // int.TryParse sets companyRuleID to 0 on failure, so unparseable text binds as 0
                // rather than -1.
                int.TryParse(value.ToString(), out companyRuleID);
            }
            

            actionContext.ActionArguments[Descriptor.ParameterName] = companyRuleID;
        }
    }
}
