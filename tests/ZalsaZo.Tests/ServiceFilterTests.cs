/*
 * Runs the audit-log, logging and cache-refresh filters through a TestHost over FiltersController,
 * whose actions each carry one filter. The constructor signs in with a fresh ApiKey and hooks a
 * TraceListener. Results are checked as APIAuditLog rows in VIPStore or as text in the captured
 * log. Dispose removes the listener and resets the logging switch, both of which are static and
 * would otherwise carry into other tests.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using Newtonsoft.Json.Linq;
using Sage.DataPortal.BaseLib.Logging;
using VIP.Base.BaseCsla;
using Xunit;
using ZalsaZo.WebAPI.Base.Filters;

namespace ZalsaZo.Tests
{
    /// <summary>The audit-log, logging and cache-refresh filters, run by Web API in memory.</summary>
    public class ServiceFilterTests : IDisposable
    {
        public class FiltersController : ApiController
        {
            /// <summary>
            /// The {code} route value is what the GENERICGET audit looks up in GenericGetAPI,
            /// together with the signed-in API key.
            /// </summary>
            [HttpPost, Route("api/generic/{code}"), ApiAuditLogFilter("GENERICGET")]
            public IHttpActionResult Generic(string code, [FromBody] JObject data) => Ok(new { success = data != null });

            /// <summary>
            /// A null body returns success false, which the audit records as Unsuccessful.
            /// </summary>
            [HttpPost, Route("api/audited"), ApiAuditLogFilter("POST")]
            public IHttpActionResult Audited([FromBody] JObject data) => data == null ? (IHttpActionResult)Ok(new { success = false }) : Ok(data);

            [HttpGet, Route("api/logged"), LoggingFilter]
            public string Logged() => "ok";

            [HttpGet, Route("api/cached"), RefreshCacheFilter]
            public string Cached() => "ok";
        }

        /// <summary>Collects what the application log writes.</summary>
        private sealed class LogListener : TraceListener
        {
            /// <summary>
            /// Trace output from every source in the process lands here, so assertions use Contains
            /// on the text rather than exact equality.
            /// </summary>
            private readonly StringBuilder _text = new StringBuilder();
            public override void Write(string message) => _text.Append(message);
            public override void WriteLine(string message) => _text.AppendLine(message);
            public string Text => _text.ToString();
        }

        /// <summary>
        /// A fresh random key; the failing-lookup test seeds a different random key so that the
        /// code matches but the key does not.
        /// </summary>
        private static readonly Guid ApiKey = Guid.NewGuid();
        private readonly TestHost _host = new TestHost(typeof(FiltersController));
        private readonly LogListener _log = new LogListener();

        public ServiceFilterTests()
        {
            VIPStore.Clear();
            LoggingHelper.DisableLoggingFilter = false;
            Trace.Listeners.Add(_log);
            _host.SignIn(TestHost.Identity(), apiKey: ApiKey);
        }

        public void Dispose()
        {
            Trace.Listeners.Remove(_log);
            LoggingHelper.DisableLoggingFilter = false;
            _host.Dispose();
        }

        private static VIPRow AuditRecord() => VIPStore.Rows("APIAuditLog").Single();

        [Fact]
        public void ApiAuditLogFilter_SavesOneAuditRecordOfTheCall()
        {
            // Code and APIKeyID both match the call, so the audit copies this row's
            // CustomSQLString.
            VIPStore.Add("GenericGetAPI", new { GenericGetAPIID = 1, Code = "EMPLOYEES", APIKeyID = ApiKey, CustomSQLString = "select * from Employee" });
            // Without this header the record gets a fixed message in place of an address, as the
            // next test shows.
            _host.Headers["X-Forwarded-For"] = "127.0.0.2";

            _host.Post("api/generic/EMPLOYEES", new { name = "Ann" });

            var audit = AuditRecord();
            Assert.Equal(ApiKey, audit["APIKeyID"]);
            Assert.Equal("GENERICGET", audit["APIType"]);
            Assert.Equal("127.0.0.2", audit["IPAddress"]);
            Assert.Equal("http://localhost/api/generic/EMPLOYEES", audit["URL"]);
            Assert.Equal("Ann", (string)JObject.Parse((string)audit["RequestBody"])["name"]);
            Assert.Equal("Successful", audit["Status"]);
            Assert.Equal("select * from Employee", audit["CustomSQLString"]);
            Assert.True((DateTime)audit["EffectiveDate"] > DateTime.Now.AddMinutes(-1));
        }

        [Fact]
        public void ApiAuditLogFilter_LooksUpTheGenericGetByCodeAndApiKey_AndRecordsAFailedCall()
        {
            // Only the code matches; the random key differs from the signed-in one, so the lookup
            // fails and its error text is stored in CustomSQLString.
            VIPStore.Add("GenericGetAPI", new { GenericGetAPIID = 1, Code = "EMPLOYEES", APIKeyID = Guid.NewGuid(), CustomSQLString = "select * from Employee" });

            // The string null is sent as the raw JSON body, binding data to null.
            _host.Post("api/generic/EMPLOYEES", "null");

            var audit = AuditRecord();
            Assert.Equal("Generic API Code or API Key is not valid!", audit["CustomSQLString"]);
            Assert.Equal("Unsuccessful", audit["Status"]);
            Assert.Equal("Could not retreive IP Address", audit["IPAddress"]);
        }

        [Fact]
        public void ApiAuditLogFilter_RecordsEachCallOnItsOwnOutcome()
        {
            _host.Post("api/audited", new { name = "Ann" });
            _host.Post("api/audited", "null");
            _host.Post("api/audited", new { name = "Bob" });

            var statuses = VIPStore.Rows("APIAuditLog").Select(r => r["Status"]).ToList();
            // Each call gets its own record, in call order; the POST audit writes OK where the
            // generic one writes Successful.
            Assert.Equal(new object[] { "OK", "Unsuccessful", "OK" }, statuses);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void LoggingFilter_LogsRequestAndResponseUnlessLoggingIsOff(bool disabled)
        {
            LoggingHelper.DisableLoggingFilter = disabled;

            _host.Get("api/logged");

            // The request line with its status appears only while logging is on.
            Assert.Equal(!disabled, _log.Text.Contains("GET http://localhost/api/logged -> 200 OK"));
        }

        [Fact]
        public void RefreshCacheFilter_RefreshesChangedListsBeforeTheAction_AndLogsWhatItDid()
        {
            // LastUpdated set to now marks JobGradeList as changed, so the first call refreshes
            // it.
            VIPStore.Add("CacheUpdate", new { ListName = "JobGradeList", LastUpdated = DateTime.Now });

            _host.Get("api/cached");
            var first = _log.Text;
            _host.Get("api/cached");
            // Keeps only what the second call logged; with nothing changed since the first
            // refresh, it logs no cache refresh.
            var second = _log.Text.Substring(first.Length);

            Assert.Contains("Cache Refreshed on call - http://localhost/api/cached", first);
            Assert.Contains("Refreshed List: JobGradeList", first);
            Assert.Contains("Cache Refresh took less than 5 seconds", first);
            Assert.DoesNotContain("Cache Refresh", second);
        }
    }
}
