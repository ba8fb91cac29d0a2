/*
 * After an action runs, writes one APIAuditLog record of the call: the API key from the request
 * properties, the type code given to the filter, the client IP, the full URL, the action's "data"
 * argument and a status. For the GENERICGET type it also records custom SQL text looked up by the
 * last URL segment. The status starts from the constructor's success value, and a "success" key in
 * the response JSON overrides it. The record is saved before the base handler runs.
 */
using Newtonsoft.Json.Linq;
using Sage.DataPortal.BaseLib.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using VIP.Base.BaseBO.API;
using VIP.Base.BaseCsla;
using VIP.Base.BaseWebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class ApiAuditLogFilter : ActionFilterAttribute
    {
        public string APIHeaderTypeCode { get; set; }
        public string Success { get; set; }

        /// <summary>
        /// Leaves Success empty, so unless the response JSON carries a success key the status falls
        /// back to the HTTP status code.
        /// </summary>
        public ApiAuditLogFilter(string ApiHeaderTypeCode)
        {
            this.APIHeaderTypeCode = ApiHeaderTypeCode;
            this.Success = "";
        }

        public ApiAuditLogFilter(string ApiHeaderTypeCode, string success)
        {
            this.APIHeaderTypeCode = ApiHeaderTypeCode;
            this.Success = success;
        }

        public override Task OnActionExecutedAsync(HttpActionExecutedContext actionExecutedContext, CancellationToken cancellationToken)
        {
            APIAuditLog apiAuditLog = new APIAuditLog();
            object apiKeyCSsla;
            string apiKey = string.Empty;
            // The key stays empty when the apikey request property is absent.
            actionExecutedContext.Request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out apiKeyCSsla);
            if(apiKeyCSsla != null)
            {
                apiKey = apiKeyCSsla.ToString();
            }

            CustomQueryConditions customQueryConditions = new CustomQueryConditions();
            string codeURl = actionExecutedContext.Request.RequestUri.Segments.LastOrDefault();
            string sqlWhere = string.Format("(Code = '{0}' and APIKeyID = '{1}' )", codeURl.ToString().Replace("'", "''"), apiKey.Replace("'", "''"));
            customQueryConditions.SQLWhere = sqlWhere;

            string customSQLStringAPI = "";
            // Exact, case-sensitive match; for any other type CustomSQLString is saved empty. E.g.
            // a URL ending in /EMPLIST looks up code EMPLIST.
            if (APIHeaderTypeCode == "GENERICGET")
            {
                var obGenericGetAPI = VIP.Base.BaseBO.API.StaticCSLAObjects.GenericGetAPIParameters.GetByCode(codeURl);


                if (obGenericGetAPI != null)
                {
                    customSQLStringAPI = obGenericGetAPI.CustomSQLString;
                }
                else
                {
                    customSQLStringAPI = "Generic API Code or API Key is not valid!";
                }
            }


            string ipAddress = "";
            // Any failure to get the client IP is replaced by a fixed message, so the audit record
            // is still written.
            try
            {
                ipAddress = LoggingHelper.GetClientIp(actionExecutedContext.Request);           
            }
            catch (Exception e)
            {
                ipAddress = "Could not retreive IP Address";
            }

            apiAuditLog.APIKeyID = Guid.Parse(apiKey);
            apiAuditLog.APIType = APIHeaderTypeCode;
            apiAuditLog.IPAddress = ipAddress;
            apiAuditLog.URL = actionExecutedContext.Request.RequestUri.AbsoluteUri;

            // Only an argument named exactly "data" is logged, as its ToString text; with no such
            // argument RequestBody is not assigned.
            foreach (KeyValuePair<String, Object> item in actionExecutedContext.ActionContext.ActionArguments)
            {
                if (item.Key == "data")
                {
                    apiAuditLog.RequestBody = item.Value != null ?  item.Value.ToString() : null;
                }
            }

            string success = Success;
            try
            {
                // A top-level "success" key in any letter case sets success; if the key repeats,
                // the last one wins.
                foreach (var item in JObject.Parse(GetBodyFromRequest(actionExecutedContext)))
                    {
                    if (item.Key.ToUpper() == "SUCCESS")
                    {
                        success = item.Value.ToString();
                    }
                }
            }
            catch (Exception)
            {
                // Any failure while reading or parsing, such as an empty body or one that is not a
                // JSON object, forces "FALSE" and replaces the constructor value.
                success = "FALSE";
            }

            // E.g. a body {"success": true} yields "True", so Status is "Successful"; "false" or
            // "no" give "Unsuccessful"; an empty value gives the status code name such as "OK", or
            // an empty string when there is no response.
            if (String.IsNullOrEmpty(success)) {

                if (actionExecutedContext.Response != null)
                {
                    apiAuditLog.Status = actionExecutedContext.Response.StatusCode.ToString();
                } else
                {
                    apiAuditLog.Status = "";
                }
                
            }
            else if (success.ToUpper() == "TRUE")
            {
                apiAuditLog.Status = "Successful";
            }
            else
            {
                apiAuditLog.Status = "Unsuccessful";
            }

            apiAuditLog.CustomSQLString = customSQLStringAPI;
            // EffectiveDate uses the server's local time.
            apiAuditLog.EffectiveDate = DateTime.Now;
            apiAuditLog.Save();

            return base.OnActionExecutedAsync(actionExecutedContext, cancellationToken);
        }

        public string HostName2IP(string hostname)
        {
            IPAddress[] ip = System.Net.Dns.Resolve(hostname).AddressList;
            StringBuilder sb = new StringBuilder();
            sb.Append(ip.FirstOrDefault().ToString());
            return sb.ToString();
        }


        /// <summary>
        /// Rewinds the request content stream when it can seek, then returns the response content
        /// read as a string, blocking on both async reads.
        /// </summary>
        private String GetBodyFromRequest(HttpActionExecutedContext context)
        {
            String bodyString = "";

            using (Stream stream = context.Request.Content.ReadAsStreamAsync().Result)
            {
                if (stream.CanSeek)
                {
                    stream.Position = 0;
                }

                bodyString = context.Response.Content.ReadAsStringAsync().Result;
            }

            return bodyString;
        }

    }
}
