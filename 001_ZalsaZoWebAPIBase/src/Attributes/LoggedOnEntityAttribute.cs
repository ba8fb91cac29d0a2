/*
 * Applies only to action parameters; Web API calls GetBinding for each marked parameter, which
 * returns a Bindings.LoggedOnEntityParameterBinding to fill that argument.
 */
using System.Web.Http;
using System.Web.Http.Controllers;

namespace ZalsaZo.WebAPI.Base.Attributes
{
    [System.AttributeUsage(System.AttributeTargets.Parameter)]
    public class LoggedOnEntityAttribute : ParameterBindingAttribute
    {
        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter)
        {
            return new Bindings.LoggedOnEntityParameterBinding(parameter);
        }
    }
}
