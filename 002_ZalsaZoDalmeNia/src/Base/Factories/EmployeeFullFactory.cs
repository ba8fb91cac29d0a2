/*
 * Builds employee take-on records, checks whether an ID number or employee code is already in use,
 * merges rule results into one outcome, and writes employee DTOs and general entities out as
 * JSON-like text using reflection. The two lookup helpers query the general entity list with a
 * search filter. When they find a match, they write a failure message into the caller's
 * ResultModel, so one result object carries the outcome back. CheckAndAddEmployeeTakeOnRecord
 * reports a failed employee ID lookup through that same result. SimplifyResultModelList reads the
 * instance's isUpdate flag to choose its success message. The text writers walk public properties
 * in reflection order and quote every value as a JSON string.
 */
using Newtonsoft.Json;
using ZalsaZo.DalmeNia.Models;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using VIP.Base.BaseBO;
using VIP.Base.BaseBO.API;
using VIP.Base.BaseBO.Entity.ReadOnly;
using VIP.Base.BaseCsla;
using VIP.Base.BaseCsla.CalculationEngine;
using VIP.Base.Localizer;
using VIP.BaseInterfaces.WebAPI.Base;

namespace ZalsaZo.DalmeNia.Base.Factories
{
    public partial class EmployeeFullFactory : APIFactoryBase, IAPIFactory, IDisposable
    {
        /// <summary>Gets or sets a value indicating whether this is update.</summary>
        private bool isUpdate { get; set; }
        /// <summary>Validates the specified json.</summary>
        public async Task<IResultModel> Validate(string JSonString, APIHeader header)
        {
            return new ResultModel();
        }
        /// <summary>Validates all.</summary>
        public async Task<List<IResultModel>> ValidateAll(APILineList APILines, int? processItemCount = null)
        {
            return new List<IResultModel>();
        }
        /// <summary>Processes the specified json.</summary>
        public async Task<IResultModel> Process(string JSonString, APIHeader header)
        {
            return new ResultModel();
        }
        /// <summary>Processes all.</summary>
        public async Task<List<IResultModel>> ProcessAll(APILineList APILines, int? processItemCount = null)
        {
            return new List<IResultModel>();
        }
        /// <summary>Processes the multi threaded.</summary>
        public bool ProcessMultiThreaded()
        {
            return false;
        }
        /// <summary>Checks if employee already exists in the list, and adds if it doesn't.</summary>
        private void CheckAndAddEmployeeTakeOnRecord(List<EmployeeTakeOnModel> EmployeeTakeOnModelList, ResultModel result, string EmployeeCode, string CompanyCode, string CompanyRuleCode, string GroupKey, Guid APILineID)
        {
            int empid;
            EmployeeTakeOnModel takeOnRecord;

            // The list is searched by employee code only, using exact case-sensitive string
            // equality. A second line for the same employee, even under another company rule,
            // therefore adds nothing and does not resolve the ID again.
            foreach (EmployeeTakeOnModel existingRecord in EmployeeTakeOnModelList)
            {
                if (existingRecord.Employee.EmployeeCode == EmployeeCode)
                    return;
            }

            // The resolver gets the same result object, so any failure it reports travels back to
            // the caller; the last argument is passed as true.
            empid = base.ResolveEmployeeIDFromCodeAndCompanyRule(result, EmployeeCode, CompanyCode, CompanyRuleCode, true);
            // A zero ID or a failed result leaves the list unchanged. For example, a code that
            // resolves to 0 adds no record.
            if (empid == 0 || result.Success == false) return;

            // The record is added before its fields are filled. The list holds the same object, so
            // the assignments below still show in the list entry.
            takeOnRecord = new EmployeeTakeOnModel();
            EmployeeTakeOnModelList.Add(takeOnRecord);
            takeOnRecord.Employee = new EmployeeModel();
            takeOnRecord.Employee.EmployeeCode = EmployeeCode;
            takeOnRecord.Employee.EmployeeID = empid;
            takeOnRecord.Employee.CompanyCode = CompanyCode;
            takeOnRecord.EmployeeRule = new EmployeeRuleModel();
            takeOnRecord.EmployeeRule.CompanyRuleCode = CompanyRuleCode;
            takeOnRecord.GroupKey = GroupKey;
            takeOnRecord.APILineID = Guid.Empty;
            // Each sub-model starts as a fresh, empty instance, so every part of the record is
            // non-null when the method returns.
            takeOnRecord.GenEntity = new GenEntityModel();
            takeOnRecord.PayslipDef = new PayslipDefModel();
            takeOnRecord.EmployeeLeavePolicy = new EmployeeLeavePolicyModel();
            takeOnRecord.EmployeeFWL = new EmployeeFWLModel();
            takeOnRecord.EmployeeIndonesiaReportFieldsModel = new EmployeeIndonesiaReportFieldsModel();
            takeOnRecord.EmployeeTax = new EmployeeTaxModel();
        }

        /// <summary>Checks whether an entity with the given ID number already exists.</summary>
        private bool IdExists(string idNumber, ResultModel result)
        {
            // A null ID number is replaced so the formatted search filter always receives a
            // string.
            if (idNumber == null)
            {
                idNumber = "";
            }

            // The filter matches entity rows whose IDNumber equals the given value and whose
            // ProcessID is null. The value passes through GetSafeSQLSearchCode before it is placed
            // between quotes.
            string searchCriteria = string.Format("IDNumber = '{0}' AND ProcessID IS NULL", VIPBaseCommon.GetSafeSQLSearchCode(idNumber, false));
            var data = GenEntityList.GetGenEntityList(searchCriteria, "");
            GenEntityList genEntityList = new GenEntityList();

            // The fetched rows are copied into a new list, and only its count decides the answer.
            foreach (var item in data)
            {
                genEntityList.Add(item);
            }

            // Any match, one or many, fails the shared result with the localized similar-ID
            // message and returns true. No match leaves the result untouched and returns false.
            if (genEntityList.Count > 0)
            {
                result.Message = VIPResLocalizer.GenEntity.GenEntitySimilarID;
                result.Success = false;
                genEntityList = null;
                data = null;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Checks whether a general entity row with no ProcessID is linked to an employee with the
        /// given code, and fails the shared result if one is.
        /// </summary>
        private bool EmployeeCodeExists(string employeeCode, ResultModel result)
        {
            // The subquery finds the GenEntityID of the employee with this code in the Employee
            // table. The outer filter then keeps only entity rows with that ID and a null
            // ProcessID. Unlike IdExists, a null code is not replaced first.
            string searchCriteria = string.Format("GenEntityID = (SELECT GenEntityID FROM [Employee].[Employee] WHERE EmployeeCode = '{0}') AND ProcessID IS NULL", VIPBaseCommon.GetSafeSQLSearchCode(employeeCode, false));
            var data = GenEntityList.GetGenEntityList(searchCriteria, "");
            GenEntityList genEntityList = new GenEntityList();

            foreach (var item in data)
            {
                genEntityList.Add(item);
            }

            // As in IdExists, any match sets the localized same-code message, fails the result and
            // returns true.
            if (genEntityList.Count > 0)
            {
                result.Message = VIPResLocalizer.GenEntity.GenEntitySameEmployeeCode;
                result.Success = false;
                genEntityList = null;
                data = null;
                return true;
            }
            else
                return false;
        }

        /// <summary>Takes a list of ResultModels and combines into a single ResultModel</summary>
        private IResultModel SimplifyResultModelList(List<IResultModel> resultList, string empCode)
        {
            // The merged result starts fresh; the input results are only read, never changed.
            IResultModel mergedResult = new ResultModel();
            Boolean success = true;
            foreach (IResultModel inputResult in resultList)
            {
                // Error rules from every property of an input are copied as Error entries, keeping
                // each property's name and friendly name, and they mark the merge as failed.
                if (inputResult.ContainsErrorRules())
                {
                    success = false;
                    foreach (IPropertyRulesCollectionModel propertyRules in inputResult.BusinessRules)
                    {
                        foreach (IBusinessRuleModel rule in propertyRules.ErrorRulesCollection)
                        {
                            AddBusinessRuleToResult(mergedResult, propertyRules.PropertyName, propertyRules.PropertyFriendlyName, RuleSeverity.Error, rule.Message);
                        }
                    }
                }
                // Warnings are copied whether or not the same input had errors, and warnings alone
                // never fail the merge. For example, one input with two warnings and no errors
                // still gives a successful result carrying both warnings.
                if (inputResult.ContainsWarningRules())
                {
                    foreach (IPropertyRulesCollectionModel propertyRules in inputResult.BusinessRules)
                    {
                        foreach (IBusinessRuleModel rule in propertyRules.WarningRulesCollection)
                        {
                            AddBusinessRuleToResult(mergedResult, propertyRules.PropertyName, propertyRules.PropertyFriendlyName, RuleSeverity.Warning, rule.Message);
                        }
                    }
                }
            }
            // An empty list has no errors, so it also yields a success result with a message.
            if (!success) 
            {
                mergedResult.Success = false;
            }
            else
            {
                // isUpdate is an instance flag that defaults to false, so the "created" message is
                // used unless the flag was set to true before this call.
                if (isUpdate)
                {
                    mergedResult.Success = true;
                    mergedResult.Message = $"Employee with Employee Code {empCode} updated successfully.";
                }
                else
                {
                    mergedResult.Success = true;
                    mergedResult.Message = $"Employee with Employee Code {empCode} created successfully.";
                }

            }
            return mergedResult;
        }

        static PayslipDefinitionCalculator _calculator;
        /// <summary>takes GetFullEmployeeDTO and returns as string</summary>
        public string FullEmployeeDTOtoString(GetFullEmployeeDTO getFullEmployeeDTO)
        {
            // The text is built by appending to one string, property by property, in the order
            // reflection returns the DTO's public properties.
            string returnString = "";
            string value = "";
            string key = "";
            var length = 0;
            var count = 0;
            foreach (var prop in getFullEmployeeDTO.GetType().GetProperties())
            {
                // Six list properties are each written as an array with one object per item,
                // holding that item's non-null values: Addresses, Contacts, BankAccounts,
                // DriversLicenses, Hierarchies and GenericFields. They are matched by exact
                // property name.
                if (prop.Name == "Addresses")
                {
                    returnString += $"\"Addresses\":[";
                    foreach (var address in getFullEmployeeDTO.Addresses)
                    {
                        returnString += "{";
                        foreach (var p in address.GetType().GetProperties())
                        {
                            var byvalue = p.GetValue(address);
                            if (byvalue != null)
                            {
                                key = p.Name;
                                value = byvalue.ToString();
                                // Every value, whatever its type, goes through ToString() and is
                                // escaped by JsonConvert.ToString. A number 5 becomes "5", and a
                                // quote inside a text value is written with a backslash escape.
                                returnString += $"\"{key}\":{JsonConvert.ToString(value)},";
                            }
                        }
                        returnString += "},";
                    }
                    length = returnString.Length;
                    count = returnString.Count();
                    returnString.Remove(length - 1, 1);
                    returnString += "],";
                }
                else if (prop.Name == "Contacts")
                {
                    returnString += $"\"Contacts\":[";
                    foreach (var contact in getFullEmployeeDTO.Contacts)
                    {
                        returnString += "{";
                        foreach (var p in contact.GetType().GetProperties())
                        {
                            var byvalue = p.GetValue(contact);
                            if (byvalue != null)
                            {
                                key = p.Name;
                                value = byvalue.ToString();
                                returnString += $"\"{key}\":{JsonConvert.ToString(value)},";
                            }
                        }
                        returnString += "},";
                    }
                    length = returnString.Length;
                    count = returnString.Count();
                    returnString.Remove(length - 1, 1);
                    returnString += "],";
                }
                else if (prop.Name == "BankAccounts")
                {
                    returnString += $"\"BankAccounts\":[";
                    foreach (var bankAccount in getFullEmployeeDTO.BankAccounts)
                    {
                        returnString += "{";
                        foreach (var p in bankAccount.GetType().GetProperties())
                        {
                            var byvalue = p.GetValue(bankAccount);
                            if (byvalue != null)
                            {
                                key = p.Name;
                                value = byvalue.ToString();
                                returnString += $"\"{key}\":{JsonConvert.ToString(value)},";
                            }
                        }
                        returnString += "},";
                    }
                    length = returnString.Length;
                    count = returnString.Count();
                    returnString.Remove(length - 1, 1);
                    returnString += "],";
                }
                else if (prop.Name == "DriversLicenses")
                {
                    returnString += $"\"DriversLicenses\":[";
                    foreach (var driversLicense in getFullEmployeeDTO.DriversLicenses)
                    {
                        returnString += "{";
                        foreach (var p in driversLicense.GetType().GetProperties())
                        {
                            var byvalue = p.GetValue(driversLicense);
                            if (byvalue != null)
                            {
                                key = p.Name;
                                value = byvalue.ToString();
                                returnString += $"\"{key}\":{JsonConvert.ToString(value)},";
                            }
                        }
                        returnString += "},";
                    }
                    length = returnString.Length;
                    count = returnString.Count();
                    returnString.Remove(length - 1, 1);
                    returnString += "],";
                }
                else if (prop.Name == "Hierarchies")
                {
                    returnString += $"\"Hierarchies\":[";
                    foreach (var hierarchy in getFullEmployeeDTO.Hierarchies)
                    {
                        returnString += "{";
                        foreach (var p in hierarchy.GetType().GetProperties())
                        {
                            var byvalue = p.GetValue(hierarchy);
                            if (byvalue != null)
                            {
                                key = p.Name;
                                value = byvalue.ToString();
                                returnString += $"\"{key}\":{JsonConvert.ToString(value)},";
                            }
                        }
                        returnString += "},";
                    }
                    length = returnString.Length;
                    count = returnString.Count();
                    returnString.Remove(length - 1, 1);
                    returnString += "],";
                }
                else if (prop.Name == "GenericFields")
                {
                    returnString += $"\"GenericFields\":[";
                    foreach (var genericField in getFullEmployeeDTO.GenericFields)
                    {
                        returnString += "{";
                        foreach (var p in genericField.GetType().GetProperties())
                        {
                            var byvalue = p.GetValue(genericField);
                            if (byvalue != null)
                            {
                                key = p.Name;
                                value = byvalue.ToString();
                                returnString += $"\"{key}\":{JsonConvert.ToString(value)},";
                            }
                        }
                        returnString += "},";
                    }
                    length = returnString.Length;
                    count = returnString.Count();
                    returnString.Remove(length - 1, 1);
                    returnString += "],";
                }
                else
                {
                    // Any other property with a non-null value is written as one key and value. A
                    // property that is null produces no key at all.
                    var byvalue = prop.GetValue(getFullEmployeeDTO);
                    if (byvalue != null)
                    {
                        key = prop.Name;
                        value = byvalue.ToString();
                        returnString += $"\"{key}\":{JsonConvert.ToString(value)},";
                    }
                }
            }
            // The collected text is wrapped in one outer pair of braces.
            returnString = "{" + returnString + "}";
            return returnString;
        }

        /// <summary>takes GenEntity and returns as string</summary>
        public string GenEntityToString(VIP.Base.BaseBO.Entity.GenEntity genEntity)
        {
            string returnString = "";
            string value = "";
            string key = "";
            // Only the entity's own properties are written, not those of the business-object base,
            // in the order reflection returns them. Each item list (addresses, contacts, bank
            // details, driver's licences) is written as an array of objects, one per item, holding
            // that item's non-null values; every other property is written as a single key and
            // value when it holds a plain value that is not null.
            foreach (var prop in genEntity.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                // Each value is read once and routed by its runtime type. Strings are kept out of
                // the list branch even though they are enumerable, and a null list falls to the
                // second branch, where it is skipped.
                var byvalue = prop.GetValue(genEntity);
                if (byvalue is System.Collections.IEnumerable items && !(byvalue is string))
                {
                    returnString += $"\"{prop.Name}\":[";
                    foreach (var item in items)
                    {
                        returnString += "{";
                        foreach (var p in item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                        {
                            var itemValue = p.GetValue(item);
                            if (itemValue != null && IsPlainValue(p.PropertyType))
                            {
                                key = p.Name;
                                value = itemValue.ToString();
                                returnString += $"\"{key}\":{JsonConvert.ToString(value)},";
                            }
                        }
                        // Trimming commas here drops the separator after the item's last value. An
                        // item with A = 1 and B = null becomes {"A":"1"}, and an item with no
                        // plain non-null values becomes {}.
                        returnString = returnString.TrimEnd(',') + "},";
                    }
                    // The comma after the last item is removed before the array closes. An empty
                    // list leaves the text ending in "[", so it becomes [].
                    returnString = returnString.TrimEnd(',') + "],";
                }
                else if (byvalue != null && IsPlainValue(prop.PropertyType))
                {
                    // Values come from ToString(), as in FullEmployeeDTOtoString, and are quoted
                    // and escaped as JSON strings.
                    key = prop.Name;
                    value = byvalue.ToString();
                    returnString += $"\"{key}\":{JsonConvert.ToString(value)},";
                }
            }
            // The comma after the last property is removed before the outer braces are added, so
            // an entity with no plain non-null values gives {}.
            returnString = "{" + returnString.TrimEnd(',') + "}";
            return returnString;
        }

        /// <summary>Whether a property holds a plain value (text, number, date, flag) rather than an object.</summary>
        private static bool IsPlainValue(Type type)
        {
            // Nullable types are unwrapped first, so int? is treated like int and DateTime? like
            // DateTime.
            type = Nullable.GetUnderlyingType(type) ?? type;
            // Anything else, including nested objects and lists, counts as not plain and is
            // skipped by the writer. For example, a decimal property is written but a model-typed
            // property is not.
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Guid);
        }
    }
}
