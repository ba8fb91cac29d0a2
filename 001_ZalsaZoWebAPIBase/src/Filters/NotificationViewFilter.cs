/*
 * A SecurityBaseActionFilter whose only override, GetCallType, returns
 * CallSecurityType.NotificationView.
 */
using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
	public class NotificationViewFilter : SecurityBaseActionFilter
	{
		protected override SecurityCommon.CallSecurityType GetCallType()
		{
			return SecurityCommon.CallSecurityType.NotificationView;
		}
	}
}
