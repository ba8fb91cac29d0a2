/*
 * Binds the password-change parameter by reading the request body as JSON, taking its VIPUserID
 * and loading that user's employee IDs. When employees are found, a ChangePasswordEmployeeModel
 * holding their IDs becomes the action argument and is also stored in the request properties under
 * ChangePasswordEmployeeModel.ModelName for later stages. A missing model, a user ID of zero or
 * below, or an empty lookup result sets a 404 response instead, and Web API returns that response
 * in place of running the action.
 */
using Newtonsoft.Json;
using Sage.Base.WebAPI.Security.Models;
using ZalsaZo.API.Security;
using ZalsaZo.WebAPI.Base.Models;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;
using VIP.Base.Localizer;

namespace ZalsaZo.WebAPI.Base.Bindings
{
    /// <summary>
    /// Resolver to build the employee list of the VIP user given in the password change request body
    /// </summary>
    public class ChangePasswordParameterBinding : HttpParameterBinding
    {
        /// <summary>
        /// .ctor
        /// </summary>
        public ChangePasswordParameterBinding(HttpParameterDescriptor descriptor): base(descriptor){}

        public override async Task ExecuteBindingAsync(ModelMetadataProvider metadataProvider, HttpActionContext actionContext, CancellationToken cancellationToken)
        {
            HttpRequestMessage request = actionContext.Request;
            string json = await actionContext.Request.Content.ReadAsStringAsync();
            ChangePasswordModel model = JsonConvert.DeserializeObject<ChangePasswordModel>(json);
            // A null model or a null VIPUserID falls back to -1, so an empty body and a body of
            // {"VIPUserID":0} both reach the 404 branch below.
            int userID = model?.VIPUserID ?? -1;
            if (model == null || userID <= 0)
            {
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.NotFound) { Content = new StringContent(VIPResLocalizer.Web.Common.ToBuildUpAPasswordChangeYouNeedAVIPUserI) };
                return;
            }

            // Gives the parameter a defined null value before the lookup, so the empty-result 404
            // path leaves null bound.
            actionContext.ActionArguments[Descriptor.ParameterName] = null;

            var iData = new iGetUserEmployeeIDs(userID);
            var results = await oGetUserEmployeeIDsList.GetoGetUserEmployeeIDsListAsync(iData, false);

            if (results.Any())
            {
                ChangePasswordEmployeeModel changePasswordEmployeeModel = new ChangePasswordEmployeeModel()
                {
                    EmployeeList = results.Select(item => item.EmployeeID).ToList()
                };

                actionContext.ActionArguments[Descriptor.ParameterName] = changePasswordEmployeeModel;
                // Properties.Add throws on an existing key, so any earlier entry under this name
                // is removed first.
                if (actionContext.Request.Properties.ContainsKey(ChangePasswordEmployeeModel.ModelName))
                {
                    actionContext.Request.Properties.Remove(ChangePasswordEmployeeModel.ModelName);
                }

                actionContext.Request.Properties.Add(ChangePasswordEmployeeModel.ModelName, changePasswordEmployeeModel);
            }
            else
            {
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.NotFound);
            }
        }
    }
}
