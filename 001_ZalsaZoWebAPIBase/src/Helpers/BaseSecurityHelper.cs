/*
 * Static async helpers for impersonation and workflow-access checks. Most simply await the
 * matching BaseCallSecurity method and pass its result through. GetEmployeeWorkflowAccess combines
 * two of those calls: it first turns the logged-on entity into an employee ID string, then fetches
 * the user's reports-to list and reads one access field from the matching employee.
 */
using Sage.Base.WebAPI.Security;
using ZalsaZo.API.Employee;
using VIP.Base.BaseBO.Workflow;

namespace ZalsaZo.WebAPI.Base.Helpers
{
    public class BaseSecurityHelper
    {
        /// <summary>
        /// Returns BaseCallSecurity's answer unchanged; actionOnEntityID may be null and is
        /// forwarded as it is.
        /// </summary>
        public static async System.Threading.Tasks.Task<bool> CheckImpersonationEntitySecurity(int impersonatedEmployeeID, int impersonatedEntityID, int impersonatedVipUserID, int? actionOnEntityID)
        {
            return await BaseCallSecurity.CheckImpersonationEntitySecurity(impersonatedEmployeeID,
                impersonatedEntityID, impersonatedVipUserID, actionOnEntityID);
        }

        public static async System.Threading.Tasks.Task<bool> CheckImpersonationEmployeeSecurity(int impersonatedEmployeeID, int impersonatedEntityID, int impersonatedVipUserID)
        {
            return await BaseCallSecurity.CheckImpersonationEmployeeSecurity(impersonatedEmployeeID, impersonatedEntityID, impersonatedVipUserID);
        }

        /// <summary>
        /// Returns, as an int, the access level the given user has over employeeID for the named
        /// Area; every path that finds nothing returns NoAccess.
        /// </summary>
        public static async System.Threading.Tasks.Task<int> GetEmployeeWorkflowAccess(int vipUserID, int loggedOnEntityID, int employeeID, string Area)
        {
            string employeeIds;

            // The employee IDs come from the logged-on entity, not from employeeID; the target
            // employee must appear in the reports-to list built from them to get anything but
            // NoAccess.
            employeeIds = await BaseCallSecurity.GetEmployeeIDString(loggedOnEntityID);
            var employeeReportsToList = await BaseCallSecurity.GetReportsToEmployeeList(vipUserID, employeeIds); //Get employees for impersonated visibility access
            if (employeeReportsToList == null)
            {
                return ((int)WorkflowConst.eWorkflowAccess.NoAccess);
            }
            if (employeeReportsToList != null)
            {
                // The first entry whose EmployeeID matches decides the result; later duplicates
                // cannot change it.
                foreach (var e in employeeReportsToList)
                {
                    if (e.EmployeeID == employeeID)
                    {
                        // Area is matched exactly and case-sensitively; an unknown Area such as
                        // "viewpayslip" leaves the switch, the loop goes on, and the method ends
                        // with NoAccess.
                        switch (Area)
                        {
                            case "ViewPayslip":
                                // A null field means NoAccess. Some fields are boxed and passed
                                // through Convert.ToInt32, while the CreateBasicInfo,
                                // CreateBankDetail, Training and Qualification fields are returned
                                // directly. E.g. a null ViewPayslip on the matched employee
                                // returns the NoAccess value.
                                return (System.Convert.ToInt32((object)e.ViewPayslip ?? (int)WorkflowConst.eWorkflowAccess.NoAccess));
                            case "ViewTaxCertificates":
                                return (System.Convert.ToInt32((object)e.ViewTaxCertificates ?? (int)WorkflowConst.eWorkflowAccess.NoAccess));
                            case "ViewReports":
                                return (System.Convert.ToInt32((object)e.ViewReports ?? (int)WorkflowConst.eWorkflowAccess.NoAccess));
                            case "CreateLeaveWorkflowItem":
                                return (System.Convert.ToInt32((object)e.CreateLeaveWorkflowItem ?? (int)WorkflowConst.eWorkflowAccess.NoAccess));
                            case "CreateBasicInfoWorkflowItem":
                                return (e.CreateBasicInfoWorkflowItem ?? (int)WorkflowConst.eWorkflowAccess.NoAccess);
                            case "CreateBankDetailWorkflowItem":
                                return (e.CreateBankDetailWorkflowItem ?? (int)WorkflowConst.eWorkflowAccess.NoAccess);
                            case "CreateClaimsWorkflowItem":
                                return (System.Convert.ToInt32((object)e.CreateClaimsWorkflowItem ?? (int)WorkflowConst.eWorkflowAccess.NoAccess));
                            case "CreateOtherWorkflowItem":
                                return (System.Convert.ToInt32((object)e.CreateOtherWorkflowItem ?? (int)WorkflowConst.eWorkflowAccess.NoAccess));
                            case "ApproveWorkflowItem":
                                return (System.Convert.ToInt32((object)e.ApproveWorkflowItem ?? (int)WorkflowConst.eWorkflowAccess.NoAccess));
                            case "CreateBeneficiaryWorkflowItem":
                                return (System.Convert.ToInt32((object)e.CreateBeneficiaryWorkflowItem ?? (int)WorkflowConst.eWorkflowAccess.NoAccess));
                            case "TrainingWorkflowItem":
                                return (e.TrainingWorkflowItem ?? (int)WorkflowConst.eWorkflowAccess.NoAccess);
                            case "QualificationWorkflowItem":
                                return (e.QualificationWorkflowItem ?? (int)WorkflowConst.eWorkflowAccess.NoAccess);
                            case "DriversLicenseWorkflowItem":
                                return (System.Convert.ToInt32((object)e.DriversLicenseWorkflowItem ?? (int)WorkflowConst.eWorkflowAccess.NoAccess));
                            case "PerformanceReview":
                                return (System.Convert.ToInt32((object)e.PerformanceReview ?? (int)WorkflowConst.eWorkflowAccess.NoAccess));
                        }
                    }
                }
            }
            // Reached when the list has no entry for employeeID or when Area matched no case.
            return ((int)WorkflowConst.eWorkflowAccess.NoAccess);
        }

        /// <summary>
        /// Returns BaseCallSecurity's employee ID list for the entity unchanged.
        /// </summary>
        public static async System.Threading.Tasks.Task<oGetEntityESSEmployeeIDsList> GetEmployeeIDObjectList(int impersonatedEntityID)
        {
            return await BaseCallSecurity.GetEmployeeIDObjectList(impersonatedEntityID);
        }

        /// <summary>
        /// Forwards both arguments unchanged; GetEmployeeWorkflowAccess makes the same
        /// BaseCallSecurity call directly.
        /// </summary>
        public static async System.Threading.Tasks.Task<oGetEmployeeReportsToList> GetReportsToEmployeeList(int impersonatedVipUserID, string employeeIDs)
        {
            return await BaseCallSecurity.GetReportsToEmployeeList(impersonatedVipUserID, employeeIDs);
        }
    }
}
