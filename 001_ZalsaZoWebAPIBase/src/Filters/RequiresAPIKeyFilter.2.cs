/*
 * Security filter that supplies the APIKeySecurity call type to its inherited action-filter logic,
 * with no state of its own.
 */
using Sage.Base.WebAPI.Security;
using VIP.Base.BaseBO.API;
using VIP.Base.BaseBO.Document;
using VIP.Base.BaseBO.Workflow;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class RequiresAPIKeyFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.APIKeySecurity;
        }
    }
}
