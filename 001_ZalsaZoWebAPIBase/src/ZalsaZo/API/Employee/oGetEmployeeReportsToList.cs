using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VIP.Base.BaseCsla;
using ZalsaZo.API.Base;

namespace ZalsaZo.API.Employee
{
    public class iGetEmployeeReportsTo : DataAccessInput
    {
        public iGetEmployeeReportsTo(string employeeIDs, int vipUserID)
        {
            EmployeeIDs = employeeIDs;
            VIPUserID = vipUserID;
        }

        /// <summary>The signed-in entity's employee IDs, comma separated.</summary>
        public string EmployeeIDs { get; set; }
        public int VIPUserID { get; set; }
    }

    /// <summary>
    /// An employee that reports to one of the user's employees (ReportsToEmployeeID), with what the user may
    /// do for that employee. The create flags for bank and basic details are 1 (may create) or 0, the
    /// training, qualification and performance-contract flags are workflow access levels, the rest yes/no.
    /// </summary>
    public class oGetEmployeeReportsTo
    {
        public int VIPUserID { get; set; }
        public int ReportsToEmployeeID { get; set; }
        public int EmployeeID { get; set; }
        public int? GenEntityID { get; set; }
        public int? CreateBankDetailWorkflowItem { get; set; }
        public int? CreateBasicInfoWorkflowItem { get; set; }
        public bool? CreateClaimsWorkflowItem { get; set; }
        public bool? ApproveWorkflowItem { get; set; }
        public bool? CreateLeaveWorkflowItem { get; set; }
        public bool? CreateOtherWorkflowItem { get; set; }
        public bool? CreateBeneficiaryWorkflowItem { get; set; }
        public bool? DriversLicenseWorkflowItem { get; set; }
        public bool? ViewPayslip { get; set; }
        public bool? ViewReports { get; set; }
        public bool? ViewTaxCertificates { get; set; }
        public bool? PerformanceReview { get; set; }
        public bool? ChangeDirectReportsToPassword { get; set; }
        public bool? CreateDirectReportsToUserAccounts { get; set; }
        public int? TrainingWorkflowItem { get; set; }
        public int? QualificationWorkflowItem { get; set; }
        public int? PerformanceContracts { get; set; }
    }

    /// <summary>The user's reports-to rows for the given employees.</summary>
    public class oGetEmployeeReportsToList : List<oGetEmployeeReportsTo>
    {
        public static Task<oGetEmployeeReportsToList> GetoGetEmployeeReportsToListAsync(iGetEmployeeReportsTo input, bool ignoreCache = false)
        {
            var ids = (input.EmployeeIDs ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToList();
            var list = new oGetEmployeeReportsToList();
            list.AddRange(VIPStore.Rows(typeof(oGetEmployeeReportsTo).Name,
                    r => VIPStore.AreEqual(r.Value(nameof(oGetEmployeeReportsTo.VIPUserID)), input.VIPUserID)
                         && ids.Any(id => VIPStore.AreEqual(r.Value(nameof(oGetEmployeeReportsTo.ReportsToEmployeeID)), id)))
                .Select(DataAccess.Fill<oGetEmployeeReportsTo>));
            return Task.FromResult(list);
        }
    }
}
