/*
 * Applies only to action parameters; GetBinding returns a ThirdPartyLogonStringParameterBinding,
 * which fills the argument from the request's third-party claim value or rejects unauthenticated
 * callers.
 */
using System.Web.Http;
using System.Web.Http.Controllers;

namespace ZalsaZo.WebAPI.Base.Attributes
{
    [System.AttributeUsage(System.AttributeTargets.Parameter)]
    public class ThirdPartyLogonStringAttribute : ParameterBindingAttribute
    {
        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter)
        {
            return new Bindings.ThirdPartyLogonStringParameterBinding(parameter);
        }
    }
}
