using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;

namespace ZalsaZo.WebAPI.Base.Bindings
{
    /// <summary>
    /// Resolver to extract the ImpersonatedEntityID from the request properties, using 0 when none is set
    /// </summary>
    public class ImpersonatedEntityAllowEmptyParameterBinding : HttpParameterBinding
    {
        /// <summary>
        /// .ctor
        /// </summary>
        public ImpersonatedEntityAllowEmptyParameterBinding(HttpParameterDescriptor descriptor): base(descriptor){}

        public override async Task ExecuteBindingAsync(ModelMetadataProvider metadataProvider, HttpActionContext actionContext, CancellationToken cancellationToken)
        {
            // Retrieve Authentication and users security details
            HttpRequestMessage request = actionContext.Request;
            var context = request.GetOwinContext();
            var user = context.Authentication.User;
            var identity = user.Identity;

            if (!identity.IsAuthenticated)
            {
                // The response is set to 404 here, and the action does not get a usable entity.
                actionContext.ActionArguments[Descriptor.ParameterName] = 0;
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.NotFound) { Content = new StringContent(VIP.Base.Localizer.VIPResLocalizer.Web.Common.NotAuthenticated) };
                return;
            }
            int entityID = -1;
            // user authenticated so claims for user are available
            request.Properties.TryGetValue(CommonConst.PeopleClaims.ImpersonatedEntityID, out object entityIDOut);
            if (entityIDOut != null)
            {
                // int.TryParse writes 0 when it fails, so the -1 default only stays when the
                // property is absent. For example, "abc" gives 0 and "12" gives 12.
                int.TryParse(entityIDOut.ToString(), out entityID);
            }

            // If ImpersonatedEntityID returned is -1 then set it to 0:  -1 is an error code meaning no impersonation selected
            if (entityID < 1)
            {
                // After this line the value is always 0 or greater. For example, -1 becomes 0 and
                // 5 stays 5.
                entityID = 0;
            }

            actionContext.ActionArguments[Descriptor.ParameterName] = entityID;
        }

    }
}
