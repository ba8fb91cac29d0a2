/*
 * Binds the impersonated entity ID from the request properties, accepting its absence. An
 * unauthenticated OWIN user gets a 404 with the localized not-authenticated text. Any ID below 1
 * is bound as 0 instead of rejecting the request.
 */
using System.Net.Http;
using System.Net;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;
using VIP.Base.Localizer;


namespace ZalsaZo.WebAPI.Base.Bindings
{
	public class ImpersonatedEntityAllowEmptyParameterBinding : HttpParameterBinding
	{
		public ImpersonatedEntityAllowEmptyParameterBinding(HttpParameterDescriptor descriptor) : base(descriptor)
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
			int entityID = -1;
			request.Properties.TryGetValue("http://www.sage.com/identity/impersonatedentityid", out value);

			if (value != null)
			{
				int.TryParse(value.ToString(), out entityID);
			}

			// Absent (-1), unparseable (0) and negative IDs all collapse to 0. For example, "-5"
			// parses to -5 and is bound as 0.
			if (entityID < 1)
			{
				entityID = 0;
			}
			actionContext.ActionArguments[Descriptor.ParameterName] = entityID;
		}
	}
}
