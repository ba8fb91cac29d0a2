using System.Security.Principal;

namespace ZalsaZo.WebAPI.Base.Interfaces
{
    /// <summary>
    /// The object to contain Employee model for impersonation.
    /// </summary>
    public class ImpersonationEmployeeModel
    {
        /// <summary>
        /// EmployeeID of the person to be impersonated.
        /// </summary>
        public int EmployeeID { get; set; }
    }
}
