/*
 * Makes a SecurityBaseActionFilter whose only change is that its GetCallType override returns
 * CallSecurityType.ViewBasicInformation as the call type.
 */
using static Sage.Base.WebAPI.Security.SecurityCommon;
using ZalsaZo.WebAPI.Base.Filters;

namespace ZalsaZo.WebAPI.Employee.Filters
{
    public class ViewBasicInformationSecurityFilter : SecurityBaseActionFilter
    {
        protected override CallSecurityType GetCallType()
        {
            return CallSecurityType.ViewBasicInformation;
        }
    }
}
