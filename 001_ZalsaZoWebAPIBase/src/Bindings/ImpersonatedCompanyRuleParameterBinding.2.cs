/*
 * Binds the impersonated company rule ID, read from a value stored in the request Properties, to
 * an integer action parameter. A caller who is not authenticated gets a 404 response with the
 * localized not-authenticated text. For an authenticated caller the parameter is always set. It
 * gets the parsed ID, or -1 when the property is absent, or 0 when the value is present but not an
 * integer, because int.TryParse writes 0 on failure.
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
using System.Linq;
using System.Security.Principal;

namespace ZalsaZo.WebAPI.Base.Bindings
{
    public class ImpersonatedCompanyRuleParameterBinding : HttpParameterBinding
    {
        #region Constructor
        public ImpersonatedCompanyRuleParameterBinding(HttpParameterDescriptor descriptor)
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

            int companyRuleID = -1; // Since we need to get it from the current user, can happen that the Request did not create yet this value.
            object companyRuleIDOut;
            request.Properties.TryGetValue("http://www.sage.com/identity/impersonatedcompanyruleid", out companyRuleIDOut);

            if (companyRuleIDOut != null)
            {
                // The value goes through ToString before parsing, so a stored int and a stored
                // string both work; "12" gives 12.
                int.TryParse(companyRuleIDOut.ToString(), out companyRuleID);
            }

            actionContext.ActionArguments[Descriptor.ParameterName] = companyRuleID;
        }
        #endregion
    }
}
