/*
 * Applies only to action parameters; despite its different name, GetBinding hands each marked
 * parameter to a new EmployeeBaseParameterBinding, which fills that argument.
 */
using System.Web.Http;
using System.Web.Http.Controllers;
using ZalsaZo.WebAPI.Base.Bindings;

namespace ZalsaZo.WebAPI.Base.Attributes
{
    [System.AttributeUsage(System.AttributeTargets.Parameter)]
    public class ImpersonationEmployeeBaseAttribute : ParameterBindingAttribute
    {
        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter)
        {
            return new EmployeeBaseParameterBinding(parameter);
        }
    }
}
