/*
 * Static helpers that await the matching BaseCallSecurity calls and pass their results through,
 * plus one method that turns a reports-to relationship into a 0 or 1 permission flag.
 * GetEmployeeWorkflowAccess first resolves the logged-on entity to its employee ID text. It then
 * fetches the employees reporting to that user and returns the flag for the requested employee
 * named by the area string. Callers get 0 when no relationship or no known area matches.
 */
using System;
using Sage.Base.WebAPI.Security;
using ZalsaZo.API.Content;
using System.Threading.Tasks;
using ZalsaZo.API.Security;
using ZalsaZo.API.Employee;
using Sage.DataPortal.BaseLib;
using VIP.BaseFrameworkUtilities;
using Sage.DataPortal.BaseLib.WebAPI;

namespace ZalsaZo.WebAPI.Base.Helpers
{
    public class BaseSecurityHelper
    {
        /// <summary>
        /// Passes straight through; actionOnEntityID may be null and is forwarded as is.
        /// </summary>
        public static async Task<bool> CheckImpersonationEntitySecurity(int impersonatedEmployeeID, int impersonatedEntityID, int impersonatedVipUserID, int? actionOnEntityID)
        {
            return await BaseCallSecurity.CheckImpersonationEntitySecurity(impersonatedEmployeeID, impersonatedEntityID, impersonatedVipUserID, actionOnEntityID);
        }

        public static async Task<bool> CheckImpersonationEmployeeSecurity(int impersonatedEmployeeID, int impersonatedEntityID, int impersonatedVipUserID)
        {
            return await BaseCallSecurity.CheckImpersonationEmployeeSecurity(impersonatedEmployeeID, impersonatedEntityID, impersonatedVipUserID);
        }

        /// <summary>
        /// Returns 1 only when employeeID appears in the reports-to list and the named area's flag
        /// is true; a null flag counts as false.
        /// </summary>
        public static async Task<int> GetEmployeeWorkflowAccess(int vipUserID, int loggedOnEntityID, int employeeID, string Area)
        {
            // The ID comes back as a string, the form the reports-to lookup takes.
            var loggedOnEmployeeID = await BaseCallSecurity.GetEmployeeIDString(loggedOnEntityID);

            var reportsTo = await BaseCallSecurity.GetReportsToEmployeeList(vipUserID, loggedOnEmployeeID);

            // A null list goes straight to the final return of 0.
            if (reportsTo != null)
            {
                // The first entry whose EmployeeID matches decides the result. If the area is
                // unknown, the loop continues, so a later duplicate entry can still return.
                foreach (var rt in reportsTo)
                {
                    if (rt.EmployeeID == employeeID)
                    {
                        string area = Area;

                        // Area names match exactly and case-sensitively. For example, ViewPayslip
                        // with a true flag returns 1, a null flag returns 0, and viewpayslip
                        // matches nothing.
                        switch (area)
                        {
                            case "ApproveWorkflowItem":
                                return Convert.ToInt32(rt.ApproveWorkflowItem ?? false);
                            case "CreateClaimsWorkflowItem":
                                return Convert.ToInt32(rt.CreateClaimsWorkflowItem ?? false);
                            case "CreateLeaveWorkflowItem":
                                return Convert.ToInt32(rt.CreateLeaveWorkflowItem ?? false);
                            case "CreateBeneficiaryWorkflowItem":
                                return Convert.ToInt32(rt.CreateBeneficiaryWorkflowItem ?? false);
                            case "CreateBasicInfoWorkflowItem":
                                return Convert.ToInt32(rt.CreateBasicInfoWorkflowItem ?? false);
                            case "CreateBankDetailWorkflowItem":
                                return Convert.ToInt32(rt.CreateBankDetailWorkflowItem ?? false);
                            case "CreateOtherWorkflowItem":
                                return Convert.ToInt32(rt.CreateOtherWorkflowItem ?? false);
                            case "TrainingWorkflowItem":
                                return Convert.ToInt32(rt.TrainingWorkflowItem ?? false);
                            case "QualificationWorkflowItem":
                                return Convert.ToInt32(rt.QualificationWorkflowItem ?? false);
                            case "DriversLicenseWorkflowItem":
                                return Convert.ToInt32(rt.DriversLicenseWorkflowItem ?? false);
                            case "ViewReports":
                                return Convert.ToInt32(rt.ViewReports ?? false);
                            case "ViewTaxCertificates":
                                return Convert.ToInt32(rt.ViewTaxCertificates ?? false);
                            case "ViewPayslip":
                                return Convert.ToInt32(rt.ViewPayslip ?? false);
                            case "PerformanceReview":
                                return Convert.ToInt32(rt.PerformanceReview ?? false);
                        }
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Thin async pass-through to the lookup of the same name.
        /// </summary>
        public static async Task<oGetEntityESSEmployeeIDsList> GetEmployeeIDObjectList(int impersonatedEntityID)
        {
            return await BaseCallSecurity.GetEmployeeIDObjectList(impersonatedEntityID);
        }

        /// <summary>
        /// employeeIDs is a string, the same text form that GetEmployeeWorkflowAccess passes to
        /// this lookup.
        /// </summary>
        public static async Task<oGetEmployeeReportsToList> GetReportsToEmployeeList(int impersonatedVipUserID, string employeeIDs)
        {
            return await BaseCallSecurity.GetReportsToEmployeeList(impersonatedVipUserID, employeeIDs);
        }
    }
}
