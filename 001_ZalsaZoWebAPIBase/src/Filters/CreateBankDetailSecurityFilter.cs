/*
 * A SecurityBaseActionFilter whose only override, GetCallType, returns
 * CallSecurityType.LoanCreate; every other behaviour is inherited from the base class.
 */
using System.Security.Claims;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using VIP.Base.BaseBO.Security;
using VIP.Base.BaseBO.Security.Principle;
using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
	public class CreateBankDetailSecurityFilter : SecurityBaseActionFilter
	{
		protected override SecurityCommon.CallSecurityType GetCallType()
		{
			return SecurityCommon.CallSecurityType.LoanCreate;
		}
	}
}
