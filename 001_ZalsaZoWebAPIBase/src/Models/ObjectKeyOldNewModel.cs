/*
 * Pairs an old integer key with its new value, and KeyRefResult holds a list of such pairs that
 * starts empty rather than null.
 */
using System.Collections.Generic;

namespace ZalsaZo.WebAPI.Base.Models
{
    public class ObjectKeyOldNewModel
    {
        public int OldValue { get; set; }
        public int NewValue { get; set; }
    }

    public class KeyRefResult
    {
        public List<ObjectKeyOldNewModel> ObjectKeyOldNewModelList { get; set; }
        public KeyRefResult()
        {
            ObjectKeyOldNewModelList = new List<ObjectKeyOldNewModel>();
        }
    }
}
