/*
 * Lets one filter class carry any call security type. The type is chosen at construction and
 * returned unchanged by GetCallType, so no subclass is needed for each type.
 */
using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    /// <summary>
    /// Provides ability to load security onto a WebAPI configuration.
    /// </summary>
    public class GenericSecurityTypeFilter : SecurityBaseActionFilter
    {
        /// <summary>
        /// Readonly, so the type stays fixed for the life of the filter instance.
        /// </summary>
        private readonly SecurityCommon.CallSecurityType _securityType;

        public GenericSecurityTypeFilter(SecurityCommon.CallSecurityType securityType)
        {
            this._securityType = securityType;

        }
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return this._securityType;
        }

    }
}
