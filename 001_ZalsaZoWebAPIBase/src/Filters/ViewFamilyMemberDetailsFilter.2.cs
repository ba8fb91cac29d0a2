/*
 * Security filter that supplies the FamilyMemberDetails call type to its inherited action-filter
 * logic, with no state of its own.
 */
using VIP.Base.BaseBO.Security;
using VIP.Base.BaseBO.Document;
using ZalsaZo.WebAPI.Base.Controllers;
using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class ViewFamilyMemberDetailsFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.FamilyMemberDetails;
        }
    }
}
