/*
 * Serves as the base for API factories that turn JSON input into changes on VIP business objects
 * and report problems as per-property business rules on an IResultModel. AddBusinessRuleToResult
 * is the sink that the resolve helpers use to record errors, warnings and successes.
 * SetPropertyAPI records its access warnings directly on the result. The helpers turn codes into
 * IDs and back through FrameworkCache lists, and find employee IDs through lookup commands, partly
 * cached in MemoryCache.Default. ResolveJSonStringToModel deserializes a request, runs the
 * overridable ResolveCodesToIDs hook and records which top-level JSON properties were present. The
 * payroll checks read the live pay period and its pay runs against overridable stop lists before
 * processing is allowed. Process and Validate forward to IAPIFactory when a subclass implements
 * it.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZalsaZo.DalmeNia.Models;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Runtime.Caching;
using System.Threading.Tasks;
using VIP.Base.BaseBO.API;
using VIP.Base.BaseBO.Company;
using VIP.Base.BaseBO.Employee;
using VIP.Base.BaseBO.EmployeeManagement;
using VIP.Base.BaseCsla;
using VIP.Base.Localizer;
using VIP.BaseInterfaces.BaseBO.Base;
using VIP.BaseInterfaces.BaseBO.Employee;
using VIP.BaseInterfaces.WebAPI.Base;
using VIP.NavBarFrameworkUtils.FrameworkCommon;

namespace ZalsaZo.DalmeNia.Base.Factories
{
    public class APIFactoryBase : IDisposable
    {
        /// <summary>
        /// One static policy is shared by every instance and call. Each cached employee lookup
        /// first resets its AbsoluteExpiration to 60 minutes from now, and the policy is then
        /// passed to cache.Add, so a new entry expires 60 minutes after the call that adds it.
        /// </summary>
        private static CacheItemPolicy _employeeCompanyRuleCacheItemPolicy = new CacheItemPolicy();

        /// <summary>
        /// Raised only through ReportProgress, and cleared when the factory is disposed through
        /// IDisposable.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged;
        public delegate void ProgressChangedEventHandler(int Progress, int Total, IResultModel Result);
        public APIHeader APIHeaderObject { get; set; }

        #region Protected Methods

        /// <summary>
        /// Groups rules by PropertyName. The first entry with a matching name is reused, and a new
        /// entry is appended only when none exists. The message then goes into the Error, Warning
        /// or Success collection chosen by Severity. Any other severity value adds no message,
        /// although the property entry is still created.
        /// </summary>
        protected void AddBusinessRuleToResult(IResultModel ResultModel, string PropertyName, string PropertyFriendlyName, RuleSeverity Severity, string Message)
        {
            if (ResultModel == null)
                ResultModel = new ResultModel();

            // Lazily creates the list so that callers can pass a fresh ResultModel without setting
            // BusinessRules first.
            if (ResultModel.BusinessRules ==  null)
                ResultModel.BusinessRules = new List<IPropertyRulesCollectionModel>();

            IPropertyRulesCollectionModel _propertyRule = null;
           
            // Only PropertyName is matched. If "Code" was first added with friendly name "Code", a
            // later call for "Code" with friendly name "Company Code" reuses that entry and keeps
            // "Code".
            foreach (IPropertyRulesCollectionModel _prop in ResultModel.BusinessRules)
            {
                if (_prop.PropertyName != PropertyName) continue;

                _propertyRule = _prop;

                break;
            }

            // PropertyFriendlyName is set only when the entry is created.
            if (_propertyRule == null)
            {
                _propertyRule = new PropertyRulesCollectionModel();
                _propertyRule.PropertyName = PropertyName;
                _propertyRule.PropertyFriendlyName = PropertyFriendlyName;

                ResultModel.BusinessRules.Add(_propertyRule);
            }

            var _rule = new BusinessRuleModel();
            _rule.Message = Message;

            switch (Severity)
            {
                case RuleSeverity.Error:

                    _propertyRule.ErrorRulesCollection.Add(_rule);

                    break;

                case RuleSeverity.Warning:

                    _propertyRule.WarningRulesCollection.Add(_rule);

                    break;

                case RuleSeverity.Success:

                    _propertyRule.SuccessRulesCollection.Add(_rule);

                    break;
            }
        }

        /// <summary>
        /// Checks property access using the object's GetAccess("PropertyName") method and update access status where appropriate.
        /// </summary>
        /// <param name="ResultModel">API Result object model</param>
        /// <param name="PropertyName">VIP Business Object property name</param>
        /// <param name="Value">Desired value to set on the property</param>
        /// <param name="ObjectToSetValue">VIP Business Object</param>
        /// <param name="forcePropertySet">Forces the value to be set regardless of the property access.</param>
        protected void SetPropertyAPI(IResultModel ResultModel, string PropertyName, object Value, IVIPBusinessCommon ObjectToSetValue, string appendToMessage = "", bool forcePropertySet = false)
        {
            // Writes Value through SetRealPropertyValue when the access check allows it or when
            // forcePropertySet is true. Otherwise nothing is written and a warning is added under
            // the key "ObjectName.PropertyName" with the localized insufficient-rights message.
            // Each refused call appends its own new entry and does not merge with an earlier one.
            IPropertyRulesCollectionModel _propertyRule = null;
            if (ResultModel == null)
                ResultModel = new ResultModel();

            if (ResultModel.BusinessRules == null)
                ResultModel.BusinessRules = new List<IPropertyRulesCollectionModel>();

            foreach (IPropertyRulesCollectionModel _prop in ResultModel.BusinessRules)
            {
                if (_prop.PropertyName != PropertyName) continue;

                _propertyRule = _prop;

                break;
            }

            string _propertyFriendlyName = string.Empty;

            // The friendly name for the warning comes from the object's property metadata. It
            // stays empty when there is no info item or no owner property.
            IVIPPropertyInfoItem _propertyInfo = ObjectToSetValue.PropInfo.GetPropInfo(PropertyName);

            if (_propertyInfo != null && _propertyInfo.OwnerProperty != null)
                _propertyFriendlyName = _propertyInfo.OwnerProperty.FriendlyName;

            // The access level is read before any write, so a refused property keeps its current
            // value.
            var _access = ObjectToSetValue.GetAccess(PropertyName);

            // The code writes only when the access is eFieldAccess.None, so any other access value
            // blocks the write unless forcePropertySet is true. The non-short-circuit | evaluates
            // both operands but gives the same result as ||.
            if(_access == eFieldAccess.None | forcePropertySet)
            {
                // Do set Property Value.
                ObjectToSetValue.SetRealPropertyValue(PropertyName ,Value, false);
            }
            else
            {
                // Do not set Property Value. Only return a warning message.
                _propertyRule = new PropertyRulesCollectionModel();
                // The key is prefixed with the object name. For example, a refused "Surname" on an
                // object named "Employee" is reported as "Employee.Surname", which keeps it apart
                // from plain-name entries built by AddBusinessRuleToResult.
                _propertyRule.PropertyName = $"{ObjectToSetValue.GetObjectName()}.{PropertyName}";
                _propertyRule.PropertyFriendlyName = _propertyFriendlyName;

                var _rule = new BusinessRuleModel();
                _rule.Message = VIPResLocalizer.Batch.BatchInstanceField.InsufficientFieldAccessRights;

                // appendToMessage is joined with a single space only when it is non-empty.
                if(appendToMessage.Length > 0)
                    _rule.Message += " " + appendToMessage;

                _propertyRule.WarningRulesCollection.Add(_rule);

                ResultModel.BusinessRules.Add(_propertyRule);
            }
        }

        /// <summary>
        /// Looks up the cached list named TableName, filters it by CodeValue and optional company
        /// and company rule IDs, and reads IDPropertyName from the first match by reflection. A
        /// return of 0 means unresolved: a rule has been recorded, or the code was empty and
        /// optional. A return of -1 means a value was found that is not an integer, and no rule is
        /// recorded in that case.
        /// </summary>
        protected int ResolveCachableIDfromCode (IResultModel ResultModel, string TableName, string IDPropertyName, string CodePropertyName, string CodeValue, RuleSeverity Severity = RuleSeverity.Error, bool Mandatory = true, int? CompanyFilter = null, int? CompanyRuleFilter = null)
        {
            // An empty code counts as "not supplied". When the code is optional, 0 is returned
            // with no rule.
            if (string.IsNullOrEmpty(CodeValue))
            {
                if (!Mandatory)
                    return 0;

                // Drops the last four characters of TableName to form the message prefix, so
                // TableName needs at least four characters. For example, "CompanyList" becomes
                // "Company", and with CodePropertyName "Code" the message reads "CompanyCode
                // cannot be Empty when CompanyID was not supplied."
                string _tableName = TableName.Substring (0, TableName.Length - 4);
                AddBusinessRuleToResult (ResultModel, CodePropertyName, CodePropertyName, Severity, $"{_tableName + CodePropertyName} cannot be Empty when {IDPropertyName} was not supplied.");
                return 0;
            }
            else if (FrameworkCache.GetCache(TableName) is IVIPBusinessReadOnlyCommonList _filteredCachableResult && _filteredCachableResult.Count != 0)
            {
                // Filtering starts with the code match. The company filters below narrow that
                // result further.
                var crItem = _filteredCachableResult.FilterCond(CodePropertyName, CodeValue);

                //iterates with optional filters. When no such property name it'll be ignored
                if (CompanyFilter != null)
                {
                    crItem = crItem.FilterCond(VIP.Base.BaseBO.Company.Company.CompanyIDProperty.Name, CompanyFilter);
                }

            if (CompanyRuleFilter != null)
            {
                crItem = crItem.FilterCond(VIP.Base.BaseBO.Company.CompanyRule.CompanyRuleIDProperty.Name, CompanyRuleFilter);
            }


                // Nothing matched the code and filters. The rule is keyed on the ID property,
                // because that is the value the caller wanted.
                if (crItem == null || crItem.Count == 0)
                {
                    AddBusinessRuleToResult(ResultModel, IDPropertyName, IDPropertyName, Severity, $"Could not resolve {IDPropertyName}  from {CodePropertyName} {CodeValue}");
                    return 0;
                }

                //check first item only.
                object obj = crItem[0];
                // Reflection on the item's runtime type finds a public property named
                // IDPropertyName. A name that does not exist there is reported the same way as a
                // failed match.
                PropertyInfo prop = obj.GetType().GetProperty(IDPropertyName);
                
                if(prop == null)
                {
                    AddBusinessRuleToResult(ResultModel, IDPropertyName, IDPropertyName, Severity, $"Could not resolve {IDPropertyName} from {CodePropertyName} {CodeValue}");
                    return 0;
                }
                
                object propValue = prop.GetValue(obj);
                
                if (propValue == null)
                {
                    AddBusinessRuleToResult(ResultModel, IDPropertyName, IDPropertyName, Severity, $"Could not resolve {IDPropertyName} from {CodePropertyName} {CodeValue}");
                    return 0;
                }

                int result = 0;

                // The value's string form is parsed, so an int, a short or the string "42" all
                // yield 42.
                if (int.TryParse(propValue.ToString(), out result)) return result;

                return -1;
            }

            AddBusinessRuleToResult(ResultModel, IDPropertyName, IDPropertyName, Severity, $"Could not resolve {IDPropertyName} from {CodePropertyName} {CodeValue}");

            return 0;
        }

        /// <summary>
        /// Works like ResolveCachableIDfromCode in the opposite direction: it filters the cached
        /// list by IDValue and returns the CodePropertyName value of the first match as a string. A
        /// return of null means unresolved, or that the ID was not supplied and was optional.
        /// </summary>
        protected string ResolveCachableCodefromID(IResultModel ResultModel, string TableName, string IDPropertyName, string CodePropertyName, int IDValue, RuleSeverity Severity = RuleSeverity.Error, bool Mandatory = true, int? CompanyFilter = null, int? CompanyRuleFilter = null)
        {
            // Zero and negative IDs are treated as not supplied, for example a default int of 0
            // from an omitted JSON field.
            if (IDValue <= 0)
            {
                if (!Mandatory)
                    return null;

                string _tableName = TableName.Substring(0, TableName.Length - 4);
                AddBusinessRuleToResult(ResultModel, CodePropertyName, CodePropertyName, Severity, $"{_tableName + CodePropertyName} cannot be Empty when {IDPropertyName} was not supplied.");
                return null;
            }
            else if (FrameworkCache.GetCache(TableName) is IVIPBusinessReadOnlyCommonList _filteredCachableResult && _filteredCachableResult.Count != 0)
            {
                var crItem = _filteredCachableResult.FilterCond(IDPropertyName, IDValue);

                //iterates with optional filters. When no such property name it'll be ignored
                if (CompanyFilter != null)
                {
                    crItem = crItem.FilterCond(VIP.Base.BaseBO.Company.Company.CompanyIDProperty.Name, CompanyFilter);
                }

                if (CompanyRuleFilter!= null)
                {
                    crItem = crItem.FilterCond(VIP.Base.BaseBO.Company.CompanyRule.CompanyRuleIDProperty.Name, CompanyRuleFilter);
                }

                // Unlike the ID-to-code direction, a failed match or a missing property is
                // recorded under CodePropertyName. A null value and a missing cache list are
                // recorded under IDPropertyName.
                if (crItem == null || crItem.Count == 0)
                {
                    AddBusinessRuleToResult(ResultModel, CodePropertyName, CodePropertyName, Severity, $"Could not resolve {IDPropertyName}  from {CodePropertyName} {IDValue.ToString()}");
                    return null;
                }

                object obj = crItem[0];
                PropertyInfo prop = obj.GetType().GetProperty(CodePropertyName);

                if (prop == null)
                {
                    AddBusinessRuleToResult(ResultModel, CodePropertyName, CodePropertyName, Severity, $"Could not resolve {IDPropertyName} from {CodePropertyName} {IDValue.ToString()}");
                    return null;
                }

                object propValue = prop.GetValue(obj);

                if (propValue == null)
                {
                    AddBusinessRuleToResult(ResultModel, IDPropertyName, IDPropertyName, Severity, $"Could not resolve {IDPropertyName} from {CodePropertyName} {IDValue.ToString()}");
                    return null;
                }

                // Any non-null value is returned through ToString, whatever its type.
                return propValue.ToString();
            }

            AddBusinessRuleToResult(ResultModel, IDPropertyName, IDPropertyName, Severity, $"Could not resolve {IDPropertyName} from {CodePropertyName} {IDValue.ToString()}");

            return null;
        }



        /// <summary>
        /// CompanyRuleCode or CompanyCode has to be filled in
        /// Returns employee based on code and company rule code
        /// </summary>
        protected int ResolveEmployeeIDFromCodeAndCompanyRule(IResultModel ResultModel, string EmployeeCode, string CompanyCode = "", string CompanyRuleCode = "", bool Mandatory = true)
        {
            // ResultModel must not be null, because Success is written on it directly. A missing
            // employee code or missing company codes fail before any lookup.
            if (string.IsNullOrEmpty(EmployeeCode))
            {
                AddBusinessRuleToResult(ResultModel, "EmployeeCode", "Employee Code", RuleSeverity.Error, "Employee Code Cannot be Empty");
                ResultModel.Success = false;
            }
            else if (string.IsNullOrEmpty(CompanyRuleCode) && string.IsNullOrEmpty(CompanyCode))
            {
                AddBusinessRuleToResult(ResultModel, "CompanyRuleCode", "Company Rule Code", RuleSeverity.Error, "Company Rule / Company Code Cannot be Empty");
                ResultModel.Success = false;
            }
            else if (!string.IsNullOrEmpty(CompanyRuleCode))
            {
                // The key combines the employee code and the company rule code, for example
                // "employeeCompanyRule-E001-CR1". The "employeeCompany-" prefix of the other
                // branch keeps the two kinds of lookup from colliding.
                string key = String.Format("employeeCompanyRule-{0}-{1}", EmployeeCode, CompanyRuleCode);
                // The shared policy is reset before it may be used by cache.Add further down in
                // this call.
                _employeeCompanyRuleCacheItemPolicy.AbsoluteExpiration = DateTime.Now.AddMinutes(60);
                var cache = MemoryCache.Default;

                // The rule code is first checked against the static company rule list, so an
                // unknown code is reported as invalid without running the employee command.
                IVIPBusinessReadOnlyCommonList compRules = VIP.Base.BaseBO.Company.StaticCSLAObjects.CompanyRuleParameters.FilterCond(VIP.Base.BaseBO.Company.CompanyRule.CompanyRuleCodeProperty.Name, CompanyRuleCode);

                //check if it comes from Object Cache
                if (compRules == null || compRules.Count == 0)
                {
                    AddBusinessRuleToResult(ResultModel, "CompanyRuleCode", "Company Rule Code", RuleSeverity.Error, "Invalid Company Rule Code.");
                    ResultModel.Success = false;

                }
                else
                {
                    iGetEmployeeIDfromCodeandCompanyRuleCode _workItemGetEmp = new iGetEmployeeIDfromCodeandCompanyRuleCode(EmployeeCode, CompanyRuleCode);
                    oGetEmployeeIDfromCodeandCompanyRuleCode _resultGetEmp = null;
                    // A cached entry of another type casts to null under "as", which makes the
                    // code fall back to running the command.
                    if (cache.Contains(key))
                    {
                        _resultGetEmp = cache.Get(key) as oGetEmployeeIDfromCodeandCompanyRuleCode;
                    }
                    if (_resultGetEmp == null)
                    {
                        _resultGetEmp = VIP.Base.BaseBO.Employee.GetEmployeeIDfromCodeandCompanyRuleCodeCommand.CallGetEmployeeIDfromCodeandCompanyRuleCodeCommand(_workItemGetEmp);
                    }

                    // An EmployeeID of 0 counts as not found. When the lookup is optional, no rule
                    // is added and the method falls through to return 0. Failed lookups are never
                    // cached, so the next call queries again.
                    if (_resultGetEmp == null || _resultGetEmp.EmployeeID == 0)
                    {
                        if (Mandatory)
                        {
                            AddBusinessRuleToResult(ResultModel, "EmployeeID", "Employee ID", RuleSeverity.Error, "Could not Resolve the EmployeeID from Employee Code and Company Rule Code.");
                            ResultModel.Success = false;
                        }
                    }
                    else
                    {
                        //resolve CompanyCode for Company Rule
                        if (!string.IsNullOrEmpty(CompanyCode) && !CompanyCode.Trim().Equals(_resultGetEmp.CompanyCode, StringComparison.InvariantCultureIgnoreCase))
                            AddBusinessRuleToResult(ResultModel, "CompanyCode", "Company Code", RuleSeverity.Error, "Invalid Company Code.");

                        //Add to Cache
                        if (!cache.Contains(key))
                            cache.Add(key, _resultGetEmp, _employeeCompanyRuleCacheItemPolicy);

                        return _resultGetEmp.EmployeeID;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(CompanyCode))
            {
                // Used only when no company rule code was given. It validates the code against the
                // static company list, then resolves the employee and caches the result under an
                // "employeeCompany-" key.
                string key = String.Format("employeeCompany-{0}-{1}", EmployeeCode, CompanyCode);
                _employeeCompanyRuleCacheItemPolicy.AbsoluteExpiration = DateTime.Now.AddMinutes(60);
                var cache = MemoryCache.Default;

                IVIPBusinessReadOnlyCommonList compRules = VIP.Base.BaseBO.Company.StaticCSLAObjects.CompanyParameters.FilterCond(VIP.Base.BaseBO.Company.Company.CompanyCodeProperty.Name, CompanyCode);

                if (compRules == null || compRules.Count == 0)
                {
                    AddBusinessRuleToResult(ResultModel, "CompanyCode", "Company Code", RuleSeverity.Error, "Invalid Company Code.");
                    ResultModel.Success = false;

                }
                else
                {
                    iGetEmployeeIDfromCodeandCompanyCode _workItemGetEmp = new iGetEmployeeIDfromCodeandCompanyCode(EmployeeCode, CompanyCode);
                    oGetEmployeeIDfromCodeandCompanyCode _resultGetEmp = null;
                    if (cache.Contains(key))
                    {
                        _resultGetEmp = cache.Get(key) as oGetEmployeeIDfromCodeandCompanyCode;
                    }
                    if (_resultGetEmp == null)
                    {
                        _resultGetEmp = VIP.Base.BaseBO.Employee.GetEmployeeIDfromCodeandCompanyCodeCommand.CallGetEmployeeIDfromCodeandCompanyCodeCommand(_workItemGetEmp);
                    }

                    // Same not-found handling as the company rule branch: 0 means missing, and a
                    // rule is added only when the lookup is mandatory.
                    if (_resultGetEmp == null || _resultGetEmp.EmployeeID == 0)
                    {
                        if (Mandatory)
                        {
                            AddBusinessRuleToResult(ResultModel, "EmployeeID", "Employee ID", RuleSeverity.Error, "Could not Resolve the EmployeeID from Employee Code and Company Rule Code.");
                            ResultModel.Success = false;
                        }
                    }
                    else
                    {
                        //Add to Cache
                        if (!cache.Contains(key))
                            cache.Add(key, _resultGetEmp, _employeeCompanyRuleCacheItemPolicy);

                        return _resultGetEmp.EmployeeID;
                    }
                }

            }
            // Every failure path ends here with 0. Callers tell a failure from a valid ID by
            // ResultModel.Success and its rules.
            return 0;
        }

        /// <summary>
        /// Returns employee based on code and company rule code
        /// </summary>
        protected int ResolveEmployeeIDFromCodeAndCompanyRule(IResultModel ResultModel, string EmployeeCode, string EmployeeIDPropertyName, string EmployeeIDPropertyFriendlyName, string EmployeeCodePropertyName, string EmployeeCodePropertyFriendlyName, string CompanyCode = "", string CompanyCodePropertyName = "", string CompanyCodePropertyFriendlyName = "", string CompanyRuleCode = "", string CompanyRuleCodePropertyName = "", string CompanyRuleCodePropertyFriendlyName= "", bool Mandatory = true)
        {
            // Follows the same order of checks as the overload above. It keys and words every rule
            // with the property names and friendly names the caller passes, and it runs the lookup
            // command on every call instead of reading or filling MemoryCache.
            if (string.IsNullOrEmpty(EmployeeCode))
            {
                AddBusinessRuleToResult(ResultModel, EmployeeCodePropertyName, EmployeeCodePropertyFriendlyName, RuleSeverity.Error, $"{EmployeeCodePropertyFriendlyName} Cannot be Empty");
                ResultModel.Success = false;
            }
            else if (string.IsNullOrEmpty(CompanyRuleCode) && string.IsNullOrEmpty(CompanyCode))
            {
                // Reported under the company rule property, with both friendly names in the
                // message, for example "Company Rule Code / Company Code Cannot be Empty".
                AddBusinessRuleToResult(ResultModel, CompanyRuleCodePropertyName, CompanyRuleCodePropertyFriendlyName, RuleSeverity.Error, $"{CompanyRuleCodePropertyFriendlyName} / {CompanyCodePropertyFriendlyName} Cannot be Empty");
                ResultModel.Success = false;
            }
            else if (!string.IsNullOrEmpty(CompanyRuleCode))
            {
                // As above, the company rule code must exist in the static list before the
                // employee command runs.
                IVIPBusinessReadOnlyCommonList compRules = VIP.Base.BaseBO.Company.StaticCSLAObjects.CompanyRuleParameters.FilterCond(VIP.Base.BaseBO.Company.CompanyRule.CompanyRuleCodeProperty.Name, CompanyRuleCode);

                //check if it comes from Object Cache
                if (compRules == null || compRules.Count == 0)
                {
                    AddBusinessRuleToResult(ResultModel, CompanyRuleCodePropertyName, CompanyRuleCodePropertyFriendlyName, RuleSeverity.Error, $"Invalid {CompanyRuleCodePropertyFriendlyName}.");
                    ResultModel.Success = false;

                }
                else
                {
                    iGetEmployeeIDfromCodeandCompanyRuleCode _workItemGetEmp = new iGetEmployeeIDfromCodeandCompanyRuleCode(EmployeeCode, CompanyRuleCode);
                    oGetEmployeeIDfromCodeandCompanyRuleCode _resultGetEmp = null;
                    if (_resultGetEmp == null)
                    {
                        _resultGetEmp = VIP.Base.BaseBO.Employee.GetEmployeeIDfromCodeandCompanyRuleCodeCommand.CallGetEmployeeIDfromCodeandCompanyRuleCodeCommand(_workItemGetEmp);
                    }

                    // Only a mandatory lookup turns a missing employee into an Error and sets
                    // Success to false.
                    if (_resultGetEmp == null || _resultGetEmp.EmployeeID == 0)
                    {
                        if (Mandatory)
                        {
                            AddBusinessRuleToResult(ResultModel, EmployeeIDPropertyName, EmployeeIDPropertyFriendlyName, RuleSeverity.Error, $"Could not Resolve the {EmployeeIDPropertyName} from {EmployeeCodePropertyFriendlyName} and {CompanyRuleCodePropertyFriendlyName}.");
                            ResultModel.Success = false;
                        }
                    }
                    else
                    {
                        //resolve CompanyCode for Company Rule
                        if (!string.IsNullOrEmpty(CompanyCode) && !CompanyCode.Trim().Equals(_resultGetEmp.CompanyCode, StringComparison.InvariantCultureIgnoreCase))
                            AddBusinessRuleToResult(ResultModel, CompanyCodePropertyName, CompanyCodePropertyFriendlyName, RuleSeverity.Error, $"Invalid {CompanyCodePropertyFriendlyName}.");

                        return _resultGetEmp.EmployeeID;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(CompanyCode))
            {
                // Company-code branch, reached only when no company rule code was supplied.
                IVIPBusinessReadOnlyCommonList compRules = VIP.Base.BaseBO.Company.StaticCSLAObjects.CompanyParameters.FilterCond(VIP.Base.BaseBO.Company.Company.CompanyCodeProperty.Name, CompanyCode);

                if (compRules == null || compRules.Count == 0)
                {
                    AddBusinessRuleToResult(ResultModel, CompanyCodePropertyName, CompanyCodePropertyFriendlyName, RuleSeverity.Error, $"Invalid {CompanyCodePropertyFriendlyName}.");
                    ResultModel.Success = false;

                }
                else
                {
                    iGetEmployeeIDfromCodeandCompanyCode _workItemGetEmp = new iGetEmployeeIDfromCodeandCompanyCode(EmployeeCode, CompanyCode);
                    oGetEmployeeIDfromCodeandCompanyCode _resultGetEmp = null;
                    if (_resultGetEmp == null)
                    {
                        _resultGetEmp = VIP.Base.BaseBO.Employee.GetEmployeeIDfromCodeandCompanyCodeCommand.CallGetEmployeeIDfromCodeandCompanyCodeCommand(_workItemGetEmp);
                    }

                    if (_resultGetEmp == null || _resultGetEmp.EmployeeID == 0)
                    {
                        if (Mandatory)
                        {
                            AddBusinessRuleToResult(ResultModel, EmployeeIDPropertyName, EmployeeIDPropertyFriendlyName, RuleSeverity.Error, $"Could not Resolve the {EmployeeIDPropertyName} from {EmployeeCodePropertyFriendlyName} and {CompanyRuleCodePropertyFriendlyName}.");
                            ResultModel.Success = false;
                        }
                    }
                    else
                    {
                        return _resultGetEmp.EmployeeID;
                    }
                }

            }
            return 0;
        }

        /// <summary>
        /// Returns the deserialized model only when nothing failed. Otherwise it returns default(T)
        /// and puts the reason in result.Success and result.Message or in its business rules. Any
        /// exception, including malformed JSON, is caught and reported through the message.
        /// </summary>
        protected async Task<T> ResolveJSonStringToModel<T>(string JSonString, IResultModel result)
        {
            try
            {
                if (result == null)
                    result = new ResultModel();

                // A null or empty payload fails at once, with no deserialization attempted.
                if (string.IsNullOrEmpty(JSonString))
                {
                    result.Success = false;
                    result.Message = "Could not read the Object Supplied.";
                    return default(T);
                }

                // Runs the deserialization as a separate task and awaits it.
                T model = await Task.Factory.StartNew(() =>
                {
                    return JsonConvert.DeserializeObject<T>(JSonString);
                });

                // Json.NET returns null for an input such as "null", and that case is reported
                // like an empty payload.
                if(model == null)
                {
                    result.Success = false;
                    result.Message = "Could not read the Object Supplied.";
                    return default(T);
                }

                // The hook runs before JsonPropertyList is filled, so an override cannot yet see
                // which fields were sent. Any Error rule it adds makes the method return
                // default(T) further down.
                ResolveCodesToIDs(result, model);

                /*************************************************************************************************************************************
                check what's filled in in JSON String
                **************************************************************************************************************************************/
                JObject jo = JObject.Parse(JSonString);
                IEnumerable<JProperty> props = jo.Properties();

                // Only top-level names are recorded. For {"Code":"A","Address":{"Line1":"x"}} the
                // list gets "Code" and "Address", but not "Line1".
                if (props != null && props.Count() > 0)
                {
                    // Recording sent names lets later code tell a field that was left out from one
                    // sent with a default value. The list is only appended to, never cleared
                    // first.
                    if (model is APIBaseModel)
                    {
                        APIBaseModel apiBaseModelObject = model as APIBaseModel;
                        
                        if(apiBaseModelObject.JsonPropertyList == null)
                            apiBaseModelObject.JsonPropertyList = new List<string>();

                        foreach(JProperty prop in props)
                        {
                            apiBaseModelObject.JsonPropertyList.Add(prop.Name);
                        }
                    }
                }

                // Fails when there is any Error rule, or when Success is false and a Message is
                // set. A false Success with an empty message does not block the model on its own.
                if (result.ContainsErrorRules() || (!result.Success && !string.IsNullOrEmpty(result.Message)))
                    return default(T);

                result.Success = true;

                return model;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.Message = "An Error Occured while reading the objec: " + ex.Message;

                return default(T);
            }
        }

        /// <summary>
        /// Narrows the global active employee manager to this single employee, with EmployeeStatus
        /// cleared. SetActiveManager must run before GetActiveEmployeeUber, and the object returned
        /// is the shared VIPGlobalData.EmployeeManager, not a per-call instance.
        /// </summary>
        protected static EmployeeManager SetupEmployeeManager(int employeeID)
        {
            FilterEmployeeData employeeFilter = new FilterEmployeeData();
            employeeFilter.EmployeeID = new List<int> { employeeID };
            employeeFilter.EmployeeStatus = null;
            EmployeeManager.SetActiveManager(employeeFilter);

            //Sync Company information
            VIPGlobalData.EmployeeManager.GetActiveEmployeeUber();

            return VIPGlobalData.EmployeeManager;
        }

        /// <summary>
        /// For all these overloads, null means "not supplied, leave unchanged", and the type's
        /// empty value means "clear it". Here an empty string is written as null, while "A" is
        /// written as "A". The write still goes through the access check in SetPropertyAPI.
        /// </summary>
        protected void ValidateNullablePropertyAPI<T>(ZalsaZo.DalmeNia.Models.ResultModel result, VIP.BaseInterfaces.BaseBO.Base.IVIPPropertyInfo property, string propertyValue, T objectToSetValue) where T : VIP.BaseInterfaces.BaseBO.Base.IVIPBusinessCommon
        {
            // Ignore if null - just prevent it from attempting to set the property
            if (propertyValue == null) return;

            SetPropertyAPI(result, property.Name, propertyValue == "" ? null : propertyValue , objectToSetValue);
        }

        protected void ValidateNullablePropertyAPI<T>(ZalsaZo.DalmeNia.Models.ResultModel result, VIP.BaseInterfaces.BaseBO.Base.IVIPPropertyInfo property, decimal? propertyValue, T objectToSetValue) where T : VIP.BaseInterfaces.BaseBO.Base.IVIPBusinessCommon
        {
            // Ignore if null - just prevent it from attempting to set the property
            if (!propertyValue.HasValue) return;

            // A zero decimal clears the property, and 0.00 also counts as zero. A value of 12.5 is
            // written as 12.5.
            SetPropertyAPI(result, property.Name, propertyValue == 0 ? null : propertyValue, objectToSetValue);
        }

        protected void ValidateNullablePropertyAPI<T>(ZalsaZo.DalmeNia.Models.ResultModel result, VIP.BaseInterfaces.BaseBO.Base.IVIPPropertyInfo property, int? propertyValue, T objectToSetValue) where T : VIP.BaseInterfaces.BaseBO.Base.IVIPBusinessCommon
        {
            // Ignore if null - just prevent it from attempting to set the property
            if (!propertyValue.HasValue) return;

            // A zero int clears the property, and 7 is written as 7.
            SetPropertyAPI(result, property.Name, propertyValue == 0 ? null : propertyValue, objectToSetValue);
        }

        protected void ValidateNullablePropertyAPI<T>(ZalsaZo.DalmeNia.Models.ResultModel result, VIP.BaseInterfaces.BaseBO.Base.IVIPPropertyInfo property, bool? propertyValue, T objectToSetValue) where T : VIP.BaseInterfaces.BaseBO.Base.IVIPBusinessCommon
        {
            // Ignore if null - just prevent it from attempting to set the property
            if (!propertyValue.HasValue) return;

            // There is no empty value for bool, so false is written as false, not as null.
            SetPropertyAPI(result, property.Name, propertyValue , objectToSetValue);
        }

        protected void ValidateNullablePropertyAPI<T>(ZalsaZo.DalmeNia.Models.ResultModel result, VIP.BaseInterfaces.BaseBO.Base.IVIPPropertyInfo property, DateTime? propertyValue, T objectToSetValue) where T : VIP.BaseInterfaces.BaseBO.Base.IVIPBusinessCommon
        {
            // Ignore if null - just prevent it from attempting to set the property
            if (!propertyValue.HasValue) return;

            // DateTime.MinValue is the empty value and clears the property. Every other date is
            // written as given.
            SetPropertyAPI(result, property.Name,  propertyValue == DateTime.MinValue ? null : propertyValue , objectToSetValue);
        }

        /// <summary>
        /// Returns true only when the company is found by code, the rule code is non-blank, a rule
        /// with that code exists under that company, and the live period passes
        /// ValidPayPeriodCaptureStatus. resultModel is always a new instance, and its Message
        /// explains the first failure.
        /// </summary>
        protected bool CompanyRuleStopStatusIsOpen(string companyCode, string companyRuleCode, out ResultModel resultModel)
        {
            resultModel = new ResultModel();
            // The query is parameterized and skips security filtering. If several companies match,
            // the first one is used.
            var companyQuery = new CustomQueryConditions
            {
                SQLWhere = $@"CompanyCode = @CompanyCode",
                IgnoreSecurity = true,
                AdditionalSQLParameters = { new SqlParameter("@CompanyCode", companyCode) }
            };
            var company = VIP.Base.BaseBO.Company.CompanyList.GetCustom(companyQuery).FirstOrDefault();

            if (company == null)
            {
                resultModel.Success = false;
                resultModel.Message = "Could not resolve Company ID.";
                return false;
            } 
        
            // The blank rule code is checked only after the company lookup, so an unknown company
            // is reported first.
            if (string.IsNullOrWhiteSpace(companyRuleCode))
            {
                resultModel.Success = false;
                resultModel.Message = "Company Rule not valid.";
                return false;
            }

            // The company rule is looked up within the resolved company, so the same rule code
            // under another company does not match.
            var companyRuleQuery = new CustomQueryConditions
            {
                SQLWhere = $@"CompanyID = @CompanyID AND CompanyRuleCode = @CompanyRuleCode",
                AdditionalSQLParameters =
                {
                    new SqlParameter("@CompanyID", company.CompanyID),
                    new SqlParameter("@CompanyRuleCode", companyRuleCode)
                },
                IgnoreSecurity = true
            };
            var companyRule = VIP.Base.BaseBO.Company.CompanyRuleList.GetCustom(companyRuleQuery).FirstOrDefault();

            if (companyRule != null)
            {
                // On failure, ValidPayPeriodCaptureStatus has already set the message, and only
                // Success is set here.
                if (!ValidPayPeriodCaptureStatus(companyRule, resultModel))
                {
                    resultModel.Success = false;
                    return false;
                }
            }
            else
            {
                resultModel.Success = false;
                resultModel.Message = "Company Rule not valid.";
                return false;
            }

            return true;
        }


        #endregion Protected Methods

        #region abstract CALLS

        /// <summary>
        /// A place to optionally provide process specific information to the client. At the very least, log the update actions for audit purposes.
        /// </summary>
        protected virtual void ResolveCodesToIDs(IResultModel result, object model)
        {
            //Include processing specific code here as it's required.
        }

        /// <summary>
        /// Forwards apiLine.LineData to the subclass's IAPIFactory implementation. A subclass that
        /// neither implements IAPIFactory nor overrides this method gets NotImplementedException.
        /// </summary>
        public virtual async Task<IResultModel> Process(APILine apiLine, APIHeader header)
        {
            if (this is IAPIFactory)
            {
                return await ((IAPIFactory)this).Process(apiLine.LineData, header);
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// Same dispatch as Process, for validation only.
        /// </summary>
        public virtual async Task<IResultModel> Validate(APILine apiLine, APIHeader header)
        {
            if (this is IAPIFactory)
            {
                return await ((IAPIFactory)this).Validate(apiLine.LineData, header);
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// An explicit interface member, so it runs only through IDisposable, for example in a
        /// using block. It only detaches progress subscribers.
        /// </summary>
        void IDisposable.Dispose()
        {
            ProgressChanged = null;
        }
        #endregion

        #region 36444: API -> Third Party - Payroll Status Logic. 
        /// <summary>
        /// Stops if Payperiod capture status is A
        /// </summary>
        public virtual bool ValidPayPeriodCaptureStatus(CompanyRule companyRule, ResultModel result)
        {
            // An override that returns an empty or null stop list turns this check off. The
            // default list is { "A" }.
            var invalidStatuses = StopCompanyRuleCaptureStatusses();
            if (invalidStatuses == null || !invalidStatuses.Any())
                return true;

            PayPeriodGen livePeriod = null;
            // All generated periods are scanned. If more than one has status "L", the last one
            // wins.
            foreach (var periodGen in companyRule.PayPeriodGenItems)
            {
                if (periodGen.PeriodStatus == "L")
                {
                    livePeriod = periodGen;
                }
            }

            // Without a live period the check fails and sets a message. Setting Success is left to
            // the caller.
            if (livePeriod == null)
            {
                result.Message = "Unable to resolve the Live Period...";
                return false;
            }

            // With the default list, a live period whose capture status is "A" fails, and the
            // message shows that period's display text and the status text from CaptureStatusList.
            if (invalidStatuses.Contains(livePeriod.CaptureStatus))
            {
                result.Message = "Pay Period (" + livePeriod.DisplayMember + ") Capture Status is set to " +
                                 PayPeriodGen.CaptureStatusList[livePeriod.CaptureStatus];
                return false;
            }            

            return true;
        }

        /// <summary>
        /// Runs the capture-status check on the read-only rule, then a pay run check chosen by
        /// AllowOneOpenRun. Message is written only when the method returns false.
        /// </summary>
        public virtual bool CanProcessCompanyRule(VIP.Base.BaseBO.Company.ReadOnly.CompanyRule CompanyRule, ref string Message)
        {
            var InvalidStatuses = StopCompanyRuleCaptureStatusses();
            if (InvalidStatuses == null || !InvalidStatuses.Any())
                return true;

            // The live period comes from GetLivePeriod for this rule's ID, not from a scan as in
            // ValidPayPeriodCaptureStatus.
            VIP.Base.BaseBO.Company.ReadOnly.PayPeriodGen _LivePeriod = CompanyRule.PayPeriodGenItems.GetLivePeriod(CompanyRule.CompanyRuleID);
            if (_LivePeriod == null)
            {
                Message = "Unable to resolve the Live Period...";
                return false;
            }

            if (InvalidStatuses.Contains(_LivePeriod.CaptureStatus))
            {
                Message = "Processing not allowed with a Capture Status of: " + PayPeriodGen.CaptureStatusList[_LivePeriod.CaptureStatus];
                return false;
            }

            // By default, processing needs at least one pay run with status 0, and the other runs
            // are not checked. A live period with no pay runs fails with "No Open Pay Runs".
            if (AllowOneOpenRun())
            {
                bool hasOpenRun = false;
                foreach (var item in _LivePeriod.PayRunItems)
                {
                    if (item.PayRunStatus == 0)
                    {
                        hasOpenRun = true;
                        break;
                    }
                }

                if (!hasOpenRun)
                {
                    Message = "No Open Pay Runs";
                    return false;
                }
            }
            else
            {
                // When overridden to false, every pay run must pass CanProcessPayRun, and the
                // first failure sets the message. A period with no pay runs passes in this mode.
                foreach (var payRun in _LivePeriod.PayRunItems)
                {
                    if (!CanProcessPayRun(payRun))
                    {
                        Message = "Processing not allowed with a Pay Run Status of: " + PayRun.StatusConst[payRun.PayRunStatus];

                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// An empty or null stop list lets every pay run through. With the default { 2 }, statuses
        /// 0 and 1 pass and 2 fails.
        /// </summary>
        public virtual bool CanProcessPayRun(VIP.Base.BaseBO.Company.ReadOnly.PayRun PayRun)
        {
            var InvalidStatuses = StopPayRunStatusses();
            if (InvalidStatuses == null || !InvalidStatuses.Any())
                return true;

            if (InvalidStatuses.Contains(PayRun.PayRunStatus))
                return false;

            return true;
        }

        /// <summary>
        /// These defaults set the stopping policy, and subclasses override them to change which
        /// capture and pay run statuses block processing.
        /// </summary>
        protected virtual List<string> StopCompanyRuleCaptureStatusses() { return new List<string> { "A" }; }
        protected virtual List<int> StopPayRunStatusses() { return new List<int> { 2 }; }
        protected virtual bool AllowOneOpenRun() { return true; }
        #endregion

        #region Progress Reporting
        /// <summary>
        /// Subscribers run synchronously on the calling thread. Nothing happens when no handler is
        /// attached.
        /// </summary>
        protected void ReportProgress(int Progress, int Total, IResultModel Result)
        {
            if(ProgressChanged != null)
            {
                ProgressChanged(Progress, Total, Result);
            }
        }
        #endregion
    }
}
