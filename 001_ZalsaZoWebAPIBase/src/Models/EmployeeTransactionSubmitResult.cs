/*
 * Submit result that adds a ProcessID to the old-to-new key pairs inherited from KeyRefResult,
 * whose list starts empty.
 */
using ZalsaZo.WebAPI.Base.Models;
using System.Collections.Generic;

namespace ZalsaZo.WebAPI.Base.Models
{
    public class EmployeeTransactionSubmitResult : KeyRefResult
    {
        public EmployeeTransactionSubmitResult()
        {
            ObjectKeyOldNewModelList = new List<ObjectKeyOldNewModel>();
        }
        public int ProcessID { get; set; }
    }
}
