/*
 * Builds the set of claims describing a signed-in identity and reads values back out of a
 * ClaimsPrincipal. Claims yields a fixed sequence of claim type and value pairs, filling in
 * defaults where optional inputs are missing. GetProperty, FindClaim and FindFirstValue recover
 * those values, differing in how they treat a missing or malformed claim. Claims is an iterator,
 * so its body only runs when the result is enumerated.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Security.Claims;
using System;

namespace ZalsaZo.WebAPI.Base.Helpers
{
    public static class CookieClaims
    {
        /// <summary>
        /// Because this is an iterator, a null identity fails only when the sequence is enumerated,
        /// not when Claims is called.
        /// </summary>
        public static IEnumerable<Claim> Claims(VIP.Base.BaseBO.Security.Principle.VIPIdentity identity, int impersonatedEmployeeID, Guid? TokenID, int? impersonatedEntityID = null, int? impersonatedCompanyRuleID = null, string thirdPartyValue = null, bool keepAlive = false, string portalType = "SS", int? languageTypeID = null, int? deviceID = null, Guid? APIKey = null, string AccessCode = null)
        {
            // A null or empty third-party value leaves this claim as an empty string.
            var thirdPartyValueS = "";

            if (!String.IsNullOrEmpty(thirdPartyValue))
            {
                try
                {
                    thirdPartyValueS = thirdPartyValue.ToString(CultureInfo.InvariantCulture);
                }
                catch
                {
                }
            }

            yield return new Claim("http://www.sage.com/identity/vipuserid", identity.VIPUserID.ToString(CultureInfo.InvariantCulture));
            yield return new Claim("http://www.sage.com/identity/loggedonentityid", identity.GenEntityID.ToString(CultureInfo.InvariantCulture));
            // Without an impersonated entity, this claim repeats the logged-on entity id, so both
            // claims carry the same value.
            yield return new Claim("http://www.sage.com/identity/impersonatedentityid", impersonatedEntityID.HasValue ? impersonatedEntityID.ToString() : identity.GenEntityID.ToString(CultureInfo.InvariantCulture));
            yield return new Claim("http://www.sage.com/identity/securityprofileid", identity.SecurityProfileID.ToString(CultureInfo.InvariantCulture));
            yield return new Claim("http://www.sage.com/identity/impersonatedemployeeid", impersonatedEmployeeID.ToString(CultureInfo.InvariantCulture));
            // A missing company rule id becomes "0" rather than an empty string, so GetProperty
            // can still parse it.
            yield return new Claim("http://www.sage.com/identity/impersonatedcompanyruleid", impersonatedCompanyRuleID.HasValue ? impersonatedCompanyRuleID.ToString() : "0");
            yield return new Claim("http://www.sage.com/identity/thirdpartyvalue", thirdPartyValueS);
            yield return new Claim("http://www.sage.com/identity/keepAlive", keepAlive.ToString(CultureInfo.InvariantCulture));
            yield return new Claim(ClaimTypes.Name, identity.Name);
            yield return new Claim(ClaimTypes.Role, identity.GetRoleString().ToString(CultureInfo.InvariantCulture));
            yield return new Claim("http://www.sage.com/identity/portalType", portalType);
            // The language and device claims are empty strings when absent, which GetProperty
            // would reject.
            yield return new Claim("http://www.sage.com/identity/language", languageTypeID.HasValue ? languageTypeID.Value.ToString(CultureInfo.InvariantCulture) : "");
            yield return new Claim("http://www.sage.com/identity/deviceID", deviceID.HasValue ? deviceID.Value.ToString(CultureInfo.InvariantCulture) : "");
            // With no TokenID, a new Guid is made on every enumeration, so enumerating the same
            // result twice gives different token ids.
            yield return new Claim("http://www.sage.com/identity/tokenID", TokenID.HasValue ? TokenID.Value.ToString() : System.Guid.NewGuid().ToString());
            yield return new Claim("http://www.sage.com/identity/apikey", APIKey.HasValue ? APIKey.Value.ToString() : string.Empty);
            yield return new Claim("http://www.sage.com/identity/accessCode", !string.IsNullOrEmpty(AccessCode) ? AccessCode.ToString() : string.Empty);
        }

        public static int GetProperty(ClaimsPrincipal principal, string name)
        {
            int iOut;

            // NumberStyles.None accepts digits only: "42" gives 42, but "-1", " 42" or a missing
            // claim (null) fail the parse.
            if (int.TryParse(principal.FindFirst(name)?.Value, NumberStyles.None, CultureInfo.InvariantCulture, out iOut))
                return iOut;

            // Any missing or non-numeric claim is treated as an invalid token.
            throw new System.Security.SecurityException(ZalsaZo.WebAPI.Base.Properties.Resources.InvalidToken);
        }

        public static string FindClaim(this ClaimsPrincipal principal, string claimType)
        {
            if (principal == null)
                throw new ArgumentNullException("principal");

            var val = principal.FindFirst(claimType);
            // A missing claim is reported as an empty string, not null.
            return val == null ? string.Empty : val.Value;
        }

        public static T FindFirstValue<T>(this ClaimsPrincipal principal, string claimType, T defaultValue = default(T)) where T : IConvertible
        {
            if (principal == null)
                throw new ArgumentNullException("principal");

            string strValue = principal.FindClaim(claimType);

            try
            {
                // Because FindClaim returns an empty string for a missing claim, a numeric T fails
                // to convert and defaultValue is returned, while T of string gets the empty
                // string.
                var value = (strValue == null) ? default(T) : (T)Convert.ChangeType(strValue, typeof(T), CultureInfo.InvariantCulture);
                return value;
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }
    }
}
