/*
 * Binds an int parameter from the LoggedOnEntityID request property for authenticated OWIN users.
 * Unauthenticated requests get the argument 0 and a 404 with the localized not-authenticated
 * message, which ends the request before the action runs.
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
    /// Resolver to extract the LoggedOnEntityID from the request properties
    /// </summary>
    public class LoggedOnEntityParameterBinding : HttpParameterBinding
    {
        /// <summary>
        /// .ctor
        /// </summary>
        public LoggedOnEntityParameterBinding(HttpParameterDescriptor descriptor): base(descriptor){}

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

            // -1 marks a missing entry: if the key is absent or holds null, the argument stays -1.
            int entityID = -1;
            request.Properties.TryGetValue(CommonConst.PeopleClaims.LoggedOnEntityID, out object entityIDOut);
            // int.TryParse writes 0 when it fails, so a stored "42" binds 42 but "abc" binds 0
            // rather than -1.
            if (entityIDOut != null) int.TryParse(entityIDOut.ToString(), out entityID);
            actionContext.ActionArguments[Descriptor.ParameterName] = entityID;
        }
    }
}
