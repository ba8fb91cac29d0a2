using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    /// <summary>
    /// Actions with this attribute are checked under the ViewBankDetail call security type.
    /// </summary>
    public class ViewBankDetailSecurityFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.ViewBankDetail;
        }
    }
}
