/*
 * Returns EnsureEmployeeEntityRelationship from GetCallType, so the inherited check runs as that
 * call type before the action executes.
 */
using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class EnsureEmployeeEntityRelationshipSecurityFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.EnsureEmployeeEntityRelationship;
        }
    }
}
