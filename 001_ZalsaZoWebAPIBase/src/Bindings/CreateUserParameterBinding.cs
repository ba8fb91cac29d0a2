/*
 * Validates a create-user request body and replaces it with the employee IDs of the target entity.
 * The body is read as a CreateUserModel, and a null model or an EntityID of zero or less gives a
 * 404 with a localized message. Two awaited checks then run in order. An entity already linked to
 * a user gives a 404 with the cannot-create text, and so does an empty result from the ESS
 * employee lookup. Only when both pass is a CreateUserBindingModel holding those IDs set as the
 * argument and stored as a request property under its ModelName.
 */
using Newtonsoft.Json;
using Sage.Base.WebAPI.Security.Models;
using ZalsaZo.API.Employee;
using ZalsaZo.API.Security;
using ZalsaZo.WebAPI.Base.Interfaces;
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
    public class CreateUserParameterBinding : HttpParameterBinding
    {
        public CreateUserParameterBinding(HttpParameterDescriptor descriptor) : base(descriptor)
        {

        }

        public async override Task ExecuteBindingAsync(ModelMetadataProvider metadataProvider, HttpActionContext actionContext, System.Threading.CancellationToken cancellationToken)
        {
            var request = actionContext.Request;
            string requestString = await request.Content.ReadAsStringAsync();
            CreateUserModel model = JsonConvert.DeserializeObject<CreateUserModel>(requestString);
            // A null model yields -1, so one <= 0 test covers both rejection cases.
            var entityID = model?.EntityID ?? (-1);

            if (model == null || entityID <= 0)
            {
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.NotFound)
                {
                    Content = new StringContent(VIPResLocalizer.Web.Common.ToBuildUpACreateUserYouNeedAEntityID)
                };
                return;
            }
            // The argument stays null on every early return below.
            actionContext.ActionArguments[Descriptor.ParameterName] = (CreateUserModel)null;

            // The linked-user check runs before the employee lookup, so an already-linked entity
            // is rejected without fetching its employees.
            var result = await EntityAlreadyLinkedToUserCommand.CallEntityAlreadyLinkedToUserCommandAsync(new iEntityAlreadyLinkedToUser(entityID));
            if (result.AlreadyLinked)
            {
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.NotFound)
                {
                    Content = new StringContent(VIPResLocalizer.Web.Common.CannotCreateTheUser)
                };
                return;
            }

            var employee = await oGetEntityESSEmployeeIDsList.GetoGetEntityESSEmployeeIDsListAsync(new iGetEntityESSEmployeeIDs(entityID));
            if (employee.Any() == false)
            {
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.NotFound)
                {
                    Content = new StringContent(VIPResLocalizer.Web.Common.CannotCreateTheUser)
                };
                return;
            }

            // Always true here, since the empty case has already returned above.
            if (employee.Any())
            {
                var bindingModel = new CreateUserBindingModel { EmployeeList = new List<int>() };
                bindingModel.EmployeeList.AddRange(employee.Select(item => item.EmployeeID));
                actionContext.ActionArguments[Descriptor.ParameterName] = bindingModel;
                // The old entry is removed first because adding a duplicate key would throw.
                if (actionContext.Request.Properties.ContainsKey(CreateUserBindingModel.ModelName))
                {
                    actionContext.Request.Properties.Remove(CreateUserBindingModel.ModelName);
                }
                actionContext.Request.Properties.Add(CreateUserBindingModel.ModelName, bindingModel);
            }

        }
    }
}
