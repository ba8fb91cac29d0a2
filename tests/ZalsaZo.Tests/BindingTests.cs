/*
 * Runs the parameter-binding attributes of the Web API layer through an in-memory TestHost that
 * serves two controllers, whose actions return what their attributed parameter received, so each
 * response body shows the bound value. xUnit builds a new instance for each test, so the
 * constructor resets the shared state every test touches: the static VIPStore tables, the
 * process-wide MemoryCache and StaticAuth.Identity. Dispose clears the identity and the host.
 * Claim tests sign in, then put a value into the host's Properties under a claim name or remove
 * it, and compare the JSON text of the response. The model tests first seed the VIPStore tables
 * the security checks read, then send bodies or routes that should either pass or be refused with
 * a localized 404 text.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Caching;
using System.Web.Http;
using VIP.Base.BaseCsla;
using VIP.Base.BaseCsla.Authentication;
using VIP.Base.Localizer;
using Xunit;
using ZalsaZo.WebAPI.Base;
using ZalsaZo.WebAPI.Base.Attributes;
using ZalsaZo.WebAPI.Base.Filters;
using ZalsaZo.WebAPI.Base.Interfaces;
using ZalsaZo.WebAPI.Base.Models;
using ZalsaZo.WebAPI.Claims.Filters;
using static Sage.Base.WebAPI.Security.SecurityCommon;

namespace ZalsaZo.Tests
{
    /// <summary>The parameter-binding attributes, run by Web API in memory.</summary>
    public class BindingTests : IDisposable
    {
        /// <summary>
        /// Each action echoes its bound parameter, so the expected texts are JSON: Guids and
        /// strings come back quoted, ints bare and bools in lower case.
        /// </summary>
        public class BindingsController : ApiController
        {
            [HttpGet, Route("token")]
            public string Token([TokenID] Guid tokenID) => tokenID.ToString();

            [HttpGet, Route("apikey")]
            public string ApiKey([APIKey] Guid apiKey) => apiKey.ToString();

            [HttpGet, Route("companyrule")]
            public int CompanyRule([ImpersonatedCompanyRule] int companyRuleID) => companyRuleID;

            [HttpGet, Route("employee")]
            public int Employee([ImpersonatedEmployee] int employeeID) => employeeID;

            [HttpGet, Route("entity")]
            public int Entity([ImpersonatedEntity] int entityID) => entityID;

            [HttpGet, Route("entityallowempty")]
            public int EntityAllowEmpty([ImpersonatedEntityAllowEmpty] int entityID) => entityID;

            [HttpGet, Route("loggedonentity")]
            public int LoggedOnEntity([LoggedOnEntity] int entityID) => entityID;

            [HttpGet, Route("vipuser")]
            public int VipUser([LoggedOnVIPUser] int vipUserID) => vipUserID;

            [HttpGet, Route("language")]
            public int Language([UserLanguage] int languageID) => languageID;

            [HttpGet, Route("keepalive")]
            public bool KeepAlive([KeepAlive] bool keepAlive) => keepAlive;

            [HttpGet, Route("portaltype")]
            public string PortalType([PortalType] string portalType) => portalType;

            [HttpGet, Route("thirdparty")]
            public string ThirdParty([ThirdPartyLogonString] string logon) => logon;
        }

        /// <summary>Bindings that read the body or route, check it, and hand their model on to the security service.</summary>
        public class BodyBindingsController : ApiController
        {
            /// <summary>
            /// Single() only succeeds with exactly one employee, so the expected "20" means the
            /// binding turned the posted user 50 into employee 20 alone.
            /// </summary>
            [HttpPost, Route("password"), ChangePasswordSecurityFilter]
            public int Password([ChangePassword] ChangePasswordEmployeeModel model) => model.EmployeeList.Single();

            [HttpPost, Route("user"), CreateUserSecurityFilter]
            public int CreateUser([CreateUser] CreateUserBindingModel model) => model.EmployeeList.Single();

            [HttpPost, Route("claim"), CreateClaimsSecurityFilter]
            public int Claim([SubmitClaim] ClaimApplicantModel model) => model.ApplicantEmployeeID;

            /// <summary>
            /// Returns whether the model is null; the passing case in
            /// ImpersonationEmployeeBase_ChecksTheEmployeeInTheBody expects "true".
            /// </summary>
            [HttpPost, Route("impersonationemployee"), CreateLeaveWorkflowSecurityFilter]
            public bool Employee([ImpersonationEmployeeBase] ImpersonationEmployeeModel model) => model == null;

            /// <summary>
            /// processID comes straight from the route, while the submitter model is built from the
            /// route's step; the action returns that step's submitter entity.
            /// </summary>
            [HttpGet, Route("process/{processID}/step/{stepApproverID}"), ViewProcessFilter]
            public int Step(int processID, [ProcessSubmitter] ProcessSubmitterModel submitter) => submitter.SubmitterGenEntityID;
        }

        /// <summary>
        /// These match the identity set in the constructor: user 7, entity 100 and own employee 10.
        /// The rows seeded in SignInWithReports and the process test are keyed on these values, so
        /// changing one means changing the seeded rows too.
        /// </summary>
        private const int User = 7, Entity = 100, OwnEmployee = 10;
        private readonly TestHost _host = new TestHost(typeof(BindingsController), typeof(BodyBindingsController));

        public BindingTests()
        {
            // VIPStore is static, so rows seeded by an earlier test would otherwise still match
            // this test's look-ups.
            VIPStore.Clear();
            // BaseCallSecurity keeps its look-ups for 20 minutes.
            foreach (var key in MemoryCache.Default.Select(kv => kv.Key).ToList())
            {
                MemoryCache.Default.Remove(key);
            }
            // SignInWithReports and the process test sign the host in with this same identity.
            // Binding_RefusesACallerWhoIsNotSignedIn shows that setting it alone does not count as
            // being signed in.
            StaticAuth.Identity = TestHost.Identity(User, Entity);
        }

        public void Dispose()
        {
            // The identity is static, so it is reset here and cannot leak into other test classes.
            StaticAuth.Identity = null;
            _host.Dispose();
        }

        [Fact]
        public void TokenID_BindsTheSignedInToken_AndRefusesAnUnauthenticatedCall()
        {
            var token = Guid.NewGuid();
            // A fresh Guid each run means the echoed value can only have come from this sign-in.
            _host.SignIn(TestHost.Identity(), tokenID: token);

            var response = _host.Get("token");

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal("\"" + token + "\"", TestHost.Text(response));

            // After sign-out the refusal is 404 with the NotAuthenticated text. A signed-in call
            // with no token gives 401 instead (see Binding_RefusesAMissingValue).
            _host.SignOut();
            var refused = _host.Get("token");

            Assert.Equal(HttpStatusCode.NotFound, refused.StatusCode);
            Assert.Equal(VIP.Base.Localizer.VIPResLocalizer.Web.Common.NotAuthenticated, TestHost.Text(refused));
        }

        /// <summary>Each binding hands the action the signed-in value, or its default when the value is missing.</summary>
        [Theory]
        [InlineData("apikey", CommonConst.PeopleClaims.APIKey, "6f9619ff-8b86-d011-b42d-00c04fc964ff", "\"6f9619ff-8b86-d011-b42d-00c04fc964ff\"")]
        [InlineData("companyrule", CommonConst.PeopleClaims.ImpersonatedCompanyRuleID, 12, "12")]
        [InlineData("companyrule", CommonConst.PeopleClaims.ImpersonatedCompanyRuleID, null, "-1")]
        [InlineData("employee", CommonConst.PeopleClaims.ImpersonatedEmployeeID, 31, "31")]
        [InlineData("employee", CommonConst.PeopleClaims.ImpersonatedEmployeeID, null, "-1")]
        [InlineData("entity", CommonConst.PeopleClaims.ImpersonatedEntityID, 55, "55")]
        [InlineData("entityallowempty", CommonConst.PeopleClaims.ImpersonatedEntityID, 55, "55")]
        [InlineData("entityallowempty", CommonConst.PeopleClaims.ImpersonatedEntityID, null, "0")]
        [InlineData("loggedonentity", CommonConst.PeopleClaims.LoggedOnEntityID, 100, "100")]
        [InlineData("loggedonentity", CommonConst.PeopleClaims.LoggedOnEntityID, null, "-1")]
        [InlineData("vipuser", CommonConst.PeopleClaims.LoggedOnVIPUserID, 7, "7")]
        [InlineData("vipuser", CommonConst.PeopleClaims.LoggedOnVIPUserID, null, "-1")]
        [InlineData("language", CommonConst.PeopleClaims.Language, 2, "2")]
        [InlineData("language", CommonConst.PeopleClaims.Language, "", "0")]
        [InlineData("language", CommonConst.PeopleClaims.Language, null, "-1")]
        [InlineData("keepalive", CommonConst.PeopleClaims.KeepAlive, "True", "true")]
        [InlineData("keepalive", CommonConst.PeopleClaims.KeepAlive, null, "false")]
        [InlineData("portaltype", CommonConst.PeopleClaims.PortalType, "HR", "\"HR\"")]
        [InlineData("portaltype", CommonConst.PeopleClaims.PortalType, null, "\"SS\"")]
        [InlineData("thirdparty", CommonConst.PeopleClaims.ThirdPartyValue, "ext-42", "\"ext-42\"")]
        [InlineData("thirdparty", CommonConst.PeopleClaims.ThirdPartyValue, "", "null")]
        public void Binding_HandsTheSignedInValueToTheAction(string route, string claim, object value, string expected)
        {
            // Signs in with a default identity, then sets or removes the one claim under test. The
            // data shows each binding's default for a removed claim: -1 for most int bindings, 0
            // for entityallowempty, false for keepalive and "SS" for portaltype. An empty string
            // is not the same as a removed claim: "" gives 0 for language (null gives -1) and JSON
            // null for thirdparty.
            _host.SignIn(TestHost.Identity());
            SetClaim(claim, value);

            var response = _host.Get(route);

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal(expected, TestHost.Text(response));
        }

        /// <summary>A caller who is not signed in gets 404 NotAuthenticated and the action does not run.</summary>
        [Theory]
        [InlineData("apikey")]
        [InlineData("companyrule")]
        [InlineData("employee")]
        [InlineData("entity")]
        [InlineData("entityallowempty")]
        [InlineData("loggedonentity")]
        [InlineData("vipuser")]
        [InlineData("language")]
        [InlineData("keepalive")]
        [InlineData("portaltype")]
        [InlineData("thirdparty")]
        public void Binding_RefusesACallerWhoIsNotSignedIn(string route)
        {
            // There is no SignIn here. The constructor's StaticAuth.Identity is set, yet every
            // route is refused, so the refusal depends on the host's sign-in.
            var response = _host.Get(route);

            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
            Assert.Equal(VIP.Base.Localizer.VIPResLocalizer.Web.Common.NotAuthenticated, TestHost.Text(response));
        }

        /// <summary>Signed in, but the value the action needs is missing or unusable.</summary>
        [Theory]
        [InlineData("token", CommonConst.PeopleClaims.TokenID, null, HttpStatusCode.Unauthorized)]
        [InlineData("apikey", CommonConst.PeopleClaims.APIKey, "", HttpStatusCode.Unauthorized)]
        [InlineData("entity", CommonConst.PeopleClaims.ImpersonatedEntityID, 0, HttpStatusCode.NotFound)]
        [InlineData("entity", CommonConst.PeopleClaims.ImpersonatedEntityID, null, HttpStatusCode.NotFound)]
        public void Binding_RefusesAMissingValue(string route, string claim, object value, HttpStatusCode expected)
        {
            // Unlike the theory above, these values cannot be bound. A missing token or an empty
            // API key gives 401. An impersonated entity of 0, or none at all, gives 404, while
            // entityallowempty turns a missing entity into 0.
            _host.SignIn(TestHost.Identity());
            SetClaim(claim, value);

            var response = _host.Get(route);

            Assert.Equal(expected, response.StatusCode);
            // Only the 404 cases carry a text worth checking; the body of a 401 is not compared.
            if (expected == HttpStatusCode.NotFound)
            {
                Assert.Equal(VIP.Base.Localizer.VIPResLocalizer.Web.Common.EntityIDNotFound, TestHost.Text(response));
            }
        }

        #region Bindings that hand a model on to the security service

        /// <summary>
        /// The signed-in user 7 (entity 100, employee 10) may act on employee 20 (entity 200) and
        /// not on employee 21 (entity 210): their reports-to rows give and withhold the right.
        /// </summary>
        private void SignInWithReports(string flag)
        {
            // Signs in as user 7 / entity 100 with impersonated employee 10, the
            // ReportsToEmployeeID in the rows below.
            _host.SignIn(StaticAuth.Identity, impersonatedEmployeeID: OwnEmployee);
            // Links entity 100 to employee 10 so the checks can find the caller's own employee.
            VIPStore.Add("oGetEntityESSEmployeeIDs", new { GenEntityID = Entity, EmployeeID = OwnEmployee });
            // Employee 20 gets the right and employee 21 does not; apart from their IDs, the flag
            // value is the only seeded difference between them.
            foreach (var (employeeID, entityID, right) in new[] { (20, 200, true), (21, 210, false) })
            {
                // The flag column is named by the caller, because each security check reads its
                // own right (password change, user creation, claims, leave).
                VIPStore.Add("oGetEmployeeReportsTo", new VIPRow { ["VIPUserID"] = User, ["ReportsToEmployeeID"] = OwnEmployee, ["EmployeeID"] = employeeID, ["GenEntityID"] = entityID, [flag] = right });
                // Both employees appear in the security view under user 7 and entity 100, so a
                // refusal of 21 comes from its false flag and not from a missing view row.
                VIPStore.Add(StaticAuth.GetSecurityView(), new { EmployeeID = employeeID, ImpersonatedGenEntityID = Entity, ImpersonatedVIPUserID = User });
            }
        }

        /// <summary>
        /// Refusals in these bindings come back as 404 with a localized text, not 401 or 403, so
        /// status and text are checked together.
        /// </summary>
        private static void Refused(HttpResponseMessage response, string text)
        {
            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
            Assert.Equal(text, TestHost.Text(response));
        }

        [Fact]
        public void ChangePassword_ChecksTheEmployeesOfTheUserInTheBody()
        {
            SignInWithReports("ChangeDirectReportsToPassword");
            // Maps user 50 to employee 20 and user 51 to employee 21; the body carries a user ID,
            // which the binding resolves to employees through these rows.
            VIPStore.Add("oGetUserEmployeeIDs", new { VIPUserID = 50, EmployeeID = 20 });
            VIPStore.Add("oGetUserEmployeeIDs", new { VIPUserID = 51, EmployeeID = 21 });

            Assert.Equal("20", TestHost.Text(_host.Post("password", new { VIPUserID = 50 })));
            Refused(_host.Post("password", new { VIPUserID = 51 }), VIPResLocalizer.Web.Common.ThePasswordCannotBeChangedDueToSecurity);
            // VIPUserID 0 is refused with the missing-user text rather than the security text.
            Refused(_host.Post("password", new { VIPUserID = 0 }), VIPResLocalizer.Web.Common.ToBuildUpAPasswordChangeYouNeedAVIPUserI);
        }

        [Fact]
        public void CreateUser_ChecksTheEmployeesOfTheEntityInTheBody()
        {
            SignInWithReports("CreateDirectReportsToUserAccounts");
            // The body carries an entity ID, so entities 200 and 210 are mapped to employees 20
            // and 21, the two seeded with and without the right.
            VIPStore.Add("oGetEntityESSEmployeeIDs", new { GenEntityID = 200, EmployeeID = 20 });
            VIPStore.Add("oGetEntityESSEmployeeIDs", new { GenEntityID = 210, EmployeeID = 21 });
            // Entity 220 has no employee row and is marked as already linked; its expected refusal
            // is CannotCreateTheUser, not the security text.
            VIPStore.Add("oEntityAlreadyLinkedToUser", new { GenEntityID = 220, AlreadyLinked = true });

            Assert.Equal("20", TestHost.Text(_host.Post("user", new { EntityID = 200 })));
            Refused(_host.Post("user", new { EntityID = 210 }), VIPResLocalizer.Web.Common.UserAccountCannotBeCreatedDueToSecurity);
            Refused(_host.Post("user", new { EntityID = 220 }), VIPResLocalizer.Web.Common.CannotCreateTheUser);
            Refused(_host.Post("user", new { EntityID = 0 }), VIPResLocalizer.Web.Common.ToBuildUpACreateUserYouNeedAEntityID);
        }

        [Fact]
        public void SubmitClaim_ChecksTheApplicantInTheBody()
        {
            SignInWithReports("CreateClaimsWorkflowItem");

            // The posted property is named Applicant, yet the model's ApplicantEmployeeID comes
            // back as 20, so the binding maps that body field.
            Assert.Equal("20", TestHost.Text(_host.Post("claim", new { Applicant = 20 })));
            // The refusal text names the check through CallSecurityType.ClaimsEmployee formatted
            // into the shared security message.
            Refused(_host.Post("claim", new { Applicant = 21 }), string.Format(VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct, CallSecurityType.ClaimsEmployee));
            // Applicant 0 is refused with a plain unlocalized text, unlike the other bindings'
            // missing-ID messages.
            Refused(_host.Post("claim", new { Applicant = 0 }), "applicant id expected...");
        }

        [Fact]
        public void ImpersonationEmployeeBase_ChecksTheEmployeeInTheBody()
        {
            SignInWithReports("CreateLeaveWorkflowItem");

            Assert.Equal("true", TestHost.Text(_host.Post("impersonationemployee", new { EmployeeID = 20 })));
            // Same shape as the claim test, but the security message is formatted with
            // CallSecurityType.LeaveEmployee.
            Refused(_host.Post("impersonationemployee", new { EmployeeID = 21 }), string.Format(VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct, CallSecurityType.LeaveEmployee));
            Refused(_host.Post("impersonationemployee", new { EmployeeID = 0 }), VIPResLocalizer.Web.Common.EmployeeIDIsInvalid);
        }

        /// <summary>
        /// Process 9 (applicant entity 300) has step 5 approved by entity 100, step 6 submitted by
        /// it and step 8 where it takes no part.
        /// </summary>
        [Fact]
        public void ProcessSubmitter_BindsTheStepOfTheRoute_AndOnlyItsApproverMayAct()
        {
            _host.SignIn(StaticAuth.Identity, impersonatedEmployeeID: OwnEmployee);
            // Ties process 9 to applicant employee 30 / entity 300; the route's processID must
            // match these rows.
            VIPStore.Add("oGetEntityInfoFromProcess", new { ProcessID = 9, ApplicantEmployeeID = 30, ApplicantGenEntityID = 300 });
            VIPStore.Add("StepApprover", new { StepApproverID = 5, ProcessID = 9, SubmitterGenEntityID = 300, ApproverGenEntityID = Entity });
            VIPStore.Add("StepApprover", new { StepApproverID = 6, ProcessID = 9, SubmitterGenEntityID = Entity, ApproverGenEntityID = 400 });
            VIPStore.Add("StepApprover", new { StepApproverID = 8, ProcessID = 9, SubmitterGenEntityID = 300, ApproverGenEntityID = 400 });

            // Step 5 names entity 100 as approver, so the binding passes and the action returns
            // the step's submitter, 300.
            Assert.Equal("300", TestHost.Text(_host.Get("process/9/step/5")));
            // In step 6 entity 100 is the submitter but not the approver, which gives the
            // approver-mismatch text rather than the general security one.
            Refused(_host.Get("process/9/step/6"), VIPResLocalizer.Web.Common.ApproverEntityIDIsNotTheSameAsTheImperso);
            // Entity 100 plays no part in step 8, so the refusal is the general security message
            // formatted with "step 8".
            Refused(_host.Get("process/9/step/8"), string.Format(VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct, "step 8"));
        }

        #endregion

        /// <summary>
        /// A null value removes the claim, so the binding sees it as absent and falls back to its
        /// default. Any other value, including "" or 0, stays present and is bound or rejected as
        /// given.
        /// </summary>
        private void SetClaim(string claim, object value)
        {
            if (value == null)
            {
                _host.Properties.Remove(claim);
            }
            else
            {
                _host.Properties[claim] = value;
            }
        }
    }
}
