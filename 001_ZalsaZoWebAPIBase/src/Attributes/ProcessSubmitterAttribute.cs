/*
 * Applies only to action parameters; GetBinding returns a ProcessSubmitterParameterBinding, which
 * fills the argument with a ProcessSubmitterModel or answers the request with 404.
 */
using System.Web.Http;
using System.Web.Http.Controllers;

namespace ZalsaZo.WebAPI.Base.Attributes
{
    [System.AttributeUsage(System.AttributeTargets.Parameter)]
    public class ProcessSubmitterAttribute : ParameterBindingAttribute
    {
        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter)
        {
            return new Bindings.ProcessSubmitterParameterBinding(parameter);
        }
    }
}
