/*
 * Request body carrying one employee ID for impersonation calls.
 */
using ZalsaZo.API.Security;

namespace ZalsaZo.WebAPI.Base.Interfaces
{
    public class ImpersonationEmployeeModel
    {
        public int EmployeeID { get; set; }
    }
}
