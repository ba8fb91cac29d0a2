using Sage.Base.WebAPI.Security;
using System.Security.Claims;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using VIP.Base.BaseBO.Security;
using VIP.Base.BaseBO.Security.Principle;

namespace ZalsaZo.WebAPI.Base.Filters
{
    /// <summary>
    /// Use this security type to call the method ensure employee entity relationship on the business object (ZalsaZo.API.Employee.User) before carrying out the requested action.
    /// This method takes into consideration whether the employee are assigned to the impersonated vip user.
    ///  
    /// Please see exceptions below:
    /// - SecuritySageStaff.Global – Impersonation of any employee record is allowed.
    /// - SecuritySageStaff.Client.OnlyDirectReports – Impersonation of any employee record is allowed. 
    /// - SecuritySageStaff.Display.OnlyDirectReports – Impersonation of any employee record is allowed. 

    /// - CSS SecuritySageStaff.Client.Global – Impersonation of any employee record is not allowed.
    /// -CSS SecuritySageStaff.Client.OnlyDirectReports – Impersonation of an employee that reports to the impersonated employee is allowed.
    /// - CSS SecuritySageStaff.Display.OnlyDirectReports – Impersonation of an employee that reports to the impersonated employee is allowed.

    /// - MSS SecuritySageStaff.Client.Global - Impersonation of any employee record is not allowed.
    /// - MSS SecuritySageStaff.Client.OnlyDirectReports – Impersonation of an employee that reports to the impersonated employee is allowed.
    /// - MSS SecuritySageStaff.Display.OnlyDirectReports – Impersonation of an employee that reports to the impersonated employee is allowed.
    /// </summary>
    public class EnsureEmployeeEntityRelationshipSecurityFilter : SecurityBaseActionFilter
    {
        /// <summary>
        /// This filter only chooses the SelectedEntityOrReportsTo call type. The impersonation
        /// rules listed in the summary are applied wherever that type is evaluated, not in this
        /// class.
        /// </summary>
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.SelectedEntityOrReportsTo;
        }
    }
}
