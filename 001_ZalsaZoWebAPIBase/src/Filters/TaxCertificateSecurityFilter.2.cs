/*
 * Overrides GetCallType to return TaxCertificate, so the base filter checks the call as that type.
 */
using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class TaxCertificateSecurityFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.TaxCertificate;
        }
    }
}
