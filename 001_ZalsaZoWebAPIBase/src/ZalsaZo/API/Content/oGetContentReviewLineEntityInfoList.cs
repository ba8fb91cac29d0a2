using System.Collections.Generic;
using ZalsaZo.API.Base;

namespace ZalsaZo.API.Content
{
    public class iGetContentReviewLineEntityInfo : DataAccessInput
    {
        /// <summary>One of the two is given, the other is 0.</summary>
        public iGetContentReviewLineEntityInfo(int reviewHeaderID, int reviewLineID)
        {
            ReviewHeaderID = reviewHeaderID;
            ReviewLineID = reviewLineID;
        }

        public int ReviewHeaderID { get; set; }
        public int ReviewLineID { get; set; }
    }

    /// <summary>A participant line of a performance review: the reviewed entity, its reviewer and its manager.</summary>
    public class oGetContentReviewLineEntityInfo
    {
        public int ReviewLineID { get; set; }
        public int GenEntityID { get; set; }
        public int ReviewerGenEntityID { get; set; }
        public int ReportsToEntityID { get; set; }
    }

    public class oGetContentReviewLineEntityInfoList : List<oGetContentReviewLineEntityInfo>
    {
        public static oGetContentReviewLineEntityInfoList GetoGetContentReviewLineEntityInfoList(iGetContentReviewLineEntityInfo input)
        {
            var list = new oGetContentReviewLineEntityInfoList();
            list.AddRange(DataAccess.Query<oGetContentReviewLineEntityInfo>(input));
            return list;
        }
    }
}
