using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Security.Claims;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Dependencies;
using System.Web.Http.Dispatcher;
using Newtonsoft.Json;
using Sage.Base.WebAPI.Security.Services;
using VIP.Base.BaseBO.Security.Principle;
using ZalsaZo.WebAPI.Base.Helpers;
using ZalsaZo.WebAPI.Base.Services;

namespace ZalsaZo.Tests
{
    /// <summary>
    /// The host's part for the 001 tests, in memory: Web API with attribute routes (plus
    /// "api/{controller}/{action}") over the given controllers only, CheckSecurityService
    /// registered as ICheckSecurityService, and a signed-in identity whose CookieClaims claims are
    /// put on each request (principal on the request context, claims in request.Properties,
    /// numbers as int).
    /// </summary>
    public sealed class TestHost : IDisposable
    {
        private readonly HttpServer _server;
        private readonly HttpClient _client;
        private readonly Dictionary<Type, Func<object>> _services = new Dictionary<Type, Func<object>>();

        public HttpConfiguration Config { get; }

        /// <summary>The signed-in principal; null means not signed in.</summary>
        public ClaimsPrincipal User { get; private set; }

        /// <summary>What is copied into request.Properties on each request; tests may change it after SignIn.</summary>
        public Dictionary<string, object> Properties { get; } = new Dictionary<string, object>();

        public TestHost(params Type[] controllers)
        {
            Config = new HttpConfiguration { IncludeErrorDetailPolicy = IncludeErrorDetailPolicy.Always };
            Config.Services.Replace(typeof(IHttpControllerTypeResolver), new ControllerTypes(controllers));
            Config.MapHttpAttributeRoutes();
            Config.Routes.MapHttpRoute("Default", "api/{controller}/{action}");
            Config.DependencyResolver = new Resolver(_services);
            Config.MessageHandlers.Add(new SignInHandler(this));
            // Web API answers with a response that a parameter binding sets only once an action
            // filter runs; a host of this base has global filters (logging, cache refresh).
            Config.Filters.Add(new HostFilter());

            // The project's security check, as the host registers it.
            Register<ICheckSecurityService>(() => new CheckSecurityService());

            Config.EnsureInitialized();
            _server = new HttpServer(Config);
            _client = new HttpClient(_server) { BaseAddress = new Uri("http://localhost/") };
        }

        public void Register<T>(Func<object> factory) => _services[typeof(T)] = factory;

        /// <summary>Signs the identity in with the claims CookieClaims.Claims makes from these values.</summary>
        public ClaimsPrincipal SignIn(VIPIdentity identity, int impersonatedEmployeeID = -1, Guid? tokenID = null,
            int? impersonatedEntityID = null, int? impersonatedCompanyRuleID = null, string thirdPartyValue = null,
            bool keepAlive = false, string portalType = "SS", int? languageTypeID = null, int? deviceID = null,
            Guid? apiKey = null, string accessCode = null)
        {
            var claims = CookieClaims.Claims(identity, impersonatedEmployeeID, tokenID, impersonatedEntityID,
                impersonatedCompanyRuleID, thirdPartyValue, keepAlive, portalType, languageTypeID, deviceID, apiKey, accessCode).ToList();
            User = new ClaimsPrincipal(new ClaimsIdentity(claims, ZalsaZo.WebAPI.Base.CommonConst.AuthenticationType));
            Properties.Clear();
            foreach (var claim in claims)
            {
                Properties[claim.Type] = int.TryParse(claim.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number)
                    ? (object)number
                    : claim.Value;
            }
            return User;
        }

        /// <summary>A plain signed-in identity: user, entity and name.</summary>
        public static VIPIdentity Identity(int vipUserID = 7, int genEntityID = 100) =>
            new VIPIdentity { VIPUserID = vipUserID, GenEntityID = genEntityID, SecurityProfileID = 1, Name = "user" + vipUserID };

        public void SignOut()
        {
            User = null;
            Properties.Clear();
        }

        /// <summary>Headers put on each request (e.g. X-Forwarded-For, the caller's address behind a proxy).</summary>
        public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>();

        public HttpResponseMessage Send(HttpMethod method, string url, object body = null)
        {
            var request = new HttpRequestMessage(method, url);
            foreach (var header in Headers)
            {
                request.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            if (body != null)
            {
                request.Content = new StringContent(body as string ?? JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            }
            return _client.SendAsync(request).Result;
        }

        public HttpResponseMessage Get(string url) => Send(HttpMethod.Get, url);

        public HttpResponseMessage Post(string url, object body) => Send(HttpMethod.Post, url, body);

        public static string Text(HttpResponseMessage response) =>
            response.Content == null ? "" : response.Content.ReadAsStringAsync().Result;

        public void Dispose()
        {
            _client.Dispose();
            _server.Dispose();
        }

        private sealed class SignInHandler : DelegatingHandler
        {
            private readonly TestHost _host;

            public SignInHandler(TestHost host) { _host = host; }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                if (_host.User != null)
                {
                    request.GetRequestContext().Principal = _host.User;
                    foreach (var pair in _host.Properties)
                    {
                        request.Properties[pair.Key] = pair.Value;
                    }
                }
                return base.SendAsync(request, cancellationToken);
            }
        }

        private sealed class HostFilter : System.Web.Http.Filters.ActionFilterAttribute
        {
        }

        private sealed class ControllerTypes : IHttpControllerTypeResolver
        {
            private readonly ICollection<Type> _types;

            public ControllerTypes(Type[] types) { _types = types; }

            public ICollection<Type> GetControllerTypes(IAssembliesResolver assembliesResolver) => _types;
        }

        private sealed class Resolver : IDependencyResolver
        {
            private readonly Dictionary<Type, Func<object>> _services;

            public Resolver(Dictionary<Type, Func<object>> services) { _services = services; }

            public IDependencyScope BeginScope() => this;

            public object GetService(Type serviceType) =>
                _services.TryGetValue(serviceType, out var factory) ? factory() : null;

            public IEnumerable<object> GetServices(Type serviceType) =>
                _services.TryGetValue(serviceType, out var factory) ? new[] { factory() } : Enumerable.Empty<object>();

            public void Dispose() { }
        }
    }
}
