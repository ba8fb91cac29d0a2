/*
 * A SecurityBaseActionFilter whose only override, GetCallType, returns
 * CallSecurityType.OperationWFBeneficiary; every other behaviour is inherited unchanged from the
 * base class.
 */
using Sage.Base.WebAPI.Security;
using System.Security.Claims;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using VIP.Base.BaseBO.Security;
using VIP.Base.BaseBO.Security.Principle;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class CreateBeneficiarySecurityFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.OperationWFBeneficiary;
        }
    }
}
