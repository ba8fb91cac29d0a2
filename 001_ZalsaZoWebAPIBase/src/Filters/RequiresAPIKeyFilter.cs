using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
	/// <summary>
	/// Actions with this attribute are checked under the IntegrationSharedSecret call security
	/// type.
	/// </summary>
	public class RequiresAPIKeyFilter : SecurityBaseActionFilter
	{
		protected override SecurityCommon.CallSecurityType GetCallType()
		{
			return SecurityCommon.CallSecurityType.IntegrationSharedSecret;
		}
	}
}
