using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZalsaZo.API.Base;

namespace ZalsaZo.API.Employee
{
    public class iGetEntityESSEmployeeIDs : DataAccessInput
    {
        public iGetEntityESSEmployeeIDs(int genEntityID)
        {
            GenEntityID = genEntityID;
        }

        public int GenEntityID { get; set; }
    }

    /// <summary>An employee record of an entity that may use employee self service.</summary>
    public class oGetEntityESSEmployeeIDs
    {
        public int GenEntityID { get; set; }
        public int EmployeeID { get; set; }
    }

    /// <summary>The ESS employees of an entity. Never null, so it can be cached.</summary>
    public class oGetEntityESSEmployeeIDsList : List<oGetEntityESSEmployeeIDs>
    {
        /// <summary>The employee IDs as "1,2,3", the form the reports-to query takes.</summary>
        public string CommaSeperatedEmployeeIDs => string.Join(",", this.Select(e => e.EmployeeID));

        public static Task<oGetEntityESSEmployeeIDsList> GetoGetEntityESSEmployeeIDsListAsync(iGetEntityESSEmployeeIDs input, bool ignoreCache = false)
        {
            var list = new oGetEntityESSEmployeeIDsList();
            list.AddRange(DataAccess.Query<oGetEntityESSEmployeeIDs>(input));
            return Task.FromResult(list);
        }
    }
}
