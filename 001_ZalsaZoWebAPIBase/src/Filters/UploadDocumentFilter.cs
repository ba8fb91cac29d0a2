using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    /// <summary>
    /// Actions with this attribute are checked under the DocumentManagementUpload call security
    /// type.
    /// </summary>
    public class UploadDocumentFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.DocumentManagementUpload;
        }
    }
}
