using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    /// <summary>
    /// Actions with this attribute are checked under the TaxCertificates call security type.
    /// </summary>
    public class TaxCertificateSecurityFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.TaxCertificates;
        }
    }
}
