/*
 * Security filter for beneficiary actions: GetCallType returns ManageBeneficiary, and the base
 * class performs the check.
 */
using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class CreateBeneficiarySecurityFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.ManageBeneficiary;
        }
    }
}
