/*
 * Records a portal type chosen at construction and exposes it through PortalType, while
 * GetCallType always returns PerformancePortal whatever that type is.
 */
using Sage.Base.WebAPI.Security;
using VIP.Base.BaseBO.Security;


namespace ZalsaZo.WebAPI.Base.Filters
{
	public class PortalTypeFilter : SecurityBaseActionFilter
	{
        /// <summary>
        /// The only constructor always overwrites the SelfService default.
        /// </summary>
        private eOnlinePortalType _portalType = eOnlinePortalType.SelfService;
		public eOnlinePortalType PortalType { get { return _portalType; } }

		public PortalTypeFilter(eOnlinePortalType PortalType)
		{
			_portalType = PortalType;
		}

		protected override SecurityCommon.CallSecurityType GetCallType()
		{
			return SecurityCommon.CallSecurityType.PerformancePortal;
		}
	}
}
