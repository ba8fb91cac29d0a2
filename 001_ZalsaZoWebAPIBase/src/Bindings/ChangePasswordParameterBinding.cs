/*
 * Reads the request body as a ChangePasswordModel and replaces it with the employee IDs linked to
 * its user ID. A null model or a user ID of zero or less gives a 404 with a localized message.
 * Otherwise the awaited lookup's employee IDs are wrapped in a ChangePasswordEmployeeModel. That
 * model becomes the action argument and is also stored as a request property under its ModelName.
 * An empty lookup result gives a bare 404.
 */
using Newtonsoft.Json;
using Sage.Base.WebAPI.Security.Models;
using ZalsaZo.API.Security;
using ZalsaZo.WebAPI.Base.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;
using VIP.Base.Localizer;

namespace ZalsaZo.WebAPI.Base.Bindings
{
    public class ChangePasswordParameterBinding : HttpParameterBinding
    {
        public ChangePasswordParameterBinding(HttpParameterDescriptor descriptor) : base(descriptor)
        {

        }

        public async override Task ExecuteBindingAsync(ModelMetadataProvider metadataProvider, HttpActionContext actionContext, System.Threading.CancellationToken cancellationToken)
        {
            var request = actionContext.Request;
            string requestString = await request.Content.ReadAsStringAsync();
            ChangePasswordModel model = JsonConvert.DeserializeObject<ChangePasswordModel>(requestString);
            // A null model maps to -1, so the single <= 0 test below rejects both a missing model
            // and a non-positive ID.
            var vipuserID = model?.VIPUserID ?? (-1);

            if (model == null || vipuserID <= 0)
            {
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.NotFound)
                {
                    Content = new StringContent(VIPResLocalizer.Web.Common.ToBuildUpAPasswordChangeYouNeedAVIPUserI)
                };
                return;
            }
            // The argument is cleared first, so it stays null when the lookup returns no
            // employees.
            actionContext.ActionArguments[Descriptor.ParameterName] = (ChangePasswordModel)null;

            var employee = await oGetUserEmployeeIDsList.GetoGetUserEmployeeIDsListAsync(new iGetUserEmployeeIDs(vipuserID));
            if (employee.Any())
            {
                var bindingModel = new ChangePasswordEmployeeModel { EmployeeList = new List<int>() };
                bindingModel.EmployeeList.AddRange(employee.Select(item => item.EmployeeID));
                actionContext.ActionArguments[Descriptor.ParameterName] = bindingModel;
                // Any existing entry is removed first because adding a duplicate key to the
                // properties dictionary would throw.
                if (actionContext.Request.Properties.ContainsKey(ChangePasswordEmployeeModel.ModelName))
                {
                    actionContext.Request.Properties.Remove(ChangePasswordEmployeeModel.ModelName);
                }
                actionContext.Request.Properties.Add(ChangePasswordEmployeeModel.ModelName, bindingModel);
            }
            else
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.NotFound);

        }
    }
}
