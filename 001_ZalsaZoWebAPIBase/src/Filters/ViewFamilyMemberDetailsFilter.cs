using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{

    /// <summary>
    /// Actions with this attribute are checked under the ViewFamilyMemberDetail call security type.
    /// </summary>
    public class ViewFamilyMemberDetailsFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.ViewFamilyMemberDetail;
        }
    }
}
