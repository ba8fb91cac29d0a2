/*
 * Hosts an in-memory Web API controller whose actions each carry one security filter, and sends
 * requests through TestHost to see which calls the filters let through. The constructor clears the
 * VIPStore and every MemoryCache entry, signs in user 7 as entity 100 impersonating employee 10,
 * and stores the link between that entity and that employee. ReportsTo then adds an employee's
 * reports-to row with one right flag, plus a matching security-view row. Allowed calls return 200
 * with the action's value. Refused calls return 404 with the localised security message naming the
 * call type, which Refused checks.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Caching;
using System.Web.Http;
using VIP.Base.BaseBO.Workflow;
using VIP.Base.BaseCsla;
using VIP.Base.BaseCsla.Authentication;
using VIP.Base.Localizer;
using Xunit;
using ZalsaZo.WebAPI.Base.Filters;
using ZalsaZo.WebAPI.Claims.Filters;
using ZalsaZo.WebAPI.Employee.Filters;
using ZalsaZo.WebAPI.Workflow.Filters;
using static Sage.Base.WebAPI.Security.SecurityCommon;

namespace ZalsaZo.Tests
{
    /// <summary>
    /// The security filters whose call type goes to BaseCallSecurity, run by Web API in memory with
    /// CheckSecurityService: the signed-in user 7 is entity 100 with employee 10; employees 20
    /// (entity 200) and 21 (entity 210) report to employee 10, and the user's rights on them are
    /// the flags of their reports-to rows in the store.
    /// </summary>
    public class FilterTests : IDisposable
    {
        /// <summary>
        /// User 7, entity 100 and employee 10 form the signed-in identity on which every seeded row
        /// is keyed.
        /// </summary>
        private const int User = 7, Entity = 100, OwnEmployee = 10;

        /// <summary>
        /// Each action only echoes its route value, so a 200 body shows that the filter let the
        /// request through to the action.
        /// </summary>
        public class EmployeeController : ApiController
        {
            [HttpGet, Route("approve"), ApproveWorkflowSecurityFilter]
            public string Approve() => "approved";

            [HttpGet, Route("bankdetail/{employeeID}"), CreateBankDetailSecurityFilter]
            public int BankDetail(int employeeID) => employeeID;

            [HttpGet, Route("viewbankdetail/{employeeID}"), ViewBankDetailSecurityFilter]
            public int ViewBankDetail(int employeeID) => employeeID;

            [HttpGet, Route("basicinfo/{employeeID}"), CreateBasicInformationSecurityFilter]
            public int BasicInfo(int employeeID) => employeeID;

            [HttpGet, Route("viewbasicinfo/{employeeID}"), ViewBasicInformationSecurityFilter]
            public int ViewBasicInfo(int employeeID) => employeeID;

            [HttpGet, Route("claims/{employeeID}"), CreateClaimsSecurityFilter]
            public int Claims(int employeeID) => employeeID;

            [HttpGet, Route("leave/{employeeID}"), CreateLeaveWorkflowSecurityFilter]
            public int Leave(int employeeID) => employeeID;

            [HttpGet, Route("other/{employeeID}"), CreateOtherWorkflowSecurityFilter]
            public int Other(int employeeID) => employeeID;

            [HttpGet, Route("taxcertificate/{employeeID}"), TaxCertificateSecurityFilter]
            public int TaxCertificate(int employeeID) => employeeID;

            [HttpGet, Route("password/{employeeID}"), ChangePasswordSecurityFilter]
            public int Password(int employeeID) => employeeID;

            [HttpGet, Route("user/{employeeID}"), CreateUserSecurityFilter]
            public int CreateUser(int employeeID) => employeeID;

            [HttpGet, Route("beneficiary/{employeeID}"), CreateBeneficiarySecurityFilter]
            public int Beneficiary(int employeeID) => employeeID;

            [HttpGet, Route("driverlicense/{employeeID}"), DriverLicenseSecurityFilter]
            public int DriverLicense(int employeeID) => employeeID;

            [HttpGet, Route("performancereview/{employeeID}"), PerformanceReviewSecurityFilter]
            public int PerformanceReview(int employeeID) => employeeID;

            /// <summary>
            /// These two filters take an access level as an argument; the theory expects Edit on
            /// training to report TrainingCreate, and View on qualification to report TrainingEdit.
            /// </summary>
            [HttpGet, Route("training/{employeeID}"), TrainingSecurityFilter(WorkflowConst.eWorkflowAccess.Edit)]
            public int Training(int employeeID) => employeeID;

            [HttpGet, Route("qualification/{employeeID}"), QualificationSecurityFilter(WorkflowConst.eWorkflowAccess.View)]
            public int Qualification(int employeeID) => employeeID;

            [HttpGet, Route("contractfull/{employeeID}"), FullPerformanceContractWithImpersonationSecurityFilter]
            public int ContractFull(int employeeID) => employeeID;

            [HttpGet, Route("contractlimited/{employeeID}"), LimitedPerformanceContractWithImpersonationSecurityFilter]
            public int ContractLimited(int employeeID) => employeeID;

            [HttpGet, Route("contractother/{employeeID}"), FullPerformanceContractWithoutImpersonationSecurityFilter]
            public int ContractOther(int employeeID) => employeeID;

            [HttpGet, Route("relationship/{entityID}"), EnsureEmployeeEntityRelationshipSecurityFilter]
            public int Relationship(int entityID) => entityID;

            /// <summary>
            /// genEntityID is not in the route template, so it binds from the query string, as in
            /// impersonation?genEntityID=100.
            /// </summary>
            [HttpGet, Route("impersonation"), ImpersonationFilter]
            public int Impersonation(int genEntityID) => genEntityID;

            [HttpGet, Route("base"), SecurityBaseActionFilter]
            public string Base() => "base";

            /// <summary>
            /// The base filter test expects a 404 for this access letter.
            /// </summary>
            [HttpGet, Route("unknownletter"), APIHeaderAccessFilter("X")]
            public string UnknownLetter() => "X";
        }

        /// <summary>
        /// xUnit creates a new instance of the class for each test, so each test gets its own host,
        /// and Dispose tears it down.
        /// </summary>
        private readonly TestHost _host = new TestHost(typeof(EmployeeController));

        public FilterTests()
        {
            VIPStore.Clear();
            // BaseCallSecurity keeps its look-ups for 20 minutes.
            foreach (var key in MemoryCache.Default.Select(kv => kv.Key).ToList())
            {
                MemoryCache.Default.Remove(key);
            }
            // StaticAuth.Identity is static, so it is set here and reset to null in Dispose to
            // keep tests apart.
            StaticAuth.Identity = TestHost.Identity(User, Entity);
            _host.SignIn(StaticAuth.Identity, impersonatedEmployeeID: OwnEmployee);
            // Links entity 100 to employee 10 in the store.
            VIPStore.Add("oGetEntityESSEmployeeIDs", new { GenEntityID = Entity, EmployeeID = OwnEmployee });
        }

        public void Dispose()
        {
            StaticAuth.Identity = null;
            _host.Dispose();
        }

        /// <summary>An employee (and entity) reporting to the user's employee 10, in the user's security view, with one right set.</summary>
        private static void ReportsTo(int employeeID, int entityID, string flag, object value)
        {
            var row = new VIPRow { ["VIPUserID"] = User, ["ReportsToEmployeeID"] = OwnEmployee, ["EmployeeID"] = employeeID, ["GenEntityID"] = entityID };
            // A null flag stores the row with no right at all, for tests where only the reports-to
            // link matters.
            if (flag != null)
            {
                row[flag] = value;
            }
            VIPStore.Add("oGetEmployeeReportsTo", row);
            // The security-view row is needed as well: the outside-view test shows that a
            // reports-to row alone is refused even when its right is set.
            VIPStore.Add(StaticAuth.GetSecurityView(), new { EmployeeID = employeeID, ImpersonatedGenEntityID = Entity, ImpersonatedVIPUserID = User });
        }

        private static void Refused(HttpResponseMessage response, CallSecurityType type)
        {
            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
            // A refusal answers 404, not 403, and its body is the security message formatted with
            // the call type.
            Assert.Equal(string.Format(VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct, type), TestHost.Text(response));
        }

        /// <summary>
        /// Each filter reaches the reports-to flag its name describes: employee 20's row has the
        /// right, employee 21's row has it withheld.
        /// </summary>
        [Theory]
        [InlineData("bankdetail", "CreateBankDetailWorkflowItem", 1, 0, CallSecurityType.BankingDetailEmployee)]
        [InlineData("viewbankdetail", "CreateBankDetailWorkflowItem", 2, 0, CallSecurityType.BankingDetailEmployeeRead)]
        [InlineData("basicinfo", "CreateBasicInfoWorkflowItem", 1, 2, CallSecurityType.BasicDetailEmployee)]
        [InlineData("viewbasicinfo", "CreateBasicInfoWorkflowItem", 2, 0, CallSecurityType.BasicDetailEmployeeRead)]
        [InlineData("claims", "CreateClaimsWorkflowItem", true, false, CallSecurityType.ClaimsEmployee)]
        [InlineData("leave", "CreateLeaveWorkflowItem", true, false, CallSecurityType.LeaveEmployee)]
        [InlineData("other", "CreateOtherWorkflowItem", true, false, CallSecurityType.OtherWorkflowEmployee)]
        [InlineData("taxcertificate", "ViewTaxCertificates", true, false, CallSecurityType.ViewTaxCertificates)]
        [InlineData("password", "ChangeDirectReportsToPassword", true, false, CallSecurityType.ChangePasswordEmployee)]
        [InlineData("user", "CreateDirectReportsToUserAccounts", true, false, CallSecurityType.CreateDirectReportsUser)]
        [InlineData("beneficiary", "CreateBeneficiaryWorkflowItem", true, false, CallSecurityType.BeneficiaryEmployee)]
        [InlineData("driverlicense", "DriversLicenseWorkflowItem", true, false, CallSecurityType.DriversLicenseEmployee)]
        [InlineData("performancereview", "PerformanceReview", true, false, CallSecurityType.PerformanceReview)]
        [InlineData("training", "TrainingWorkflowItem", 2, 1, CallSecurityType.TrainingCreate)]
        [InlineData("qualification", "QualificationWorkflowItem", 1, 0, CallSecurityType.TrainingEdit)]
        [InlineData("contractfull", "PerformanceContracts", 2, 1, CallSecurityType.PerformanceContract)]
        [InlineData("contractlimited", "PerformanceContracts", 1, 0, CallSecurityType.PerformanceContract)]
        public void EmployeeFilter_ServesOnlyAnEmployeeWhoseRowGivesTheRight(string route, string flag, object granted, object withheld, CallSecurityType type)
        {
            // Granted and withheld values differ by filter: bool flags for most, numbers for the
            // bank, basic-info, training, qualification and contract filters. For example, basic
            // info is served at 1 but refused at 2, create bank detail is served at 1, and view
            // bank detail at 2.
            ReportsTo(20, 200, flag, granted);
            ReportsTo(21, 210, flag, withheld);

            // Employee 20 must come back as 20 in the body, showing that the action ran; employee
            // 21 must get the refusal for the filter's call type.
            var allowed = _host.Get(route + "/20");

            Assert.Equal(HttpStatusCode.OK, allowed.StatusCode);
            Assert.Equal("20", TestHost.Text(allowed));
            Refused(_host.Get(route + "/21"), type);
        }

        /// <summary>Approval looks at the impersonated employee's row, not at a route employee.</summary>
        [Fact]
        public void ApproveWorkflow_NeedsTheApproveRightOnTheImpersonatedEmployee()
        {
            ReportsTo(20, 200, "ApproveWorkflowItem", true);
            ReportsTo(21, 210, "ApproveWorkflowItem", false);

            // Signing in again changes only the impersonated employee; the approve route carries
            // no employee id, so the right is read from the impersonated employee's row.
            _host.SignIn(StaticAuth.Identity, impersonatedEmployeeID: 20);
            Assert.Equal(HttpStatusCode.OK, _host.Get("approve").StatusCode);

            _host.SignIn(StaticAuth.Identity, impersonatedEmployeeID: 21);
            Refused(_host.Get("approve"), CallSecurityType.ApprovalEmployee);
        }

        /// <summary>Without impersonation, the contract right must come from another employee's row than the target's.</summary>
        [Fact]
        public void PerformanceContractWithoutImpersonation_TakesTheRightFromAnotherEmployee()
        {
            // Employee 20's own value 0 would refuse it and 21's value 2 would grant it, yet the
            // expected results are the reverse, showing that the right is taken from another row
            // than the target's.
            ReportsTo(20, 200, "PerformanceContracts", 0);
            ReportsTo(21, 210, "PerformanceContracts", 2);

            Assert.Equal(HttpStatusCode.OK, _host.Get("contractother/20").StatusCode);
            Refused(_host.Get("contractother/21"), CallSecurityType.PerformanceContract);
        }

        /// <summary>Without a security-view row for the employee, no flag helps.</summary>
        [Fact]
        public void EmployeeFilter_RefusesAnEmployeeOutsideTheUsersSecurityView()
        {
            // This row is added directly, without the security-view row that ReportsTo would also
            // add, so employee 22 is outside the user's view.
            VIPStore.Add("oGetEmployeeReportsTo", new { VIPUserID = User, ReportsToEmployeeID = OwnEmployee, EmployeeID = 22, GenEntityID = 220, CreateLeaveWorkflowItem = true });

            Refused(_host.Get("leave/22"), CallSecurityType.LeaveEmployee);
        }

        /// <summary>The entity filters reach the entity checks: the entity (or the one it reports to) must be among the user's reports-to rows.</summary>
        [Fact]
        public void EnsureEmployeeEntityRelationship_NeedsTheEntityInTheReportsToRows()
        {
            // No right flag is set; being in the reports-to rows as entity 200 is enough for the
            // relationship check, while entity 999 has no row.
            ReportsTo(20, 200, null, null);

            Assert.Equal(HttpStatusCode.OK, _host.Get("relationship/200").StatusCode);
            Refused(_host.Get("relationship/999"), CallSecurityType.EntityIDSecurity);
        }

        [Fact]
        public void Impersonation_OwnEntityOrOneReportingToIt()
        {
            // Entity 100 is the user's own, 200 is marked as reachable from it, and 300 has no row
            // and gets 404.
            VIPStore.Add("oAccessEntityReportsToImpersonatedEntity", new { ImpersonatedGenEntityID = Entity, GenEntityID = 200, CanAccessEntity = true });

            Assert.Equal(HttpStatusCode.OK, _host.Get("impersonation?genEntityID=100").StatusCode);
            Assert.Equal(HttpStatusCode.OK, _host.Get("impersonation?genEntityID=200").StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, _host.Get("impersonation?genEntityID=300").StatusCode);
        }

        /// <summary>
        /// The base filter: without a registered check it answers 501; used as it is (None) or with
        /// an access letter the service does not know, the call is refused.
        /// </summary>
        [Fact]
        public void SecurityBaseFilter_NeedsTheCheckService_AndRefusesWhatNoCheckAllows()
        {
            // The bare base filter is refused with call type None, and the unknown access letter
            // is refused with a 404 as well.
            Refused(_host.Get("base"), CallSecurityType.None);
            Assert.Equal(HttpStatusCode.NotFound, _host.Get("unknownletter").StatusCode);

            // Registering a factory that returns null for the check service makes the same base
            // route answer 501 Not Implemented.
            _host.Register<Sage.Base.WebAPI.Security.Services.ICheckSecurityService>(() => null);
            Assert.Equal(HttpStatusCode.NotImplemented, _host.Get("base").StatusCode);
        }
    }
}
