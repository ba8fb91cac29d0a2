using ZalsaZo.WebAPI.Base.Bindings;
using System;
using System.Web.Http;
using System.Web.Http.Controllers;

namespace ZalsaZo.WebAPI.Base.Attributes
{
    /// <summary>
    /// Attribute used to identity an api that has an apikey parameter that needs decoding. Binding for [FromHeader]
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class APIKeyAttribute : ParameterBindingAttribute
    {
        /// <summary>
        /// Web API calls this when it builds the action's parameter bindings; the binding returned
        /// here then runs on each request that reaches the action.
        /// </summary>
        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter)
        {
            // A new binding is created for each parameter descriptor, so each one writes only to
            // its own parameter name.
            return new APIKeyParameterBinding(parameter);
        }
    }

    /// <summary>
    /// Attribute used to identity an api that has an userlanguage string parameter that needs decoding. Binding for [FromHeader]
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class UserLanguageAttribute : ParameterBindingAttribute
    {
        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter)
        {
            // Each attribute in this file only pairs a parameter with its binding; the lookup
            // rules live in the binding classes.
            return new UserLanguageParameterBinding(parameter);
        }
    }

    /// <summary>
    /// Attribute used to identity an api that has an tokenid string parameter that needs decoding. Binding for [FromUri]
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class TokenIDAttribute : ParameterBindingAttribute
    {
        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter)
        {
            return new TokenIDParameterBinding(parameter);
        }
    }

    /// <summary>
    /// Attribute used to identity an apisthat has an Impersonation Employee Base parameter that needs to be populated with the users Impersonated Employee. Binding for int
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class ImpersonationEmployeeBaseAttribute : ParameterBindingAttribute
    {
        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter)
        {
            return new EmployeeBaseParameterBinding(parameter);
        }
    }

    /// <summary>
    /// Attribute used to identity an api that has an CreateUser string parameter that needs decoding. Binding for [FromUri]
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class CreateUserAttribute : ParameterBindingAttribute
    {
        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter)
        {
            return new CreateUserParameterBinding(parameter);
        }
    }

    /// <summary>
    /// Attribute used to identity an api that has an Impersonation Company Rule parameter that needs to be populated with the users Impersonated Company Rule. Binding for int [FromUri]
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class ImpersonatedCompanyRuleAttribute : ParameterBindingAttribute
    {
        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter)
        {
            // The attribute carries no state, so the same attribute can be placed on parameters of
            // several actions.
            return new ImpersonatedCompanyRuleParameterBinding(parameter);
        }
    }

    /// <summary>
    /// Attribute used to retrieve PortalType claim, it is set within the login system and can be used by the app client to identify which UI they are displayed e.g. ESS or Manager
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class PortalTypeAttribute : ParameterBindingAttribute
    {
        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter)
        {
            return new PortalTypeParameterBinding(parameter);
        }
    }

    /// <summary>
    /// Attribute used to retrieve a SubmitClaim
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class SubmitClaimAttribute : ParameterBindingAttribute
    {
        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter)
        {
            return new SubmitClaimParameterBinding(parameter);
        }
    }

    /// <summary>
    /// Attribute used to retrieve a ImpersonatedEmployee
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class ImpersonatedEmployeeAttribute : ParameterBindingAttribute
    {
        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter)
        {
            return new ImpersonatedEmployeeParameterBinding(parameter);
        }
    }

    /// <summary>
    /// Attribute used to retrieve a ImpersonatedEntityID
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class ImpersonatedEntityAttribute : ParameterBindingAttribute
    {
        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter)
        {
            return new ImpersonatedEntityParameterBinding(parameter);
        }
    }

    /// <summary>
    /// Attribute used to retrieve an ImpersonatedEntityID, if not found uses 0
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class ImpersonatedEntityAllowEmptyAttribute : ParameterBindingAttribute
    {
        /// <summary>
        /// Unlike the plain entity binding, this one maps any value below 1, including a missing
        /// one, to 0 rather than -1.
        /// </summary>
        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter)
        {
            // An unauthenticated request still gets a 404 from this binding, even though an empty
            // entity is allowed.
            return new ImpersonatedEntityAllowEmptyParameterBinding(parameter);
        }
    }

    /// <summary>
    /// Attribute used to retrieve a keepAlive bool
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class KeepAliveAttribute : ParameterBindingAttribute
    {
        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter)
        {
            // The parameter receives false when the property is missing or is not a valid bool
            // text.
            return new KeepAliveParameterBinding(parameter);
        }
    }

    /// <summary>
    /// Attribute used to retrieve a LoggedOnEntityID
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class LoggedOnEntityAttribute : ParameterBindingAttribute
    {
        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter)
        {
            // The parameter receives -1 when the property is missing, and 0 when the property is
            // present but not numeric.
            return new LoggedOnEntityParameterBinding(parameter);
        }
    }

    /// <summary>
    /// Attribute used to retrieve a LoggedOnVIPUserID
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class LoggedOnVIPUserAttribute : ParameterBindingAttribute
    {
        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter)
        {
            // Same rule as the logged-on entity: -1 when the property is missing, 0 when it is not
            // numeric.
            return new LoggedOnVIPUserParameterBinding(parameter);
        }
    }

    /// <summary>
    /// Attribute used to retrieve a ChangePassword object
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class ChangePasswordAttribute : ParameterBindingAttribute
    {
        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter)
        {
            // This binding reads the request body and looks up the user's employees before the
            // action runs.
            return new ChangePasswordParameterBinding(parameter);
        }
    }

    /// <summary>
    /// Attribute used to retrieve a ProcessSubmitter
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class ProcessSubmitterAttribute : ParameterBindingAttribute
    {
        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter)
        {
            // This binding reads the step approver from the route and checks the impersonated
            // entity against it.
            return new ProcessSubmitterParameterBinding(parameter);
        }
    }

    /// <summary>
    /// Attribute to tell the extraction code that it needs to run, we then use the resolver to retrieve the information
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class ThirdPartyLogonStringAttribute : ParameterBindingAttribute
    {
        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter)
        {
            // The parameter receives null for both a missing and an empty third party value.
            return new ThirdPartyLogonStringParameterBinding(parameter);
        }
    }

}
