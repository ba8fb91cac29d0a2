/*
 * Security filter that supplies the ViewBankingDetails call type to its inherited action-filter
 * logic, with no state of its own.
 */
using VIP.Base.BaseBO.Document;
using ZalsaZo.WebAPI.Base.Models;
using VIP.Base.BaseBO.Workflow;
using Sage.Base.WebAPI.Security;


namespace ZalsaZo.WebAPI.Base.Filters
{
    public class ViewBankDetailSecurityFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.ViewBankingDetails;
        }
    }
}
