/*
 * Supplies the ViewBasicInformation call type to SecurityBaseActionFilter; all other filter
 * behaviour is inherited from that base class.
 */
using Sage.Base.WebAPI.Security;
using ZalsaZo.WebAPI.Base.Filters;
using System.Web.Http.Controllers;

namespace ZalsaZo.WebAPI.Employee.Filters
{
    public class ViewBasicInformationSecurityFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.ViewBasicInformation;
        }
    }
}
