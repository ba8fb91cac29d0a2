using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    /// <summary>
    /// Actions with this attribute are checked under the ViewClonedEntityDetail call security type.
    /// </summary>
    public class ViewClonedEntityDetailsFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.ViewClonedEntityDetail;
        }
    }
}
