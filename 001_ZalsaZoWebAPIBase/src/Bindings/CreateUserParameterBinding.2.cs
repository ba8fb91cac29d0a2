/*
 * Validates a create-user request body and turns it into the employee IDs linked to its entity. It
 * deserializes the JSON body, requires a positive EntityID, rejects an entity that already has a
 * user, and then looks up the entity's employees. Each rejection sets a 404 response with
 * localized text. On success the same CreateUserBindingModel becomes the action argument and is
 * also stored in the request Properties under its ModelName, so both the action and later request
 * stages can read the employee list.
 */
using Sage.Base.WebAPI.Security.Models;
using ZalsaZo.API.Employee;
using ZalsaZo.API.Security;
using ZalsaZo.WebAPI.Base.Models;
using Newtonsoft.Json;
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
    public class CreateUserParameterBinding : HttpParameterBinding
    {
        #region Constructor
        public CreateUserParameterBinding(HttpParameterDescriptor descriptor)
            : base(descriptor)
        {
        }
        #endregion

        #region ExecuteBindingAsync
        public override async Task ExecuteBindingAsync(ModelMetadataProvider metadataProvider, HttpActionContext actionContext, CancellationToken cancellationToken)
        {
            var request = actionContext.Request;

            // .Result blocks until the whole body has been read as a string; an empty body
            // deserializes to null and takes the rejection path below.
            var json = actionContext.Request.Content.ReadAsStringAsync().Result;
            CreateUserModel createUserModel = JsonConvert.DeserializeObject<CreateUserModel>(json);

            // Using -1 when the model is null lets one condition reject both a missing body and a
            // non-positive ID such as 0.
            int entityID = createUserModel != null ? createUserModel.EntityID : -1;
            if (createUserModel == null || (entityID <= 0))
            {
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.NotFound) { Content = new StringContent(VIPResLocalizer.Web.Common.ToBuildUpACreateUserYouNeedAEntityID) };
                return;
            }

            // We send null in binding and put model in action.
            actionContext.ActionArguments[Descriptor.ParameterName] = null;


            // The two lookups are awaited in order, so an entity that already has a user never
            // reaches the employee lookup.
            oEntityAlreadyLinkedToUser userExist = await EntityAlreadyLinkedToUserCommand.CallEntityAlreadyLinkedToUserCommandAsync(new iEntityAlreadyLinkedToUser(entityID));
            if (userExist.AlreadyLinked)
            {
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.NotFound) { Content = new StringContent(VIPResLocalizer.Web.Common.CannotCreateTheUser) };
                return;
            }

            // Check if this entity ID is an employee
            oGetEntityESSEmployeeIDsList results = await oGetEntityESSEmployeeIDsList.GetoGetEntityESSEmployeeIDsListAsync(new iGetEntityESSEmployeeIDs(entityID), false);
            if (!results.Any())
            {
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.NotFound) { Content = new StringContent(VIPResLocalizer.Web.Common.CannotCreateTheUser) };
                return;
            }

            if (results.Any())
            {
                CreateUserBindingModel CreateUserParameterBindingEmployeeModel = new CreateUserBindingModel()
                {
                    EmployeeList = new System.Collections.Generic.List<int>()
                };
                // Only EmployeeID is kept from each result; for example, two results with IDs 7
                // and 9 give an EmployeeList of [7, 9].
                CreateUserParameterBindingEmployeeModel.EmployeeList.AddRange(results.Select(item => item.EmployeeID));

                actionContext.ActionArguments[Descriptor.ParameterName] = CreateUserParameterBindingEmployeeModel;
                // Removing any earlier entry first lets Add succeed when a model is already stored
                // under this name.
                if (actionContext.Request.Properties.ContainsKey(CreateUserBindingModel.ModelName))
                {
                    actionContext.Request.Properties.Remove(CreateUserBindingModel.ModelName);
                }
                actionContext.Request.Properties.Add(CreateUserBindingModel.ModelName, CreateUserParameterBindingEmployeeModel);

                return;
            }
            else
            {
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.NotFound);
                return;
            }
        }
        #endregion
    }
}
