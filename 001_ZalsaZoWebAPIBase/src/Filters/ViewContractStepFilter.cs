using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    /// <summary>
    /// Actions with this attribute are checked under the ViewSteps call security type.
    /// </summary>
    public class ViewContractStepFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.ViewSteps;
        }
    }
}
