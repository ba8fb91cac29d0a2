using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Dependencies;
using Newtonsoft.Json;
using Sage.Base.WebAPI.Security.Services;
using VIP.Base.BaseBO.Security.Principle;
using VIP.Base.BaseCsla;
using VIP.Base.BaseCsla.Authentication;
using ZalsaZo.DalmeNia.Factories;
using ZalsaZo.WebAPI.Base;
using ZalsaZo.WebAPI.Base.Attributes;
using ZalsaZo.WebAPI.Base.Filters;
using ZalsaZo.WebAPI.Base.Helpers;
using ZalsaZo.WebAPI.Base.Services;

namespace ZalsaZo.Example
{
    /// <summary>One small controller: the binding attributes fill its parameters, the filter guards it.</summary>
    public class PayslipController : ApiController
    {
        [HttpGet, Route("api/payslip/{employeeID}"), PayslipSecurityFilter]
        public string Get([TokenID] Guid tokenID, [LoggedOnVIPUser] int vipUserID, [ImpersonatedEmployee] int impersonatedEmployeeID, int employeeID)
        {
            return string.Format("Payslip of employee {0}, asked by user {1} (employee {2}, token {3})", employeeID, vipUserID, impersonatedEmployeeID, tokenID);
        }
    }

    /// <summary>
    /// Does the host's part for both libraries, in memory: Web API with the project's security service, a
    /// signed-in identity on each request, two requests; then a 002 factory on JSON.
    /// </summary>
    internal static class Program
    {
        private static int Main()
        {
            // The ERP's rows (the stand-in's store): user 7 is entity 100 with employee 10; employee 20
            // (entity 200) reports to employee 10, who may see its payslips; employee 30 does not.
            var identity = new VIPIdentity { VIPUserID = 7, GenEntityID = 100, SecurityProfileID = 1, Name = "manager" };
            StaticAuth.Identity = identity;
            VIPStore.Add("oGetEntityESSEmployeeIDs", new { GenEntityID = 100, EmployeeID = 10 });
            VIPStore.Add("oGetEmployeeReportsTo", new { VIPUserID = 7, ReportsToEmployeeID = 10, EmployeeID = 20, GenEntityID = 200, ViewPayslip = true });
            VIPStore.Add(StaticAuth.GetSecurityView(), new { EmployeeID = 20, ImpersonatedGenEntityID = 100, ImpersonatedVIPUserID = 7 });

            // Sign-in: the claims that CookieClaims makes, on each request.
            var claims = CookieClaims.Claims(identity, 10, Guid.NewGuid()).ToList();

            var config = new HttpConfiguration();
            config.MapHttpAttributeRoutes();
            config.DependencyResolver = new Services();
            config.Filters.Add(new LoggingFilter());
            config.MessageHandlers.Add(new SignIn(claims));

            Console.WriteLine("== 001: Web API in memory, security by CheckSecurityService ==");
            using (var server = new HttpServer(config))
            using (var client = new HttpClient(server))
            {
                foreach (var url in new[] { "http://localhost/api/payslip/20", "http://localhost/api/payslip/30" })
                {
                    var response = client.GetAsync(url).Result;
                    Console.WriteLine("GET {0} -> {1} {2}: {3}", url, (int)response.StatusCode, response.StatusCode, response.Content.ReadAsStringAsync().Result);
                }
            }

            Console.WriteLine("== 002: JobTitleFactory on JSON ==");
            var factory = new JobTitleFactory();
            var created = factory.createJobTitle("{\"JobTitleList\":[{\"Code\":\"DEV\",\"ShortDescription\":\"Developer\"},{\"Code\":\"QA\",\"ShortDescription\":\"Tester\",\"Status\":\"I\"}]}").Result;
            foreach (var result in created)
            {
                Console.WriteLine("createJobTitle: {0} - {1}", result.Success, result.Message);
            }
            var titles = factory.getJobTitles("").Result;
            Console.WriteLine("getJobTitles: {0}", JsonConvert.SerializeObject(titles.Data));
            return 0;
        }

        /// <summary>The host's services: the project's security check as ICheckSecurityService.</summary>
        private sealed class Services : IDependencyResolver
        {
            public IDependencyScope BeginScope() => this;

            public object GetService(Type serviceType) =>
                serviceType == typeof(ICheckSecurityService) ? new CheckSecurityService() : null;

            public IEnumerable<object> GetServices(Type serviceType) => Enumerable.Empty<object>();

            public void Dispose() { }
        }

        /// <summary>Puts the signed-in principal on each request, and its claims in request.Properties (numbers as int).</summary>
        private sealed class SignIn : DelegatingHandler
        {
            private readonly List<Claim> _claims;

            public SignIn(List<Claim> claims) { _claims = claims; }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                request.GetRequestContext().Principal = new ClaimsPrincipal(new ClaimsIdentity(_claims, CommonConst.AuthenticationType));
                foreach (var claim in _claims)
                {
                    request.Properties[claim.Type] = int.TryParse(claim.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number) ? (object)number : claim.Value;
                }
                return base.SendAsync(request, cancellationToken);
            }
        }
    }
}
