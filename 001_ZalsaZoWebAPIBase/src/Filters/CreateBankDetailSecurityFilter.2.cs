/*
 * Overrides GetCallType to return BankDetail, so the base filter's security check uses that call
 * type.
 */
using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class CreateBankDetailSecurityFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.BankDetail;
        }
    }
}
