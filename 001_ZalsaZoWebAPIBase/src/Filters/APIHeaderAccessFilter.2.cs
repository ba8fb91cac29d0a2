/*
 * Turns the one-letter access code given at construction into the call security type that this
 * filter reports to its inherited security logic. The code is stored once and is read on every
 * GetCallType call.
 */
using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class APIHeaderAccessFilter : SecurityBaseActionFilter
    {
        /// <summary>
        /// The constructor always overwrites this value. A null code matches no branch, so it
        /// yields Undefined.
        /// </summary>
        private string _accessType = string.Empty;

        public APIHeaderAccessFilter(string AccessType)
        {
            this._accessType = AccessType;
        }

        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            // Matching is exact and case-sensitive, so "c", "CV" or any unlisted letter returns
            // Undefined. For example, "P" yields APIHeaderAccessPost.
            if (_accessType == "C")
                return SecurityCommon.CallSecurityType.APIHeaderAccessControl;
            else if (_accessType == "V")
                return SecurityCommon.CallSecurityType.APIHeaderAccessView;
            else if (_accessType == "P")
                return SecurityCommon.CallSecurityType.APIHeaderAccessPost;
            else if (_accessType == "G")
                return SecurityCommon.CallSecurityType.APIHeaderAccessGet;
            else if (_accessType == "O") // OAuth2
                return SecurityCommon.CallSecurityType.APIHeaderAccessOAuth2;
            else if (_accessType == "U")
                return SecurityCommon.CallSecurityType.APIHeaderAccessPut;
            else if (_accessType == "E")
                return SecurityCommon.CallSecurityType.APIHeaderAccessPatch;
            else if (_accessType == "D")
                return SecurityCommon.CallSecurityType.APIHeaderAccessDelete;
            else
                return SecurityCommon.CallSecurityType.Undefined;

        }
    }
}
