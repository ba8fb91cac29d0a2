using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    /// <summary>
    /// Actions with this attribute are checked under the StepAdminPrivilege call security type.
    /// </summary>
    public class StepAdminPrivilegeFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.StepAdminPrivilege;
        }
    }
}
