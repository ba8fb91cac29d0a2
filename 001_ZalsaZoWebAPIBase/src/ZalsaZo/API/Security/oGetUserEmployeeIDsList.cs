/*
 * Lists every employee record of a VIP user: the input's VIPUserID selects rows of the
 * oGetUserEmployeeIDs table, and each matching row becomes one list item.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalsaZo.API.Base;

namespace ZalsaZo.API.Security
{
    public class iGetUserEmployeeIDs : DataAccessInput
    {
        public iGetUserEmployeeIDs(int vipUserID)
        {
            VIPUserID = vipUserID;
        }

        public int VIPUserID { get; set; }
    }

    /// <summary>An employee of a VIP user.</summary>
    public class oGetUserEmployeeIDs
    {
        public int VIPUserID { get; set; }
        public int EmployeeID { get; set; }
    }

    /// <summary>The employees of a VIP user.</summary>
    public class oGetUserEmployeeIDsList : List<oGetUserEmployeeIDs>
    {
        /// <summary>
        /// A new list is returned in every case, empty when nothing matches; the query runs
        /// synchronously and its result is wrapped in a completed task.
        /// </summary>
        public static Task<oGetUserEmployeeIDsList> GetoGetUserEmployeeIDsListAsync(iGetUserEmployeeIDs input, bool ignoreCache = false)
        {
            var list = new oGetUserEmployeeIDsList();
            list.AddRange(DataAccess.Query<oGetUserEmployeeIDs>(input));
            return Task.FromResult(list);
        }
    }
}
