/*
 * Turns a one-letter access code, given once at construction, into the call security type that
 * this SecurityBaseActionFilter subclass reports from GetCallType.
 */
using Sage.Base.WebAPI.Security;
using System;
using System.Web.Http.Controllers;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class APIHeaderAccessFilter : SecurityBaseActionFilter
    {
        /// <summary>
        /// Holds the code passed to the constructor; the constructor always replaces the initial
        /// empty string, with null if null is passed.
        /// </summary>
        private string _accessType = String.Empty;

        public APIHeaderAccessFilter(string AccessType)
        {
            _accessType = AccessType;
        }

        /// <summary>
        /// Compares the code case-sensitively against eight letters and returns the matching type,
        /// e.g. "V" gives OperationHIEMView and "E" gives WebAPIPerformanceAddEmployee; a
        /// lower-case letter, null, empty or any other code falls through to NoClaim.
        /// </summary>
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            if (_accessType == "C")
            {
                return SecurityCommon.CallSecurityType.OperationHIEMCreate;
            }
            else if (_accessType == "V")
            {
                return SecurityCommon.CallSecurityType.OperationHIEMView;
            }
            else if (_accessType == "P")
            {
                return SecurityCommon.CallSecurityType.OperationHIEMPatch;
            }
            else if (_accessType == "G")
            {
                return SecurityCommon.CallSecurityType.OperationHIEMGenericGet;
            }
            else if (_accessType == "O")
            {
                return SecurityCommon.CallSecurityType.OperationHIEMViewCTT;
            }
            else if (_accessType == "U")
            {
                return SecurityCommon.CallSecurityType.OperationHIEMUpdateCTT;
            }
            else if (_accessType == "E")
            {
                return SecurityCommon.CallSecurityType.WebAPIPerformanceAddEmployee;
            }
            else if (_accessType == "D")
            {
                return SecurityCommon.CallSecurityType.OperationHIEMDocumentManagement;
            }

            return SecurityCommon.CallSecurityType.NoClaim;
        }
    }
}
