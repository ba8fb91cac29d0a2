/*
 * Hosts a Web API controller in memory with TestHost and sends HTTP requests through it, so each
 * security filter attribute on a SecuredController action decides, from rows seeded in VIPStore,
 * whether the action runs. An allowed request is expected as 200 with the action's value, and a
 * refused one as 404 with a localized message. Before each test the store and the whole default
 * MemoryCache are cleared, StaticAuth.Identity is set to user 7 with entity 100, and the host is
 * signed in with employee 10. Some tests sign in again with another entity, portal type or API
 * key. Dispose clears the identity and the cache and disposes the host.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Caching;
using System.Web.Http;
using Sage.Base.WebAPI.Content.Models;
using VIP.Base.BaseBO.Security;
using VIP.Base.BaseCsla;
using VIP.Base.BaseCsla.Authentication;
using VIP.Base.Localizer;
using Xunit;
using ZalsaZo.WebAPI.Base.Attributes;
using ZalsaZo.WebAPI.Base.Filters;
using ZalsaZo.WebAPI.Base.Helpers;
using ZalsaZo.WebAPI.Claims.Filters;
using static Sage.Base.WebAPI.Security.SecurityCommon;

namespace ZalsaZo.Tests
{
    /// <summary>
    /// The security filters through CheckSecurityService, run by Web API in memory: the signed-in user 7 is
    /// entity 100 with employee 10; what it may reach is in the store.
    /// </summary>
    public class SecurityServiceTests : IDisposable
    {
        /// <summary>
        /// The signed-in user, its entity and its own employee. Seeded rows use these values to
        /// mark what belongs to the user or reports to it.
        /// </summary>
        private const int User = 7, Entity = 100, OwnEmployee = 10;
        /// <summary>
        /// Some filters fill this message's placeholder via string.Format, for example with a
        /// CallSecurityType or "process 6"; other refusals are expected with the text unformatted.
        /// </summary>
        private static readonly string RefusedText = VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct;

        /// <summary>
        /// Each action only echoes its route value or returns a fixed string, so a 200 shows that
        /// the filter let the call through and the body shows which action ran.
        /// </summary>
        public class SecuredController : ApiController
        {
            /// <summary>
            /// Only employeeID comes from the route; impersonatedEmployeeID is bound through the
            /// ImpersonatedEmployee attribute.
            /// </summary>
            [HttpGet, Route("payslip/{employeeID}"), PayslipSecurityFilter]
            public int Payslip([ImpersonatedEmployee] int impersonatedEmployeeID, int employeeID) => employeeID;

            [HttpGet, Route("family/{entityID}"), ViewFamilyMemberDetailsFilter]
            public int Family(int entityID) => entityID;

            [HttpGet, Route("document/{documentID}"), ViewDocumentFilter]
            public int Document(int documentID) => documentID;

            /// <summary>
            /// The body is bound to ContentFileCustomIdentifierModel and RelatedKey is echoed back,
            /// so a test can see the key string the filter let through.
            /// </summary>
            [HttpPost, Route("customdocument"), ViewCustomDocumentFilter]
            public string CustomDocument(ContentFileCustomIdentifierModel input) => input.RelatedKey;

            [HttpPost, Route("upload"), UploadDocumentFilter]
            public string Upload() => "uploaded";

            [HttpGet, Route("clone/{entityID}"), ViewClonedEntityDetailsFilter]
            public int Clone(int entityID) => entityID;

            [HttpGet, Route("module"), ModuleSecurityFilter("Performance")]
            public string Module() => "module";

            [HttpGet, Route("stepadmin/{stepApproverID}"), StepAdminPrivilegeFilter]
            public int StepAdmin(int stepApproverID) => stepApproverID;

            [HttpGet, Route("reportsto/{genEntityID}"), AccessEntityReportsToImpersonatedEntity]
            public int ReportsTo(int genEntityID) => genEntityID;

            [HttpGet, Route("reports"), ViewReportSecurityFilter]
            public string Reports() => "reports";

            [HttpGet, Route("hr"), PortalTypeFilter(eOnlinePortalType.HR)]
            public string Hr() => "hr";

            [HttpGet, Route("claim/{claimID}"), AccessEmployeeClaimsSecurityFilter]
            public int Claim(int claimID) => claimID;

            /// <summary>
            /// The route has no claim ID and note is optional, so the filter sees an action
            /// argument that has no value.
            /// </summary>
            [HttpGet, Route("claims"), AccessEmployeeClaimsSecurityFilter]
            public string Claims(string note = null) => "claims";

            [HttpGet, Route("process/{processID}"), ViewProcessFilter]
            public int Process(int processID) => processID;

            [HttpGet, Route("contractstep/{contractStepID}"), ViewContractStepFilter]
            public int ContractStep(int contractStepID) => contractStepID;

            [HttpGet, Route("review/{contractReviewID}"), ViewPerformanceReviewFilter]
            public int Review(int contractReviewID) => contractReviewID;

            [HttpGet, Route("training/{employeeTrainingID}"), GenericSecurityTypeFilter(CallSecurityType.EmployeeTrainingDates)]
            public int Training(int employeeTrainingID) => employeeTrainingID;

            [HttpGet, Route("qualification/{employeeQualificationID}"), GenericSecurityTypeFilter(CallSecurityType.EmployeeQualDates)]
            public int Qualification(int employeeQualificationID) => employeeQualificationID;

            [HttpGet, Route("notification/{notificationHeaderID}"), NotificationViewFilter]
            public int Notification(int notificationHeaderID) => notificationHeaderID;

            [HttpGet, Route("integration"), RequiresAPIKeyFilter]
            public string Integration() => "integration";

            [HttpGet, Route("entity/{entityID}"), ImpersonationEntityFilter]
            public int EntityDetails(int entityID) => entityID;

            /// <summary>
            /// Each api/apibase route carries the access letter the filter must find for the API
            /// key, and the action returns that letter.
            /// </summary>
            [HttpPost, Route("api/apibase/header/headertype/{headerType}/create"), APIHeaderAccessFilter("C")]
            public string CreateHeader(string headerType) => "C";

            [HttpPost, Route("api/apibase/header/{Identifier}/validateheader"), APIHeaderAccessFilter("V")]
            public string ValidateHeader(string identifier) => "V";

            [HttpPost, Route("api/apibase/header/{Identifier}/process"), APIHeaderAccessFilter("P")]
            public string ProcessHeader(string identifier) => "P";

            [HttpGet, Route("api/apibase/genericget/{code}"), APIHeaderAccessFilter("G")]
            public string GenericGet(string code) => "G";

            [HttpPost, Route("api/apibase/jobtitle"), APIHeaderAccessFilter("O")]
            public string PostJobTitle() => "O";

            [HttpPut, Route("api/apibase/jobtitle/update"), APIHeaderAccessFilter("U")]
            public string PutJobTitle() => "U";

            /// <summary>
            /// This route shares the letter U with jobtitle/update but maps to another header type:
            /// the test pairs it with JOBGRADE instead of JOBTITLE.
            /// </summary>
            [HttpPut, Route("api/apibase/updatejobgrade"), APIHeaderAccessFilter("U")]
            public string PutJobGrade() => "U";

            [HttpGet, Route("api/apibase/jobtitle/getjobtitles"), APIHeaderAccessFilter("E")]
            public string GetJobTitles() => "E";

            [HttpDelete, Route("api/apibase/ulbatch/{id}"), APIHeaderAccessFilter("D")]
            public string DeleteBatch(int id) => "D";
        }

        /// <summary>
        /// One host per test instance, built for SecuredController only; xUnit calls Dispose after
        /// each test, which disposes it.
        /// </summary>
        private readonly TestHost _host = new TestHost(typeof(SecuredController));

        /// <summary>
        /// The cache is cleared before any seeding, so look-ups cached by an earlier test cannot
        /// answer for this test's rows. The same identity is set on StaticAuth and handed to the
        /// host sign-in.
        /// </summary>
        public SecurityServiceTests()
        {
            VIPStore.Clear();
            ClearCache();
            StaticAuth.Identity = TestHost.Identity(User, Entity);
            _host.SignIn(StaticAuth.Identity, impersonatedEmployeeID: OwnEmployee);
        }

        public void Dispose()
        {
            // StaticAuth.Identity is static, so it is reset here rather than left set for whatever
            // runs next.
            StaticAuth.Identity = null;
            ClearCache();
            _host.Dispose();
        }

        /// <summary>BaseCallSecurity keeps its look-ups for 20 minutes.</summary>
        private static void ClearCache()
        {
            // All keys are taken into a list first and each entry is then removed. This empties
            // the whole default cache, not only the security look-ups.
            foreach (var key in MemoryCache.Default.Select(kv => kv.Key).ToList())
            {
                MemoryCache.Default.Remove(key);
            }
        }

        private HttpResponseMessage Get(string url) => _host.Get(url);

        /// <summary>
        /// Allowed means exactly 200. Refused expects 404 with exactly the given body text, which
        /// is how the filters are expected to answer a refusal.
        /// </summary>
        private static void Allowed(HttpResponseMessage response) => Assert.Equal(HttpStatusCode.OK, response.StatusCode);

        private static void Refused(HttpResponseMessage response, string text)
        {
            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
            Assert.Equal(text, TestHost.Text(response));
        }

        /// <summary>A process (ProcessID) whose applicant is employee/entity.</summary>
        private static void Process(int processID, int applicantEntityID, int applicantEmployeeID = 0) =>
            VIPStore.Add("oGetEntityInfoFromProcess", new { ProcessID = processID, ApplicantEmployeeID = applicantEmployeeID, ApplicantGenEntityID = applicantEntityID });

        /// <summary>The signed-in user's entity has employee 10, who has employee 20 (entity 200) reporting to it.</summary>
        private static void ReportsTo(object flags = null)
        {
            // Maps entity 100 to employee 10, the employee the reports-to row below names as
            // manager.
            VIPStore.Add("oGetEntityESSEmployeeIDs", new { GenEntityID = Entity, EmployeeID = OwnEmployee });
            var row = VIPStore.ToRow(flags ?? new { });
            row["VIPUserID"] = User;
            row["ReportsToEmployeeID"] = OwnEmployee;
            row["EmployeeID"] = 20;
            row["GenEntityID"] = 200;
            VIPStore.Add("oGetEmployeeReportsTo", row);
        }

        #region Employee security through the reports-to rows

        [Fact]
        public void ImpersonatedEmployeeAction_IsServedOnlyForAnEmployeeTheUserMaySee()
        {
            // Employee 20 is in the view for this user and entity, and the reports-to row grants
            // ViewPayslip, so payslip/20 is served and echoes 20. Employee 30 has no view row and
            // is refused with ViewPayslips in the message.
            ReportsTo(new { ViewPayslip = true });
            VIPStore.Add("EmployeeSecurityView", new { EmployeeID = 20, ImpersonatedGenEntityID = Entity, ImpersonatedVIPUserID = User });

            var served = Get("payslip/20");
            var notInView = Get("payslip/30");

            Assert.Equal(HttpStatusCode.OK, served.StatusCode);
            Assert.Equal("20", TestHost.Text(served));
            Refused(notInView, string.Format(RefusedText, CallSecurityType.ViewPayslips));
        }

        [Fact]
        public void ImpersonatedEmployeeAction_IsRefusedWhenTheReportsToRowLacksTheRight()
        {
            // The view row is the same as in the test above, but the reports-to row grants only
            // ViewTaxCertificates, so the payslip right is missing and the call is refused.
            ReportsTo(new { ViewPayslip = false, ViewTaxCertificates = true });
            VIPStore.Add("EmployeeSecurityView", new { EmployeeID = 20, ImpersonatedGenEntityID = Entity, ImpersonatedVIPUserID = User });

            Assert.Equal(HttpStatusCode.NotFound, Get("payslip/20").StatusCode);
        }

        #endregion

        #region The service's own checks

        [Fact]
        public void FamilyMemberDetails_OwnEntityOrAFamilyMember()
        {
            // The user's own entity 100 passes with no row at all, 300 passes through this
            // family-member row, and 301 has no row and is refused.
            VIPStore.Add("oIsFamilyMember", new { GenEntityID = Entity, FamilyMemberGenEntityID = 300, IsRelationship = true });

            Allowed(Get("family/100"));
            Allowed(Get("family/300"));
            Refused(Get("family/301"), RefusedText);
        }

        [Fact]
        public void Document_SubmitterOrOpenTable_OtherwiseTheLinkedRecordDecides()
        {
            // Document 1 passes because entity 100 submitted it. Document 3, linked to processdef,
            // passes with no link to the user. Document 4 passes because its submitter 556 reports
            // to the user. Document 2 belongs to 555, who has no such link.
            VIPStore.Add("oGetAPIContentFileInfo", new { DocumentID = 1, SubmitterGenEntityID = Entity, RelatedTable = "employeetraining", RelatedKey = 9 });
            VIPStore.Add("oGetAPIContentFileInfo", new { DocumentID = 2, SubmitterGenEntityID = 555, RelatedTable = "employeetraining", RelatedKey = 9 });
            VIPStore.Add("oGetAPIContentFileInfo", new { DocumentID = 3, SubmitterGenEntityID = 555, RelatedTable = "processdef", RelatedKey = 4 });
            VIPStore.Add("oGetAPIContentFileInfo", new { DocumentID = 4, SubmitterGenEntityID = 556, RelatedTable = "employeetraining", RelatedKey = 10 });
            VIPStore.Add("ContentHeader", new { ContentHeaderID = 2, RelatedTable = "employeetraining", RelatedKey = 9, GenEntityID = 555, SubmitterGenEntityID = 555 });
            VIPStore.Add("ContentHeader", new { ContentHeaderID = 4, RelatedTable = "employeetraining", RelatedKey = 10, GenEntityID = 556, SubmitterGenEntityID = 556 });
            // Entity 556 reports to the signed-in entity.
            VIPStore.Add("oAccessEntityReportsToImpersonatedEntity", new { ImpersonatedGenEntityID = Entity, GenEntityID = 556, CanAccessEntity = true });

            Allowed(Get("document/1"));
            Allowed(Get("document/3"));
            Allowed(Get("document/4"));
            Refused(Get("document/2"), RefusedText);
        }

        [Fact]
        public void CustomDocument_OpenTableOrAnAllowedProcess()
        {
            // RelatedTable recruitment passes both for a single key and for a comma list, which
            // the action echoes unchanged as the JSON string "7001,7003". Process 6's applicant is
            // entity 300, not the user, so that request is refused.
            Process(6, applicantEntityID: 300);

            Allowed(_host.Post("customdocument", new { RelatedTable = "recruitment", RelatedKey = "1" }));
            Assert.Equal("\"7001,7003\"", TestHost.Text(_host.Post("customdocument", new { RelatedTable = "recruitment", RelatedKey = "7001,7003" })));
            Refused(_host.Post("customdocument", new { RelatedTable = "process", RelatedKey = "6" }), RefusedText);
        }

        [Theory]
        [InlineData("{\"RelatedTable\":\"contractheader\",\"RelatedKey\":\"4\"}", true)]
        [InlineData("{\"RelatedTable\":\"reviewline\",\"RelatedKey\":\"8\"}", true)]
        [InlineData("{\"RelatedTable\":\"reviewline\",\"RelatedKey\":\"9\"}", false)]
        [InlineData("{\"RelatedTable\":\"process\",\"RelatedKey\":\"x\"}", false)]
        [InlineData("{\"ProcessID\":5}", true)]
        [InlineData("{\"ProcessID\":6}", false)]
        public void UploadDocument_ChecksTheRecordNamedInTheBody(string body, bool allowed)
        {
            Process(5, applicantEntityID: Entity);
            Process(6, applicantEntityID: 300);
            VIPStore.Add("oGetContentReviewLineEntityInfo", new { ReviewLineID = 8, GenEntityID = 300, ReviewerGenEntityID = Entity, ReportsToEntityID = 301 });
            VIPStore.Add("oGetContentReviewLineEntityInfo", new { ReviewLineID = 9, GenEntityID = 300, ReviewerGenEntityID = 302, ReportsToEntityID = 301 });
            VIPStore.Add("oGetRelatedContentFileInfo", new { RelatedTable = "reviewline", RelatedKey = "9", GenEntityID = 300, SubmitterGenEntityID = 302 });

            var response = _host.Post("upload", body);

            if (allowed) Allowed(response); else Refused(response, RefusedText);
        }

        [Fact]
        public void ClonedEntityDetails_OwnEntityOrTheCloneOfIt()
        {
            // Entity 400 is a clone whose parent is the user's entity and passes; 401's parent is
            // 300, so it is refused.
            VIPStore.Add("oGetEntityParentEntityID", new { ChildGenEntityID = 400, GenEntityID = Entity });
            VIPStore.Add("oGetEntityParentEntityID", new { ChildGenEntityID = 401, GenEntityID = 300 });

            Allowed(Get("clone/400"));
            Refused(Get("clone/401"), RefusedText);
        }

        [Fact]
        public void Module_NeedsTheRightOnTheSecurityProfile()
        {
            // The first request is sent before the profile row exists and the second after it. The
            // refusal text is the module message with the module name appended.
            var refused = Get("module");
            VIPStore.Add("SecurityProfileModule", new { SecurityProfileID = 1, ModuleName = "Performance", CanView = true });

            Refused(refused, VIPResLocalizer.Web.Common.SecurityPreventedYouFromAccessingTheModu + "Performance");
            Allowed(Get("module"));
        }

        [Fact]
        public void StepAdmin_NeedsAStepOfTheEntityWithTheAdministrativePrivilege()
        {
            // Steps 3 and 4 both have the user as approver, but only step 3 has the administrative
            // privilege. Step 7 has the privilege but another approver, and its message names
            // "step 7".
            VIPStore.Add("StepApprover", new { StepApproverID = 3, ProcessID = 5, SubmitterGenEntityID = 300, ApproverGenEntityID = Entity });
            VIPStore.Add("StepApprover", new { StepApproverID = 4, ProcessID = 5, SubmitterGenEntityID = 300, ApproverGenEntityID = Entity });
            VIPStore.Add("StepApprover", new { StepApproverID = 7, ProcessID = 6, SubmitterGenEntityID = 300, ApproverGenEntityID = 301 });
            VIPStore.Add("oIsStepAdmin", new { StepApproverID = 3, AdministrativePrivilege = true });
            VIPStore.Add("oIsStepAdmin", new { StepApproverID = 4, AdministrativePrivilege = false });
            VIPStore.Add("oIsStepAdmin", new { StepApproverID = 7, AdministrativePrivilege = true });

            Allowed(Get("stepadmin/3"));
            Refused(Get("stepadmin/4"), RefusedText);
            Refused(Get("stepadmin/7"), string.Format(RefusedText, "step 7"));
        }

        [Fact]
        public void EntityReportsTo_OwnEntityOrOneReportingToIt()
        {
            // The own entity 100 passes without a row, 500 has a row allowing access, and 501 has
            // none.
            VIPStore.Add("oAccessEntityReportsToImpersonatedEntity", new { ImpersonatedGenEntityID = Entity, GenEntityID = 500, CanAccessEntity = true });

            Allowed(Get("reportsto/100"));
            Allowed(Get("reportsto/500"));
            Refused(Get("reportsto/501"), RefusedText);
        }

        [Fact]
        public void Reports_OnlyForTheLoggedOnEntityItself()
        {
            Allowed(Get("reports"));

            // Signing in again with impersonated entity 300 makes the impersonated entity differ
            // from the logged-on one, and the reports filter then refuses the call.
            _host.SignIn(StaticAuth.Identity, impersonatedEmployeeID: OwnEmployee, impersonatedEntityID: 300);
            Refused(Get("reports"), RefusedText);
        }

        [Fact]
        public void PortalType_MustBeTheFiltersPortal()
        {
            // The default sign-in has no HR portal type and is refused; signing in with portalType
            // "HR" passes.
            Refused(Get("hr"), RefusedText);

            _host.SignIn(StaticAuth.Identity, impersonatedEmployeeID: OwnEmployee, portalType: "HR");
            Allowed(Get("hr"));
        }

        [Fact]
        public void Claims_TheClaimsProcessOrTheClaimAccessDecides()
        {
            // Claims 61 and 62 resolve to processes 5 and 6 and are decided by those processes'
            // applicants. Claim 63 has no process but has an access row for employee 10, and claim
            // 64 has neither.
            Process(5, applicantEntityID: Entity);
            Process(6, applicantEntityID: 300);
            VIPStore.Add("oGetProcessIDFromClaim", new { ClaimHeaderID = 61, ProcessID = 5 });
            VIPStore.Add("oGetProcessIDFromClaim", new { ClaimHeaderID = 62, ProcessID = 6 });
            VIPStore.Add("oClaimSecurityAccess", new { ImpersonatedEmployeeID = OwnEmployee, EmployeeID = OwnEmployee, ClaimID = 63, HasAccess = true });

            Allowed(Get("claim/61"));
            Refused(Get("claims"), RefusedText);   // an argument without a value: decided, not an error
            Refused(Get("claim/62"), RefusedText);
            Allowed(Get("claim/63"));
            Refused(Get("claim/64"), RefusedText);
        }

        [Fact]
        public void Process_ApplicantOrATakerOfAStep()
        {
            // Process 5's applicant is the user. Process 8 belongs to 300, but the user is
            // nominated approver of one of its steps. Process 6 has neither link. Process 9 has no
            // row at all and gets a different message naming ID 9.
            Process(5, applicantEntityID: Entity, applicantEmployeeID: OwnEmployee);
            Process(6, applicantEntityID: 300, applicantEmployeeID: 30);
            Process(8, applicantEntityID: 300, applicantEmployeeID: 30);
            VIPStore.Add("StepApprover", new { StepApproverID = 3, ProcessID = 8, SubmitterGenEntityID = 300, NominatedApproverGenEntityID = Entity });

            Allowed(Get("process/5"));
            Allowed(Get("process/8"));
            Refused(Get("process/6"), string.Format(RefusedText, "process 6"));
            Refused(Get("process/9"), string.Format(VIPResLocalizer.Web.Common.UnableToFindTheProcessInformationForThis, 9));
        }

        [Fact]
        public void ContractStep_OnlyItsApprover()
        {
            // Only the approver entity of a contract step passes; step 2's approver is 300.
            VIPStore.Add("ContractStep", new { ContractStepID = 1, ApproverGenEntityID = Entity });
            VIPStore.Add("ContractStep", new { ContractStepID = 2, ApproverGenEntityID = 300 });

            Allowed(Get("contractstep/1"));
            Refused(Get("contractstep/2"), RefusedText);
        }

        [Fact]
        public void PerformanceReview_ContractOwnerOrTheHRPortal()
        {
            // Review 11 belongs to a contract owned by the user. Review 12's contract is owned by
            // 300: it is refused on the default portal and served once signed in with portal type
            // HR.
            VIPStore.Add("ContractHeader", new { ContractHeaderID = 1, ContractOwnerGenEntityID = Entity });
            VIPStore.Add("ContractHeader", new { ContractHeaderID = 2, ContractOwnerGenEntityID = 300 });
            VIPStore.Add("ContractReview", new { ContractReviewID = 11, ContractHeaderID = 1 });
            VIPStore.Add("ContractReview", new { ContractReviewID = 12, ContractHeaderID = 2 });

            Allowed(Get("review/11"));
            Refused(Get("review/12"), RefusedText);

            _host.SignIn(StaticAuth.Identity, impersonatedEmployeeID: OwnEmployee, portalType: "HR");
            Allowed(Get("review/12"));
        }

        [Theory]
        [InlineData("training", "EmployeeTraining", "EmployeeTrainingID")]
        [InlineData("qualification", "EmployeeQualification", "EmployeeQualificationID")]
        public void TrainingAndQualificationRecords_OwnOrOfAnEntityReportingToTheUser(string url, string table, string key)
        {
            // ReportsTo is called without flags, so the row has only its key columns. Record 2
            // still passes, so these filters need no right flag on the row.
            ReportsTo();
            // The key column name varies with the table, so the rows are built through VIPRow's
            // indexer. Record 1 belongs to the user, record 2 to entity 200 (which reports to the
            // user), and record 3 to 300.
            VIPStore.Add(table, new VIPRow { [key] = 1, ["GenEntityID"] = Entity });
            VIPStore.Add(table, new VIPRow { [key] = 2, ["GenEntityID"] = 200 });
            VIPStore.Add(table, new VIPRow { [key] = 3, ["GenEntityID"] = 300 });

            Allowed(Get(url + "/1"));
            Allowed(Get(url + "/2"));
            Refused(Get(url + "/3"), RefusedText);
        }

        [Fact]
        public void Notification_OnlyOneTheEntityMaySee()
        {
            // Only notification 8 has a row for the user's entity.
            VIPStore.Add("oAllowESSNotificationView", new { GenEntityID = Entity, NotificationHeaderID = 8 });

            Allowed(Get("notification/8"));
            Refused(Get("notification/9"), RefusedText);
        }

        [Fact]
        public void RequiresAPIKey_NeedsAKey()
        {
            // The check gives no text of its own.
            Refused(Get("integration"), "");

            // The new key is not seeded anywhere, so passing here shows that the check only needs
            // some key to be present.
            _host.SignIn(StaticAuth.Identity, apiKey: Guid.NewGuid());
            Allowed(Get("integration"));
        }

        [Theory]
        [InlineData("POST", "api/apibase/header/headertype/ENTITY/create", "ENTITY", "C")]
        [InlineData("POST", "api/apibase/header/{header}/validateheader", "ENTITY", "V")]
        [InlineData("POST", "api/apibase/header/{header}/process", "ENTITY", "P")]
        [InlineData("GET", "api/apibase/genericget/employees", "GENERICGET", "G")]
        [InlineData("POST", "api/apibase/jobtitle", "JOBTITLE", "O")]
        [InlineData("PUT", "api/apibase/jobtitle/update", "JOBTITLE", "U")]
        [InlineData("GET", "api/apibase/jobtitle/getjobtitles", "JOBTITLE", "E")]
        [InlineData("PUT", "api/apibase/updatejobgrade", "JOBGRADE", "U")]
        [InlineData("DELETE", "api/apibase/ulbatch/4", "ULBATCH", "D")]
        public void APIHeaderAccess_NeedsTheKeysRightOnTheHeaderType(string method, string url, string headerTypeCode, string letter)
        {
            // Maps header type 3 to the case's code and the header GUID to type 3, for the routes
            // that take an identifier. It also ties the generic-get code employees to the key and
            // gives the key the case's letter on type 3. The type 4 row holds a right on another
            // type that must not count.
            Guid key = Guid.NewGuid(), header = Guid.NewGuid();
            VIPStore.Add("APIHeaderType", new { APIHeaderTypeID = 3, Code = headerTypeCode });
            VIPStore.Add("oAPIHeaderType", new { APIHeaderID = header, APIHeaderTypeID = 3 });
            VIPStore.Add("GenericGetAPI", new { APIKeyID = key, Code = "employees" });
            VIPStore.Add("APIKeyAccess", new { APIKeyID = key, APIHeaderTypeID = 3, AccessType = letter, Access = true });
            VIPStore.Add("APIKeyAccess", new { APIKeyID = key, APIHeaderTypeID = 4, AccessType = "X", Access = true });
            // The placeholder is replaced with the seeded header GUID, so validateheader and
            // process find its type through oAPIHeaderType.
            url = url.Replace("{header}", header.ToString());

            // GET and DELETE are sent without a body; the other methods send an empty JSON object.
            var body = method == "GET" || method == "DELETE" ? null : "{}";
            _host.SignIn(StaticAuth.Identity, apiKey: key);
            Allowed(_host.Send(new HttpMethod(method), url, body));

            // Setting every access row to X removes the case's letter while keeping the rows, so
            // the refusal comes from the letter alone. The message is checked only by its start.
            VIPStore.Rows("APIKeyAccess").ForEach(r => r["AccessType"] = "X");
            var refused = _host.Send(new HttpMethod(method), url, body);
            Assert.Equal(HttpStatusCode.NotFound, refused.StatusCode);
            Assert.StartsWith(VIPResLocalizer.Web.Common.APIKeyDoesNotHaveAccess, TestHost.Text(refused));
        }

        [Fact]
        public void EntitySecurity_EntityOrItsParentInTheUsersReportsToRows()
        {
            // Entity 200 is in the user's reports-to rows, and 201's parent is 200, so both pass.
            // 202 has neither link and is refused with EntityIDSecurity in the message.
            ReportsTo();
            VIPStore.Add("oGetEntityParentEntityID", new { ChildGenEntityID = 201, GenEntityID = 200 });

            Allowed(Get("entity/200"));
            Allowed(Get("entity/201"));
            Refused(Get("entity/202"), string.Format(RefusedText, CallSecurityType.EntityIDSecurity));
        }

        #endregion
    }
}
