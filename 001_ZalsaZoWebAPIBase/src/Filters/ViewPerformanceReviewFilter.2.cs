/*
 * Returns PerformanceReview from GetCallType, so the inherited security check uses that call type.
 */
using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class ViewPerformanceReviewFilter : SecurityBaseActionFilter
    {
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.PerformanceReview;
        }
    }
}
