using System;
using System.Net;
using System.Web.Http;
using VIP.Base.BaseCsla;
using Xunit;
using ZalsaZo.WebAPI.Base;
using ZalsaZo.WebAPI.Base.Attributes;

namespace ZalsaZo.Tests
{
    /// <summary>The parameter-binding attributes, run by Web API in memory.</summary>
    public class BindingTests : IDisposable
    {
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

        private readonly TestHost _host = new TestHost(typeof(BindingsController));

        public BindingTests()
        {
            VIPStore.Clear();
        }

        public void Dispose() => _host.Dispose();

        [Fact]
        public void TokenID_BindsTheSignedInToken_AndRefusesAnUnauthenticatedCall()
        {
            var token = Guid.NewGuid();
            _host.SignIn(TestHost.Identity(), tokenID: token);

            var response = _host.Get("token");

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal("\"" + token + "\"", TestHost.Text(response));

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
            _host.SignIn(TestHost.Identity());
            SetClaim(claim, value);

            var response = _host.Get(route);

            Assert.Equal(expected, response.StatusCode);
            if (expected == HttpStatusCode.NotFound)
            {
                Assert.Equal(VIP.Base.Localizer.VIPResLocalizer.Web.Common.EntityIDNotFound, TestHost.Text(response));
            }
        }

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
