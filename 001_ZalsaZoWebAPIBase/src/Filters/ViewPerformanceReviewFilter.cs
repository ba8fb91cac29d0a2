/*
 * Applies the base security filter's check, changing only the call type to ViewPerformanceReview.
 */
using static Sage.Base.WebAPI.Security.SecurityCommon;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class ViewPerformanceReviewFilter : SecurityBaseActionFilter
    {
        protected override CallSecurityType GetCallType()
        {
            return CallSecurityType.ViewPerformanceReview;
        }
    }
}
