/*
 * Copies employee take-on request data onto business objects: Singapore and Indonesia country
 * records, the address, contact, bank and driver's licence collections on the employee's entity,
 * and UIF records. Each method picks an existing target record or adds a new one, then walks every
 * public property of the business object type and passes it to SetObjectProperty along with the
 * incoming model's type and its JsonPropertyList. The collection methods build one ResultModel per
 * incoming line, add broken rules and set success in a finally block, and append it to the
 * caller's resultList. They also record line IDs in a LinkedRecords list that is passed by ref and
 * created on first use.
 */
using System;
using System.Collections.Generic;
using ZalsaZo.DalmeNia.Models;
using ZalsaZo.DalmeNia.Validation;

namespace ZalsaZo.DalmeNia.Base.Factories
{
    /// <summary>
    /// Factory used to handle Employee TakeOn Data
    /// </summary>
    public partial class EmployeeTakeOnFactory : APIFactoryBase, IAPIFactory, IDisposable
    {
        /// <summary>
        /// Does nothing unless the employee's tax country is "SGP". Only the first FWL record is
        /// ever changed; one is added when the collection is empty, so repeated calls keep editing
        /// that same record instead of adding more.
        /// </summary>
        private void SetEmployeeFWLFields(ResultModel result, EmployeeTakeOnModel EmployeeData, VIP.Base.BaseBO.Employee.Employee employee, VIP.Base.BaseBO.EmployeeManagement.EmployeeManager manager)
        {
            if (employee.TaxCountryCode != "SGP")
                return;

            VIP.Base.BaseBO.Singapore.EmployeeFWL dataToChange;
            //if no items then add new
            if (employee.EmployeFWLItems.Count == 0)
                dataToChange = employee.EmployeFWLItems.AddNew();
            else
                dataToChange = employee.EmployeFWLItems[0];

            // The runtime type of the incoming FWL model is what SetObjectProperty gets as the
            // source type; if EmployeeFWL is null, GetType throws a NullReferenceException here.
            Type t = EmployeeData.EmployeeFWL.GetType();

            // The property set comes from the business object type, not the request model, so each
            // business property is offered to SetObjectProperty once and the request's
            // JsonPropertyList travels with it.
            foreach (System.Reflection.PropertyInfo p in typeof(VIP.Base.BaseBO.Singapore.EmployeeFWL).GetProperties())
            {
                SetObjectProperty(result,
                                  t,
                                  p,
                                  EmployeeData.EmployeeFWL,
                                  dataToChange,
                                  EmployeeData.JsonPropertyList);
            }
        }

        /// <summary>
        /// Same pattern as the FWL method, but gated on tax country "IDN": the first Indonesia
        /// report fields record is edited, or a new one is added when none exist.
        /// </summary>
        private void SetEmployeeIndonesiaReportFieldsFields(ResultModel result, EmployeeTakeOnModel EmployeeData, VIP.Base.BaseBO.Employee.Employee employee, VIP.Base.BaseBO.EmployeeManagement.EmployeeManager manager)
        {
            if (employee.TaxCountryCode != "IDN")
                return;

            VIP.Base.BaseBO.Indonesia.EmployeeIndonesiaReportFields dataToChange;
            //if no items then add new
            if (employee.EmployeeIndonesiaReportFieldsItems.Count == 0)
                dataToChange = employee.EmployeeIndonesiaReportFieldsItems.AddNew();
            else
                dataToChange = employee.EmployeeIndonesiaReportFieldsItems[0];

            // Throws NullReferenceException if EmployeeIndonesiaReportFieldsModel is null, because
            // GetType is called on it.
            Type t = EmployeeData.EmployeeIndonesiaReportFieldsModel.GetType();

            foreach (System.Reflection.PropertyInfo p in typeof(VIP.Base.BaseBO.Indonesia.EmployeeIndonesiaReportFields).GetProperties())
            {
                SetObjectProperty(result,
                                  t,
                                  p,
                                  EmployeeData.EmployeeIndonesiaReportFieldsModel,
                                  dataToChange,
                                  EmployeeData.JsonPropertyList);
            }
        }

        /// <summary>
        /// A null or empty Addresses list returns at once, leaving resultList and LinkedRecords
        /// untouched. Every other line yields exactly one result.
        /// </summary>
        private void SetAddressFields(List<ResultModel> resultList, EmployeeTakeOnModel EmployeeData, VIP.Base.BaseBO.Employee.Employee employee, VIP.Base.BaseBO.EmployeeManagement.EmployeeManager manager, ref List<Guid> LinkedRecords)
        {
            if (EmployeeData.Addresses == null)
                return;
            if (EmployeeData.Addresses.Count == 0)
                return;

            VIP.Base.BaseBO.Entity.GenEntity entity = employee.Entity;
            // When the employee has no entity yet, one is created through the manager; addresses
            // are then looked up and added on that entity.
            if (entity == null)
            {
                //New Entity
                entity = manager.CreateNewEntity(-1, -1);
            }

            foreach (var item in EmployeeData.Addresses)
            {
                ResultModel result = new ResultModel();

                // Tagging the result with the line's APILineID lets the caller match each result
                // back to its request line.
                result.Data = new ResultDataModel(item.APILineID);

                VIP.Base.BaseBO.Entity.Address dataToChange = default;
                // The continue statements below still run the finally block, so a line whose ID is
                // not found still gets its error result added to resultList.
                try
                {
                    //Get the data to Change
                    if (item.AddressID.HasValue)
                    {
                        // An AddressID in the request means update: the record must already exist
                        // in the entity's AddressItems. Without an ID a new address is added.
                        dataToChange = entity.AddressItems.GetByKey(item.AddressID.Value);
                        if (dataToChange == null)
                        {
                            //Existing record could not be found id could be wrong
                            AddBusinessRuleToResult(result, VIP.Base.BaseBO.Entity.Address.AddressIDProperty.Name, VIP.Base.BaseBO.Entity.Address.AddressIDProperty.FriendlyName, RuleSeverity.Error, "No Address Record Found with ID: " + item.AddressID.ToString());
                            // Skipping here leaves dataToChange null, so the finally block adds no
                            // broken rules and the line's APILineID never reaches LinkedRecords.
                            continue;
                        }
                    }
                    else
                        dataToChange = entity.AddressItems.AddNew();

                    if (dataToChange == null)
                    {
                        //Something went wrong
                        continue;
                    }
                    else
                    {
                        // LinkedRecords is a ref parameter, so a list created here is the one the
                        // caller and the later collection methods see and append to.
                        if (LinkedRecords == null)
                            LinkedRecords = new List<Guid>();
                        LinkedRecords.Add(item.APILineID);
                    }

                    // Source type for the reflection copy is the request line's runtime type,
                    // while the targets are the Address business object's properties; the line's
                    // own JsonPropertyList is passed, not the employee-level one.
                    Type t = item.GetType();
                    //Address Nodes
                    foreach (System.Reflection.PropertyInfo p in typeof(VIP.Base.BaseBO.Entity.Address).GetProperties())
                    {
                        //Set Field To Value from JSON
                        SetObjectProperty(result,
                                          t,
                                          p,
                                          item,
                                          dataToChange,
                                          item.JsonPropertyList);
                    }
                }
                finally
                {
                    //Check Broken rules
                    if (dataToChange != null)
                        result.BusinessRules.AddRange(ValidationUtils.ConvertRules(dataToChange.GetBrokenRules()));

                    //Set result to success if no Error Rules
                    if (!result.ContainsErrorRules() && String.IsNullOrEmpty(result.Message))
                        result.Success = true;

                    // By this point the target's broken rules are merged in, and Success was set
                    // only if no error-severity rule exists and Message is empty. For example, an
                    // unknown AddressID adds an error rule, so the result is added with Success
                    // false.
                    resultList.Add(result);
                }
            }
        }
        /// <summary>
        /// Same flow as the address method, applied to the entity's ContactItems: update by
        /// ContactID when given, otherwise add. One result per line, success decided in the finally
        /// block.
        /// </summary>
        private void SetContactFields(List<ResultModel> resultList, EmployeeTakeOnModel EmployeeData, VIP.Base.BaseBO.Employee.Employee employee, VIP.Base.BaseBO.EmployeeManagement.EmployeeManager manager, ref List<Guid> LinkedRecords)
        {
            if (EmployeeData.Contacts == null)
                return;
            if (EmployeeData.Contacts.Count == 0)
                return;

            VIP.Base.BaseBO.Entity.GenEntity entity = employee.Entity;
            if (entity == null)
            {
                //New Entity
                entity = manager.CreateNewEntity(-1, -1);
            }

            foreach (var item in EmployeeData.Contacts)
            {
                ResultModel result = new ResultModel();

                result.Data = new ResultDataModel(item.APILineID);

                VIP.Base.BaseBO.Entity.Contact dataToChange = default;
                try
                {
                    //Get the data to Change
                    if (item.ContactID.HasValue)
                    {
                        // An unknown ContactID adds an error rule and skips the line, so nothing
                        // is copied and the APILineID is not linked.
                        dataToChange = entity.ContactItems.GetByKey(item.ContactID.Value);
                        if (dataToChange == null)
                        {
                            //Existing record could not be found id could be wrong
                            AddBusinessRuleToResult(result, VIP.Base.BaseBO.Entity.Contact.ContactIDProperty.Name, VIP.Base.BaseBO.Entity.Contact.ContactIDProperty.FriendlyName, RuleSeverity.Error, "No Contact Record Found with ID: " + item.ContactID.ToString());
                            continue;
                        }
                    }
                    else
                        dataToChange = entity.ContactItems.AddNew();

                    if (dataToChange == null)
                    {
                        //Something went wrong
                        continue;
                    }
                    else
                    {
                        if (LinkedRecords == null)
                            LinkedRecords = new List<Guid>();
                        // The line is linked only once a target contact exists, whether it was
                        // found or newly added.
                        LinkedRecords.Add(item.APILineID);
                    }

                    // Contact properties are copied by reflection from the request line, filtered
                    // through the line's JsonPropertyList.
                    Type t = item.GetType();
                    //Contact Nodes
                    foreach (System.Reflection.PropertyInfo p in typeof(VIP.Base.BaseBO.Entity.Contact).GetProperties())
                    {
                        //Set Field To Value from JSON
                        SetObjectProperty(result,
                                          t,
                                          p,
                                          item,
                                          dataToChange,
                                          item.JsonPropertyList);
                    }
                }
                finally
                {
                    //Check Broken rules 
                    if (dataToChange != null)
                        result.BusinessRules.AddRange(ValidationUtils.ConvertRules(dataToChange.GetBrokenRules()));

                    //Set result to success if no Error Rules
                    if (!result.ContainsErrorRules() && String.IsNullOrEmpty(result.Message))
                        result.Success = true;

                    // Each contact line's result goes into the shared resultList whether it
                    // succeeded, failed lookup or threw.
                    resultList.Add(result);
                }
            }
        }

        /// <summary>
        /// Bank lines follow the address pattern with three differences: linking happens before
        /// lookup, updates validate Status, and stored bank IDs plus code resolution run before the
        /// property copy.
        /// </summary>
        private void SetBankDetailFields(List<ResultModel> resultList, EmployeeTakeOnModel EmployeeData, VIP.Base.BaseBO.Employee.Employee employee, VIP.Base.BaseBO.EmployeeManagement.EmployeeManager manager, ref List<Guid> LinkedRecords)
        {
            if (EmployeeData.BankAccounts == null)
                return;
            if (EmployeeData.BankAccounts.Count == 0)
                return;

            VIP.Base.BaseBO.Entity.GenEntity entity = employee.Entity;
            if (entity == null)
            {
                //New Entity
                entity = manager.CreateNewEntity(-1, -1);
            }

            foreach (var item in EmployeeData.BankAccounts)
            {
                ResultModel result = new ResultModel();

                result.Data = new ResultDataModel(item.APILineID);

                VIP.Base.BaseBO.Entity.BankDetail dataToChange = default;
                try
                {
                    // Unlike the other collection methods, the APILineID is linked before the
                    // record lookup, so a line whose BankDetailID is not found is still in
                    // LinkedRecords.
                    if (LinkedRecords == null)
                        LinkedRecords = new List<Guid>();
                    LinkedRecords.Add(item.APILineID);

                    //Get the data to Change
                    if (item.BankDetailID.HasValue)
                    {
                        //Check whether we're trying to make a change on an inacceptable status
                        if (!String.IsNullOrEmpty(item.Status) && item.Status.ToUpper() != "I" && item.Status.ToUpper() != "A")
                        {
                            // The check runs only for updates and compares upper-cased text: "a"
                            // or "I" pass, empty or null is ignored, and "X" adds this error.
                            // Processing of the line continues after the error.
                            string msg = "Bank account details can only be set to Active (A) or Inactive (I).";

                            AddBusinessRuleToResult(result, VIP.Base.BaseBO.Entity.BankDetail.StatusProperty.Name, VIP.Base.BaseBO.Entity.BankDetail.StatusProperty.FriendlyName, RuleSeverity.Error, msg);
                        }

                        // An unknown BankDetailID adds an error rule and skips the line, so no
                        // values are copied to any record.
                        dataToChange = entity.BankDetailItems.GetByKey(item.BankDetailID.Value);
                        if (dataToChange == null)
                        {
                            //Existing record could not be found id could be wrong
                            AddBusinessRuleToResult(result, VIP.Base.BaseBO.Entity.BankDetail.BankDetailIDProperty.Name, VIP.Base.BaseBO.Entity.BankDetail.BankDetailIDProperty.FriendlyName, RuleSeverity.Error, "No Bank Detail Record Found with ID: " + item.BankDetailID.ToString());
                            continue;
                        }
                        // The stored record's bank, account type and branch IDs replace whatever
                        // the request carried for these three fields before codes are resolved and
                        // values copied.
                        item.BankID = dataToChange.BankID;
                        item.AccountTypeID = dataToChange.AccountTypeID;
                        item.BankBranchID = dataToChange.BankBranchID;
                    }
                    else
                    {
                        // No ID means a new bank detail record is added to the entity.
                        dataToChange = entity.BankDetailItems.AddNew();
                    }

                    // Runs after the stored IDs are placed on the item and before the reflection
                    // copy, so whatever IDs it leaves on the item are the ones copied onto the
                    // record.
                    ResolveCodesToIDs(result, item);

                    // Bank detail properties are copied from the request line, using the line's
                    // own JsonPropertyList.
                    Type t = item.GetType();
                    //Bank Detail Nodes
                    foreach (System.Reflection.PropertyInfo p in typeof(VIP.Base.BaseBO.Entity.BankDetail).GetProperties())
                    {
                        //Set Field To Value from JSON
                        SetObjectProperty(result,
                                          t,
                                          p,
                                          item,
                                          dataToChange,
                                          item.JsonPropertyList);
                    }
                }
                finally
                {
                    //Check Broken rules
                    if (dataToChange != null)
                        result.BusinessRules.AddRange(ValidationUtils.ConvertRules(dataToChange.GetBrokenRules()));

                    //Set result to success if no Error Rules
                    if (!result.ContainsErrorRules() && String.IsNullOrEmpty(result.Message))
                        result.Success = true;

                    // The bank line's result is added in every path, including the not-found skip.
                    resultList.Add(result);
                }
            }
        }
        /// <summary>
        /// Driver's licence lines use the same update-by-ID or add-new flow as addresses, against
        /// the entity's DriversLicensesItems.
        /// </summary>
        private void SetDriversLicenseFields(List<ResultModel> resultList, EmployeeTakeOnModel EmployeeData, VIP.Base.BaseBO.Employee.Employee employee, VIP.Base.BaseBO.EmployeeManagement.EmployeeManager manager, ref List<Guid> LinkedRecords)
        {
            if (EmployeeData.DriversLicenses == null)
                return;
            if (EmployeeData.DriversLicenses.Count == 0)
                return;

            VIP.Base.BaseBO.Entity.GenEntity entity = employee.Entity;
            if (entity == null)
            {
                //New Entity
                entity = manager.CreateNewEntity(-1, -1);
            }

            foreach (var item in EmployeeData.DriversLicenses)
            {
                ResultModel result = new ResultModel();

                result.Data = new ResultDataModel(item.APILineID);

                VIP.Base.BaseBO.Entity.DriversLicenses dataToChange = default;
                try
                {

                    //Get the data to Change
                    if (item.DriversLicensesID.HasValue)
                    {
                        // An unknown DriversLicensesID adds an error rule and skips the line
                        // without linking its APILineID.
                        dataToChange = entity.DriversLicensesItems.GetByKey(item.DriversLicensesID.Value);
                        if (dataToChange == null)
                        {
                            //Existing record could not be found id could be wrong
                            AddBusinessRuleToResult(result, VIP.Base.BaseBO.Entity.DriversLicenses.DriversLicensesIDProperty.Name, VIP.Base.BaseBO.Entity.DriversLicenses.DriversLicensesIDProperty.FriendlyName, RuleSeverity.Error, "No Drivers License Record Found with ID: " + item.DriversLicensesID.ToString());
                            continue;
                        }
                    }
                    else
                        dataToChange = entity.DriversLicensesItems.AddNew();

                    if (dataToChange == null)
                    {
                        //Something went wrong
                        continue;

                    }
                    else
                    {
                        if (LinkedRecords == null)
                            LinkedRecords = new List<Guid>();
                        // Linking happens only after a target licence record has been found or
                        // added.
                        LinkedRecords.Add(item.APILineID);
                    }

                    // Licence properties are copied by reflection from the request line, filtered
                    // by its JsonPropertyList.
                    Type t = item.GetType();
                    //Drivers License Nodes
                    foreach (System.Reflection.PropertyInfo p in typeof(VIP.Base.BaseBO.Entity.DriversLicenses).GetProperties())
                    {
                        //Set Field To Value from JSON
                        SetObjectProperty(result,
                                          t,
                                          p,
                                          item,
                                          dataToChange,
                                          item.JsonPropertyList);
                    }
                }
                finally
                {
                    //Check Broken rules
                    if (dataToChange != null)
                        result.BusinessRules.AddRange(ValidationUtils.ConvertRules(dataToChange.GetBrokenRules()));

                    //Set result to success if no Error Rules
                    if (!result.ContainsErrorRules() && String.IsNullOrEmpty(result.Message))
                        result.Success = true;

                    // One result per licence line reaches resultList, whichever path the line
                    // took.
                    resultList.Add(result);
                }
            }
        }

        /// <summary>
        /// UIF values are applied only when the request's JsonPropertyList names at least one of
        /// UIFStatusID, UIFStatusCode or UIFStartDate; otherwise nothing changes.
        /// </summary>
        private void SetUIF(ResultModel result, EmployeeTakeOnModel EmployeeData, VIP.Base.BaseBO.Employee.Employee employee, VIP.Base.BaseBO.EmployeeManagement.EmployeeManager manager)
        {
            if (EmployeeData == null || EmployeeData.JsonPropertyList == null)
                return;

            if (!EmployeeData.JsonPropertyList.Contains("UIFStatusID") && !EmployeeData.JsonPropertyList.Contains("UIFStatusCode") && !EmployeeData.JsonPropertyList.Contains("UIFStartDate"))
                return;

            // Items are fetched on demand; if the collection is still null after fetching, the
            // method gives up silently.
            if (employee.EmployeeUIFItems == null)
                employee.FetchEmployeeUIFItems();
            if (employee.EmployeeUIFItems == null)
                return;

            VIP.Base.BaseBO.Employee.EmployeeUIF dataToChange = null;
            //if no items then add new
            if (employee.EmployeeUIFItems.Count > 0)
            {
                //Update the Default ones (probably only one but just in case save them all)
                foreach (var item in employee.EmployeeUIFItems)
                {
                    // On an update action, for SGP employees, the start date and status are also
                    // written directly onto every visited item whose status already equals the
                    // incoming status, before the default record is chosen.
                    if (APIHeaderObject.Action == "U" && item.UIFStatusID == EmployeeData.Employee.UIFStatusID)
                    {
                        if (employee.TaxCountryCode == "SGP")
                        {
                            if (EmployeeData.JsonPropertyList.Contains("UIFStartDate"))
                                SetPropertyAPI(result, VIP.Base.BaseBO.Employee.EmployeeUIF.StartDateProperty.Name, EmployeeData.Employee.UIFStartDate, item, "", false);

                            if (EmployeeData.JsonPropertyList.Contains("UIFStatusID") || EmployeeData.JsonPropertyList.Contains("UIFStatusCode"))
                                SetPropertyAPI(result, VIP.Base.BaseBO.Employee.EmployeeUIF.UIFStatusIDProperty.Name, EmployeeData.Employee.UIFStatusID, item, "", false);
                        }
                    }

                    // The loop stops at the first item with DefaultInd set, so items after it are
                    // not visited by the SGP update above. If none is the default, dataToChange
                    // stays null.
                    if (item.DefaultInd == false)
                        continue;
                    else
                    {
                        dataToChange = item;
                        break;
                    }
                }
            }
            else
                if (employee.TaxCountryCode == "ZAF" || employee.TaxCountryCode == "MOZ" || employee.TaxCountryCode == "NAM" || employee.TaxCountryCode == "SGP")
                dataToChange = employee.EmployeeUIFItems.AddNewRec();
            else
                return;

            // Reached as null when items exist but none is marked default, so nothing further is
            // updated.
            if (dataToChange == null)
                return;

            //After everything has been updated or if new, update the default
            if (EmployeeData.JsonPropertyList.Contains("UIFStatusID") || EmployeeData.JsonPropertyList.Contains("UIFStatusCode"))
                SetPropertyAPI(result, VIP.Base.BaseBO.Employee.EmployeeUIF.UIFStatusIDProperty.Name, EmployeeData.Employee.UIFStatusID, dataToChange, "", false);

            // The employee's own UIFStatusID is updated only when the default record now holds the
            // incoming status, it differs from the employee's current value, and a status field
            // was sent.
            if (dataToChange.UIFStatusID == EmployeeData.Employee.UIFStatusID && employee.UIFStatusID != EmployeeData.Employee.UIFStatusID)
            {
                if (EmployeeData.JsonPropertyList.Contains("UIFStatusID") || EmployeeData.JsonPropertyList.Contains("UIFStatusCode"))
                    employee.UIFStatusID = EmployeeData.Employee.UIFStatusID;
            }

            // Start date is written to the default record only for SGP employees, and only if
            // UIFStartDate was sent.
            if (employee.TaxCountryCode == "SGP")
                if (EmployeeData.JsonPropertyList.Contains("UIFStartDate"))
                    SetPropertyAPI(result, VIP.Base.BaseBO.Employee.EmployeeUIF.StartDateProperty.Name, EmployeeData.Employee.UIFStartDate, dataToChange, "", false);

            // Uses the employee's status as possibly just updated above: if the incoming status
            // was 27 and was copied to the employee, DefaultInd is not set here.
            if (employee.UIFStatusID != 27 && employee.UIFStatusID != 26)
                if (EmployeeData.JsonPropertyList.Contains("UIFStatusID") || EmployeeData.JsonPropertyList.Contains("UIFStatusCode"))
                    SetPropertyAPI(result, VIP.Base.BaseBO.Employee.EmployeeUIF.DefaultIndProperty.Name, true, dataToChange, "", false);
        }
    }
}
