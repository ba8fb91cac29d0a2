/*
 * A SecurityBaseActionFilter whose call security type is chosen by the caller at construction,
 * kept in a readonly field and returned unchanged by GetCallType.
 */
namespace ZalsaZo.WebAPI.Base.Filters
{
    using Filters;
    using Sage.Base.WebAPI.Security;

    public class GenericSecurityTypeFilter : SecurityBaseActionFilter
    {
        private readonly SecurityCommon.CallSecurityType _securityType;

        public GenericSecurityTypeFilter(SecurityCommon.CallSecurityType securityType)
        {
            _securityType = securityType;
        }

        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return _securityType;
        }
    }
}
