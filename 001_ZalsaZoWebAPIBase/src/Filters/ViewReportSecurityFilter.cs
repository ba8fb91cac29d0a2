/*
 * Applies the base security filter's check, changing only the call type to ViewReportSecurity.
 */
using static Sage.Base.WebAPI.Security.SecurityCommon;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class ViewReportSecurityFilter : SecurityBaseActionFilter
    {
        protected override CallSecurityType GetCallType()
        {
            return CallSecurityType.ViewReportSecurity;
        }
    }
}
