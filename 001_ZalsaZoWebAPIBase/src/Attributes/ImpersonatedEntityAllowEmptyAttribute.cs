/*
 * Applies only to action parameters; Web API calls GetBinding for each marked parameter, which
 * returns a Bindings.ImpersonatedEntityAllowEmptyParameterBinding to fill that argument on
 * request.
 */
using System.Web.Http;
using System.Web.Http.Controllers;

namespace ZalsaZo.WebAPI.Base.Attributes
{
    [System.AttributeUsage(System.AttributeTargets.Parameter)]
    public class ImpersonatedEntityAllowEmptyAttribute : ParameterBindingAttribute
    {
        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter)
        {
            return new Bindings.ImpersonatedEntityAllowEmptyParameterBinding(parameter);
        }
    }
}
