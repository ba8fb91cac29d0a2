/*
 * Applies generic field values from an employee take-on request to the employee's existing generic
 * field record, producing one result per input line. Each line's field name must match a property
 * of EmployeeGenericFields. Its text value is converted by the type in the shared generic field
 * name parameters: string, integer, decimal, boolean, or a lookup resolved to a hierarchy ID. The
 * value is then handed to SetPropertyAPI. Conversion and lookup failures become error rules on
 * that line's result instead of stopping the loop. Lines that pass the record check have their API
 * line IDs collected in the caller's LinkedRecords list.
 */
using ZalsaZo.DalmeNia.Base.Adapters;
using ZalsaZo.DalmeNia.Base.TakeOn;
using ZalsaZo.DalmeNia.Models;
using ZalsaZo.DalmeNia.Models.Additional_Models;
using ZalsaZo.DalmeNia.Models.Custom;
using ZalsaZo.DalmeNia.Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using VIP.Base.BaseBO.Address;
using VIP.Base.BaseBO.Bank;
using VIP.Base.BaseBO.CompanyManagement;
using VIP.Base.BaseBO.Employee;
using VIP.Base.BaseBO.EmployeeManagement;
using VIP.Base.BaseBO.EmployeeManagement.ReadOnly;
using VIP.Base.BaseBO.Entity.ReadOnly;
using VIP.Base.BaseBO.Generic;
using VIP.Base.BaseBO.Generic.ReadOnly;
using VIP.Base.BaseBO.User;
using VIP.Base.BaseCSLARoot.VIPExceptionHandling;
using VIP.Base.Localizer;
using VIP.BaseFrameworkUtilities.Strings;
using VIP.BaseInterfaces.WebAPI.Base;

namespace ZalsaZo.DalmeNia.Base.Factories
{
    /// <summary>
    /// responsible for the creation of Employee take on records
    /// </summary>
    public partial class EmployeeTakeOnFactory : APIFactoryBase, IAPIFactory, IDisposable
    {
        /// <summary>
        /// Each line in EmployeeData.GenericFields produces exactly one ResultModel in resultList,
        /// added in the finally block, or, for lines skipped because the employee has no generic
        /// field record, just before the skip.
        /// </summary>
        private void SetEmployeeGenericFields(List<ResultModel> resultList, EmployeeTakeOnModel EmployeeData, Employee employee, EmployeeManager manager, ref List<Guid> LinkedRecords)
        {
            if (EmployeeData.GenericFields == null) return;
            if (EmployeeData.GenericFields.Count == 0) return;

            EmployeeGenericFieldsList genericFields = employee.EmployeeGenericFieldsItems;

            //loop through each of the gf values that were past in.
            foreach (EmployeeGenericFieldModel genericValue in EmployeeData.GenericFields)
            {
                ResultModel result = new ResultModel();
                result.Data = new ResultDataModel(genericValue.APILineID);

                EmployeeGenericFields employeeGenericFields = null;

                // The search depends only on the employee, not on the input line, so every line in
                // one call finds the same record or none.
                var employeeGenericFieldData = genericFields.FirstOrDefault(x => x.EmployeeID == employee.EmployeeID);
                if (employeeGenericFieldData == null)
                {
                    AddBusinessRuleToResult(result, EmployeeGenericFields.EmployeeIDProperty.Name, EmployeeGenericFields.EmployeeIDProperty.FriendlyName, RuleSeverity.Error, "No Employee Generic Field Record Found with ID: " + employee.EmployeeID);
                    // This continue leaves the loop before the try, so the result holding this
                    // error is added to resultList first.
                    resultList.Add(result);
                    continue;
                }

                // LinkedRecords is passed by ref, so a list created here is the one the caller
                // sees afterwards.
                if (LinkedRecords == null) LinkedRecords = new List<Guid>();
                LinkedRecords.Add(genericValue.APILineID);

                try
                {
                    // A null type property would throw here. The surrounding try has only a
                    // finally, so the result is still added before the exception leaves the
                    // method. The value below uses ?. and stays null instead.
                    string employeeGenericFieldName = genericValue.GetType().GetProperty("GenericfieldType").GetValue(genericValue, null).ToString().Trim();
                    string employeeGenericFieldValue = genericValue.GetType().GetProperty("GenericfieldValue").GetValue(genericValue, null)?.ToString().Trim();

                    PropertyInfo[] infos = typeof(EmployeeGenericFields).GetProperties();
                    // The match ignores case, so "fieldname" matches a property declared as
                    // "FieldName".
                    bool result1 = infos.Any(x => x.Name.Equals(employeeGenericFieldName, StringComparison.OrdinalIgnoreCase));

                    if (!result1)
                    {
                        AddBusinessRuleToResult(result, EmployeeGenericFields.EmployeeIDProperty.Name, EmployeeGenericFields.EmployeeIDProperty.FriendlyName, RuleSeverity.Error, "No Employee Generic Field Found with Name: " + employeeGenericFieldName);
                        // A continue inside the try still runs the finally, so this line's result,
                        // with its error, is added to resultList.
                        continue;
                    }

                    //This method checks if the value is found in the list of available fields coming from the BO. no other type checking is being done at the moment. 
                    //if not found we let the method continue, checking works fine either way
                    if (employeeGenericFieldValue != null)
                    {

                        dynamic modelValue = null;
                        // If no parameter entry matches the name, nothing is set and no rule is
                        // added, so the line can still be marked successful.
                        GenericFieldName gname = StaticCSLAObjects.GenericFieldNameParameters.FirstOrDefault(x => x.FieldName.Equals(employeeGenericFieldName, StringComparison.OrdinalIgnoreCase));
                        if (gname != null && employeeGenericFieldValue != null)
                        {
                            // The input name is replaced with the parameter's own spelling, so
                            // later lookups and SetPropertyAPI receive the canonical casing.
                            employeeGenericFieldName = gname.FieldName;
                            try
                            {

                                // This is a separate if from the chain below. A "string" type
                                // falls through every else-if without change, and other types skip
                                // it.
                                if (gname.Type.ToLower().Equals("string")) modelValue = Convert.ToString(employeeGenericFieldValue);
                                // Convert throws FormatException on text such as "abc", and
                                // ToBoolean accepts only "true" or "false" in any case. Both are
                                // caught below.
                                if (gname.Type.ToLower().Equals("integer")) modelValue = Convert.ToInt32(employeeGenericFieldValue);
                                else if (gname.Type.ToLower().Equals("decimal")) modelValue = Convert.ToDecimal(employeeGenericFieldValue);
                                else if (gname.Type.ToLower().Equals("boolean")) modelValue = Convert.ToBoolean(employeeGenericFieldValue);
                                else if (gname.Type.ToLower().Equals("lookup"))
                                {
                                    GenericFieldName z = StaticCSLAObjects.GenericFieldNameParameters.GetByFieldName(employeeGenericFieldName);
                                    // The setup is looked up by the field's name ID, the
                                    // employee's company country and the type code "E".
                                    GenericFieldSetup setup = StaticCSLAObjects.GenericFieldSetupParameters.GetByFieldIDCodeAndType(z.GenericFieldNameID, employee.CompanyCountry, "E");
                                    Hierarchy hierarchyLookup = VIP.Base.BaseBO.Entity.StaticCSLAObjects.HierarchyParameters.GetByCode(employeeGenericFieldValue);
                                    if (setup != null && hierarchyLookup != null)
                                    {
                                        // A code is accepted when its hierarchy belongs to the
                                        // setup's header, or when the setup has no header at all,
                                        // in which case any hierarchy code is accepted.
                                        if ((setup.HierarchyHeaderID > 0
                                            && setup.HierarchyHeaderID == hierarchyLookup.HierarchyHeaderID)
                                            || !setup.HierarchyHeaderID.HasValue)
                                        {
                                            modelValue = hierarchyLookup.HierarchyID;
                                        }
                                    }
                                    if (modelValue == null)
                                    {
                                        // An unknown code, a missing setup or a header mismatch
                                        // all arrive here, so they share the one localized
                                        // invalid-lookup message.
                                        throw new FormatException(VIPResLocalizer.TakeOn.InvalidLookup);
                                    }

                                }

                                SetPropertyAPI(result, employeeGenericFieldName, modelValue, employeeGenericFieldData);

                            }
                            catch (Exception eex)
                            {
                                // The rule text appends the field and value, giving for example
                                // "<exception message>:{Name:abc}", so the failing input can be
                                // read from the result.
                                AddBusinessRuleToResult(result, EmployeeGenericFields.EmployeeIDProperty.Name, EmployeeGenericFields.EmployeeIDProperty.FriendlyName, RuleSeverity.Error, eex.Message + ":{" + employeeGenericFieldName + ":" + employeeGenericFieldValue + "}");
                            }
                        }

                    }
                }
                finally
                {
                    if (employeeGenericFields != null) result.BusinessRules.AddRange(ValidationUtils.ConvertRules(employeeGenericFields.GetBrokenRules()));
                    // Success is set only when no error rule was added and Message is empty.
                    // Otherwise it keeps whatever value ResultModel starts with.
                    if (!result.ContainsErrorRules() && string.IsNullOrEmpty(result.Message))  // If there are any errors,
                        result.Success = true;
                    resultList.Add(result);
                }
            }


        }
    }
}
