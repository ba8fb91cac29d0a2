/*
 * Applies the base security filter's check, changing only the call type to ViewProcess.
 */
using static Sage.Base.WebAPI.Security.SecurityCommon;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class ViewProcessFilter : SecurityBaseActionFilter
    {
        protected override CallSecurityType GetCallType()
        {
            return CallSecurityType.ViewProcess;
        }
    }
}
