/*
 * Builds the fixed set of identity claims for a signed-in user and reads values back from a
 * ClaimsPrincipal. Claims yields sixteen claims from the identity plus optional impersonation,
 * portal, language, device, token, API key and access-code values, putting defaults in place of
 * missing ones. GetProperty, FindClaim and FindFirstValue recover those values as an int, a string
 * or another convertible type.
 */
using System.Collections.Generic;
using System;
using System.Globalization;
using System.Security.Claims;
using System.Security;

namespace ZalsaZo.WebAPI.Base.Helpers
{
    public static class CookieClaims
    {
        /// <summary>
        /// An iterator: nothing runs until it is enumerated. Each enumeration reads identity again
        /// and, when TokenID is null, creates a new random token ID, so enumerate it once and keep
        /// the result.
        /// </summary>
        public static IEnumerable<Claim> Claims(VIP.Base.BaseBO.Security.Principle.VIPIdentity identity, int impersonatedEmployeeID, Guid? TokenID, int? impersonatedEntityID = null, int? impersonatedCompanyRuleID = null, string thirdPartyValue = null, bool keepAlive = false, string portalType = "SS", int? languageTypeID = null, int? deviceID = null, Guid? APIKey = null, string AccessCode = null)
        {
            string thirdPartyValueS = "";
            // A null or empty thirdPartyValue becomes an empty claim value.
            if(!string.IsNullOrEmpty(thirdPartyValue))
            {
                try
                {
                    thirdPartyValueS = thirdPartyValue;
                }
                catch { }
            }

            yield return new Claim("http://www.sage.com/identity/vipuserid", identity.VIPUserID.ToString(CultureInfo.InvariantCulture));
            yield return new Claim("http://www.sage.com/identity/loggedonentityid", identity.GenEntityID.ToString(CultureInfo.InvariantCulture));
            // A null impersonatedEntityID falls back to the logged-on entity ID; a null company
            // rule becomes "0", and a null language or device becomes an empty string.
            yield return new Claim("http://www.sage.com/identity/impersonatedentityid", impersonatedEntityID != null ? impersonatedEntityID.ToString() : identity.GenEntityID.ToString(CultureInfo.InvariantCulture));
            yield return new Claim("http://www.sage.com/identity/securityprofileid", identity.SecurityProfileID.ToString(CultureInfo.InvariantCulture));
            yield return new Claim("http://www.sage.com/identity/impersonatedemployeeid", impersonatedEmployeeID.ToString(CultureInfo.InvariantCulture));
            yield return new Claim("http://www.sage.com/identity/impersonatedcompanyruleid", impersonatedCompanyRuleID != null ? impersonatedCompanyRuleID.ToString() : "0");
            yield return new Claim("http://www.sage.com/identity/thirdpartyvalue", thirdPartyValueS);
            yield return new Claim("http://www.sage.com/identity/keepAlive", keepAlive.ToString(CultureInfo.InvariantCulture));
            yield return new Claim(ClaimTypes.Name, identity.Name);
            yield return new Claim(ClaimTypes.Role, identity.GetRoleString().ToString(CultureInfo.InvariantCulture));
            yield return new Claim("http://www.sage.com/identity/portalType", portalType);
            yield return new Claim("http://www.sage.com/identity/language", languageTypeID != null ? languageTypeID.Value.ToString(CultureInfo.InvariantCulture) : "");
            yield return new Claim("http://www.sage.com/identity/deviceID", deviceID != null ? deviceID.Value.ToString(CultureInfo.InvariantCulture) : "");
            yield return new Claim("http://www.sage.com/identity/tokenID", TokenID != null ? TokenID.Value.ToString() : System.Guid.NewGuid().ToString());
            yield return new Claim("http://www.sage.com/identity/apikey", APIKey != null ? APIKey.Value.ToString() : string.Empty);
            yield return new Claim("http://www.sage.com/identity/accessCode", !string.IsNullOrEmpty(AccessCode) ? AccessCode : string.Empty);
        }

        /// <summary>
        /// Parses the first claim of that type with NumberStyles.None, so only plain digits pass:
        /// "42" gives 42, while "-1", " 42", an empty value, a value above int.MaxValue or a
        /// missing claim throws SecurityException.
        /// </summary>
        public static int GetProperty(ClaimsPrincipal principal, string name)
        {
            int value;
            if (int.TryParse(principal.FindFirst(name)?.Value, NumberStyles.None, CultureInfo.InvariantCulture, out value)) return value;
            throw new SecurityException(ZalsaZo.WebAPI.Base.Properties.Resources.InvalidToken);
        }

        /// <summary>
        /// Returns an empty string, never null, when the claim is absent.
        /// </summary>
        public static string FindClaim(this ClaimsPrincipal principal, string claimType)
        {
            if (principal == null) throw new ArgumentNullException("principal");
            var claim = principal.FindFirst(claimType);
            return claim != null ? claim.Value : string.Empty;
        }

        /// <summary>
        /// Converts the claim text with invariant culture, and any failure returns defaultValue.
        /// E.g. for int, a missing or empty claim gives "", which fails to convert, so defaultValue
        /// comes back; for string the result is "".
        /// </summary>
        public static T FindFirstValue<T>(this ClaimsPrincipal principal, string claimType, T defaultValue = default(T)) where T : IConvertible
        {
            if (principal == null)
                throw new ArgumentNullException("principal");

            var claim = FindClaim(principal, claimType);
            try
            {
                return (claim == null) ? default(T) : (T)Convert.ChangeType(claim, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }
    }    
}
