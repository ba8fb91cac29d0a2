/*
 * Security filter that reports the PortalType call type and carries the portal type given at
 * construction, readable through the PortalType property.
 */
using Sage.Base.WebAPI.Security;
using VIP.Base.BaseBO.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class PortalTypeFilter : SecurityBaseActionFilter
    {
        /// <summary>
        /// The only constructor replaces this ESS initializer.
        /// </summary>
        private eOnlinePortalType _portalType = eOnlinePortalType.ESS;

        public eOnlinePortalType PortalType { get { return this._portalType; } }

        public PortalTypeFilter(eOnlinePortalType PortalType)
        {
            this._portalType = PortalType;
        }

        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.PortalType;
        }
    }
}
