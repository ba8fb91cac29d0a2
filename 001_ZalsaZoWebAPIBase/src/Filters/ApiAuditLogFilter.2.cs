/*
 * Writes one audit record after each action it decorates runs. The record holds the API key, the
 * type code, the client IP, the full URL, the action's data argument, an outcome status and, for
 * GENERICGET calls, the custom SQL text stored for the endpoint. The outcome comes from a Success
 * field in the response JSON; if none is found it falls back to the constructor value, and then to
 * the HTTP status code name. The record is saved synchronously before control passes to the base
 * filter.
 */
using System.Web.Http.Filters;
using System.Net;
using System.Threading.Tasks;
using System.Threading;
using System.Web.Http.Controllers;
using VIP.Base.BaseBO.API;
using VIP.Base.BaseCsla;
using System.Linq;
using System;
using System.Text;
using Sage.DataPortal.BaseLib.Logging;
using Newtonsoft.Json.Linq;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class ApiAuditLogFilter : ActionFilterAttribute
    {
        /// <summary>
        /// Type code stored on the record. The value GENERICGET also triggers the custom SQL
        /// lookup.
        /// </summary>
        public string APIHeaderTypeCode { get; set; }
        /// <summary>
        /// Default outcome used when the response JSON has no Success key. The one-argument
        /// constructor leaves it empty.
        /// </summary>
        public string Success { get; set; }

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
            APIAuditLog auditLog = new APIAuditLog();
            string success = this.Success;

            object APIKeyID;
            string APIkeyString = string.Empty;
            // Reads the API key from the request properties if it is present; otherwise the key
            // string stays empty.
            actionExecutedContext.Request.Properties.TryGetValue("http://www.sage.com/identity/apikey", out APIKeyID);
            if (APIKeyID != null)
                APIkeyString = APIKeyID.ToString();

            // get the generic URL so we can look up the custom SQL string
            CustomQueryConditions objCQC = new CustomQueryConditions();
            // The endpoint code is the last URI segment. For example, /api/generic/ABC gives ABC,
            // while a trailing slash gives ABC/, which matches no row.
            string code = actionExecutedContext.Request.RequestUri.Segments.LastOrDefault();

            // Doubling single quotes keeps each value inside its quoted literal, so a code of a'b
            // becomes 'a''b'.
            string where = $"(Code = '{code.ToString().Replace("'", "''")}' and APIKeyID = '{APIkeyString.Replace("'", "''")}' )";
            objCQC.SQLWhere = where;

            // lookup the custom sql string
            string customSQLString = "";
            // Only GENERICGET queries the generic API list; for other types the SQL text stays
            // empty. When no row matches the code and key, a message is stored in place of the SQL
            // text.
            if (this.APIHeaderTypeCode == "GENERICGET")
            {
                GenericGetAPIList list = GenericGetAPIList.GetCustom(objCQC);
                if (list.Count > 0)
                {
                    customSQLString = list.FirstOrDefault().CustomSQLString;
                }
                else
                {
                    customSQLString = "Generic API Code or API Key is not valid!";
                }
            }
            // get the IPaddress
            string IPAddress = "";
            // A failure to read the client IP does not stop the audit; placeholder text is logged
            // instead.
            try
            {
                IPAddress = LoggingHelper.GetClientIp(actionExecutedContext.Request);
            }
            catch (Exception e)
            {
                IPAddress = "Could not retreive IP Address";
            }

            // The key string must be a GUID. Guid.Parse throws when no key was found, and then
            // nothing is saved.
            auditLog.APIKeyID = Guid.Parse(APIkeyString);
            auditLog.APIType = APIHeaderTypeCode;
            auditLog.IPAddress = IPAddress;
            auditLog.URL = actionExecutedContext.Request.RequestUri.AbsoluteUri;
            // Only an action argument named data is recorded, using its ToString text.
            foreach (var item in actionExecutedContext.ActionContext.ActionArguments)
            {
                if (item.Key == "data")
                {
                    auditLog.RequestBody = item.Value != null ? item.Value.ToString() : null;
                }
            }

            // get the success
            try
            {
                // The key match is case-insensitive and the last Success key wins, so {"success":
                // true} yields True. Any read or parse error, including a body that is not a JSON
                // object, forces FALSE.
                string content = GetBodyFromRequest(actionExecutedContext);
                JObject jsonObject = JObject.Parse(content);

                foreach (var item in jsonObject)
                {
                    if (item.Key.ToUpper() == "SUCCESS")
                    {
                        success = item.Value.ToString();
                    }
                }

            }
            catch (Exception e)
            {
                success = "FALSE";
            }


            // An empty outcome falls back to the status code name, such as OK for 200, or to an
            // empty status when there is no response.
            if (string.IsNullOrEmpty(success))
            {
                if (actionExecutedContext.Response != null)
                {
                    auditLog.Status = actionExecutedContext.Response.StatusCode.ToString();
                }
                else
                {
                    auditLog.Status = "";
                }
            }
            else
            {
                // Any other non-empty value, such as FALSE or 0, gives Unsuccessful.
                if (success.ToUpper() == "TRUE")
                {
                    auditLog.Status = "Successful";
                }
                else
                {
                    auditLog.Status = "Unsuccessful";
                }
            }




            auditLog.CustomSQLString = customSQLString;
            auditLog.EffectiveDate = DateTime.Now;
            // The save is synchronous, so an exception thrown here leaves the method before the
            // base call.
            auditLog.Save();

            return base.OnActionExecutedAsync(actionExecutedContext, cancellationToken);

        }

        /// <summary>
        /// Resolves the host name through DNS and returns the first address as text.
        /// </summary>
        public string HostName2IP(string hostname)
        {
            //Get the IP Address of the user;
            IPHostEntry ipHostEntry = System.Net.Dns.Resolve(hostname);
            IPAddress[] ar = ipHostEntry.AddressList;
            StringBuilder strIP = new StringBuilder();
            strIP.Append(ar.FirstOrDefault().ToString());
            return strIP.ToString();
        }

        /// <summary>
        /// Rewinds the request stream when it is seekable, then returns the response content as
        /// text, blocking on each async read.
        /// </summary>
        private string GetBodyFromRequest(HttpActionExecutedContext context)
        {
            string RequestBodyString;
            using (var stream = context.Request.Content.ReadAsStreamAsync().Result)
            {
                if (stream.CanSeek)
                {
                    stream.Position = 0; //set the request stream position to 0 to start reading from -- incase it was not reset somewhere
                }
                RequestBodyString = context.Response.Content.ReadAsStringAsync().Result;

            }
            return RequestBodyString;

        }

    }
}
