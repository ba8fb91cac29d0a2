// Stand-in for the ERP framework (VIP.Base.BaseBO.Job): the RatingTypeRating business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job
{
    public class RatingTypeRating : VIPBusinessBase<RatingTypeRating>
    {
        public int RatingTypeRatingID { get => Get<int>(); set => Set(value); }
        public string Code { get => Get<string>(); set => Set(value); }
    }
}
