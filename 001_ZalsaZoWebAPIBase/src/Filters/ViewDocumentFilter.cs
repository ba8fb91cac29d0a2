using Sage.Base.WebAPI.Security;
namespace ZalsaZo.WebAPI.Base.Filters
{
    /// <summary>
    /// Actions with this attribute are checked under the DocumentManagementView call security type.
    /// </summary>
    public class ViewDocumentFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.DocumentManagementView;
        }
    }
}
