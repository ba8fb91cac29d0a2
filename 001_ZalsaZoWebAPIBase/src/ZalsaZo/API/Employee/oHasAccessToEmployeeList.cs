using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VIP.Base.BaseCsla;
using ZalsaZo.API.Base;

namespace ZalsaZo.API.Employee
{
    public class iHasAccessToEmployee : DataAccessInput
    {
        public int EmployeeID { get; set; }
        public int ImpersonatedGenEntityID { get; set; }
        public int ImpersonatedVIPUserID { get; set; }
    }

    public class oHasAccessToEmployee
    {
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// How many rows of the security view (the first custom SQL, the signed-in user's view) give the
    /// impersonated entity and user the employee.
    /// </summary>
    public class oHasAccessToEmployeeList : List<oHasAccessToEmployee>
    {
        public static Task<oHasAccessToEmployeeList> GetoHasAccessToEmployeeListAsync(iHasAccessToEmployee input, bool ignoreCache = false)
        {
            var view = input.CustomSqlList.Select(c => c.SQL).FirstOrDefault(s => !string.IsNullOrWhiteSpace(s)) ?? typeof(oHasAccessToEmployee).Name;
            var count = VIPStore.Match(view, input, nameof(DataAccessInput.ByPassSecurity)).Count;
            return Task.FromResult(new oHasAccessToEmployeeList { new oHasAccessToEmployee { RecordCount = count } });
        }
    }
}
