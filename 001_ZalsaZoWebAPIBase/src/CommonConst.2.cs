/*
 * Holds string constants shared across the web API: the cookie name, the authentication type, and,
 * in PeopleClaims, the claim-type keys. The parameter bindings use these keys to look up per-user
 * values in the request properties.
 */
namespace ZalsaZo.WebAPI.Base
{
    /// <summary>
    /// Class containing constants for the Webapi app, mainly the claims used within people webapi projects for impersonation
    /// </summary>
    public static class CommonConst
    {
        /// <summary>
        /// name of the people cookie
        /// </summary>
        public const string CookieName = "PeopleEssUser";
        public const string AuthenticationType = "Bearer";

        /// <summary>
        /// The bindings match these keys exactly as written, including case, when they read
        /// request.Properties. For example, KeepAlive and PortalType end in camel-case segments
        /// while most others are lower case, so a value stored under a differently cased key is not
        /// found.
        /// </summary>
        public static class PeopleClaims
        {
            public const string LoggedOnVIPUserID = "http://www.sage.com/identity/vipuserid";
            public const string LoggedOnEntityID = "http://www.sage.com/identity/loggedonentityid";
            public const string ImpersonatedEmployeeID = "http://www.sage.com/identity/impersonatedemployeeid";
            public const string ImpersonatedEntityID = "http://www.sage.com/identity/impersonatedentityid";
            public const string ImpersonatedCompanyRuleID = "http://www.sage.com/identity/impersonatedcompanyruleid";
            public const string SecurityProfileID = "http://www.sage.com/identity/securityprofileid";
            public const string ThirdPartyValue = "http://www.sage.com/identity/thirdpartyvalue";
            public const string KeepAlive = "http://www.sage.com/identity/keepAlive";
            public const string PortalType = "http://www.sage.com/identity/portalType";
            public const string Language = "http://www.sage.com/identity/language";
            public const string DeviceID = "http://www.sage.com/identity/deviceID";
            public const string TokenID = "http://www.sage.com/identity/tokenID";
            public const string APIKey = "http://www.sage.com/identity/apikey";
            public const string AccessCode = "http://www.sage.com/identity/accessCode";
        }
    }
}
