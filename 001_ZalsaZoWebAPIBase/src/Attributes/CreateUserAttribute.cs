/*
 * Applies only to action parameters; Web API calls GetBinding for each marked parameter and fills
 * it through a new Bindings.CreateUserParameterBinding.
 */
using System.Web.Http;
using System.Web.Http.Controllers;

namespace ZalsaZo.WebAPI.Base.Attributes
{
    [System.AttributeUsage(System.AttributeTargets.Parameter)]
    public class CreateUserAttribute : ParameterBindingAttribute
    {
        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter)
        {
            return new Bindings.CreateUserParameterBinding(parameter);
        }
    }
}
