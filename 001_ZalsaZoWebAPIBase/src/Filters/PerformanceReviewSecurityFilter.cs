/*
 * A SecurityBaseActionFilter whose only override, GetCallType, always returns
 * CallSecurityType.PerformanceReview.
 */
using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class PerformanceReviewSecurityFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.PerformanceReview;
        }
    }
}
