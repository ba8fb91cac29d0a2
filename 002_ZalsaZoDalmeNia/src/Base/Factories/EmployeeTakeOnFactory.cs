/*
 * Turns a batch of API lines into employee take-on models, processes them and returns a list of
 * results. ProcessAllLines deserialises each line's JSON according to its LineType. A first pass
 * reads employee lines ("E") and checks pay-period capture status where a company rule is given. A
 * second pass reads address, contact, bank, licence, hierarchy and generic-field lines, calling
 * CheckAndAddEmployeeTakeOnRecord when no employee line was seen for that employee code. Child
 * items are then attached to employee models by GroupKey, and each model goes to ProcessModel on a
 * thread-pool task, with tasks awaited in batches sized by processItemCount. ProcessModelList runs
 * ProcessModel one model at a time instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZalsaZo.DalmeNia.Models;
using ZalsaZo.DalmeNia.Models.Custom;
using VIP.Base.BaseBO.API;
using VIP.Base.BaseBO.Company;
using VIP.Base.BaseCsla;
using VIP.BaseInterfaces.WebAPI.Base;

namespace ZalsaZo.DalmeNia.Base.Factories
{
    public partial class EmployeeTakeOnFactory : APIFactoryBase, IAPIFactory, IDisposable
    {
        /// <summary>
        /// Returns the failure results of individual lines, followed by every result from
        /// ProcessModel. SaveItems is passed straight to ProcessModel. When processItemCount is
        /// null or negative, all tasks are awaited once, at the last model. When it is positive,
        /// tasks are awaited each time that many are pending: for 5 models and a count of 2, waits
        /// happen after models 2, 4 and 5. When it is 0, the wait happens once Count - 1 tasks are
        /// pending, and again at the last model.
        /// </summary>
        private async Task<List<IResultModel>> ProcessAllLines(APILineList APILines, bool SaveItems = true, int? processItemCount = null)
        {
            List<IResultModel> resultList = new List<IResultModel>();
            // A null or empty batch returns a single failure and does nothing else.
            if (APILines == null || !APILines.Any()) // employee data not received
            {
                var result = new ResultModel();
                result.Success = false;
                result.Message = "No Line Data Items received.";
                resultList.Add(result);
                return resultList;
            }

            // Per-type buckets for the child lines read in the second pass. Each is emptied as its
            // items are attached to the employee models below.
            List<EmployeeTakeOnModel> EmployeeTakeOnModelList = new List<EmployeeTakeOnModel>();//0
            List<AddressModel> AddressModelList = new List<AddressModel>();//1
            List<ContactModel> ContactModelList = new List<ContactModel>();//2
            List<BankDetailModel> BankDetailModelList = new List<BankDetailModel>();//3
            List<DriversLicenseModel> DriversLicenseModelList = new List<DriversLicenseModel>();//4
            List<EmployeeRuleHierarchyRelModel> EmployeeRuleHierarchyRelModelList = new List<EmployeeRuleHierarchyRelModel>();//5
            List<EmployeeGenericFieldModel> EmployeeGenericFieldModelList = new List<EmployeeGenericFieldModel>();// 6

            // Employee codes that already have a model. Child lines use it to decide whether a
            // record must still be added for their code. Codes from "E" lines are added without a
            // duplicate check.
            List<string> hasEmployeeRecordList = new List<string>();
            // first build an employee record list to wrap all the other LineData Items with
            // this must be 1 to 1 mapping with the EmployeeCode received in the LineData Items
            foreach (APILine apiLine in APILines)
            {
                // Employee lines are read in a pass of their own, so that the second pass knows
                // every code with an "E" line, whatever the order of the lines.
                if (apiLine.LineType == "E")
                {
                    var result = new ResultModel();
                    var model = await ResolveJSonStringToModel<EmployeeTakeOnModel>(apiLine.LineData, result);
                    if (model != null)
                    {
                        // check the paypointcapture status too
                        CompanyRule companyRule = null;
                        // Without a CompanyRuleID the pay-period check is skipped and the model is
                        // accepted.
                        if (model.EmployeeRule.CompanyRuleID != null)
                            companyRule = CompanyRule.GetCompanyRule((int)model.EmployeeRule.CompanyRuleID);
                        if (companyRule != null)
                        {
                            // A failed capture-status check ends the whole call at once. It
                            // returns the line failures gathered so far plus this one, and no
                            // model is processed.
                            if (!ValidPayPeriodCaptureStatus(companyRule, result))
                            {
                                result.Success = false;
                                resultList.Add(result);
                                return resultList;
                            }
                        }
                        // The model is added before its line ID and group key are set. The list
                        // holds the same object, so the values set next still apply.
                        EmployeeTakeOnModelList.Add(model);
                        model.APILineID = apiLine.APILineID;
                        model.GroupKey = apiLine.GroupKey;
                        // Recording the code stops later child lines with the same code from
                        // calling CheckAndAddEmployeeTakeOnRecord.
                        hasEmployeeRecordList.Add(model.Employee.EmployeeCode);
                    }

                    // Every result is tagged with its line ID so a failure can be traced back to
                    // the line that caused it.
                    if (result.Data == null)
                        result.Data = new ResultDataModel(apiLine.APILineID);

                    // Only failures are kept; results of lines that parsed successfully are
                    // dropped here.
                    if (!result.Success)
                        resultList.Add(result);
                }

            }

            // Next pass, process the AddressLine items. They are added to the Employee with the same EmployeeCode
            foreach (APILine apiLine in APILines)
            {
                if (apiLine.LineType == "A")
                {
                    var result = new ResultModel();
                    var model = await ResolveJSonStringToModel<AddressModel>(apiLine.LineData, result);
                    if (model != null)
                    {
                        AddressModelList.Add(model);
                        model.APILineID = apiLine.APILineID;
                        model.GroupKey = apiLine.GroupKey;
                    }

                    // we trap this error here becuase it is more specific
                    //// but after we added the item to the list
                    if (result.Data == null)
                        result.Data = new ResultDataModel(apiLine.APILineID);

                    // A record is added only when the line parsed, succeeded and its code has no
                    // record yet. result is passed to the call and checked afterwards, so any
                    // failure the call leaves on it is reported by the check below.
                    if (model != null && !hasEmployeeRecordList.Contains(model.EmployeeCode) && result.Success) // no employee record has been sent
                    {
                        CheckAndAddEmployeeTakeOnRecord(EmployeeTakeOnModelList, result, model.EmployeeCode, model.CompanyCode, model.CompanyRuleCode, model.GroupKey, model.APILineID);
                        // The code is recorded even if the call left a failure on result, so later
                        // lines with this code do not call it again.
                        hasEmployeeRecordList.Add(model.EmployeeCode);  // prevent the same code being processed again
                    }

                    if (!result.Success)
                        resultList.Add(result);
                }
                else if (apiLine.LineType == "C")
                {
                    var result = new ResultModel();
                    var model = await ResolveJSonStringToModel<ContactModel>(apiLine.LineData, result);
                    if (model != null)
                    {
                        ContactModelList.Add(model);
                        model.APILineID = apiLine.APILineID;
                        model.GroupKey = apiLine.GroupKey;
                    }

                    // we trap this error here becuase it is more specific
                    //// but after we added the item to the list
                    if (result.Data == null)
                        result.Data = new ResultDataModel(apiLine.APILineID);

                    // Same handling as for address lines, using the code fields of the contact
                    // model.
                    if (model != null && !hasEmployeeRecordList.Contains(model.EmployeeCode) && result.Success) // no employee record has been sent
                    {
                        CheckAndAddEmployeeTakeOnRecord(EmployeeTakeOnModelList, result, model.EmployeeCode, model.CompanyCode, model.CompanyRuleCode, model.GroupKey, model.APILineID);
                        hasEmployeeRecordList.Add(model.EmployeeCode);  // prevent the same code being processed again
                    }

                    if (!result.Success)
                        resultList.Add(result);
                }
                else if (apiLine.LineType == "B")
                {
                    var result = new ResultModel();
                    var model = await ResolveJSonStringToModel<BankDetailModel>(apiLine.LineData, result);
                    if (model != null)
                    {
                        BankDetailModelList.Add(model);
                        model.APILineID = apiLine.APILineID;
                        model.GroupKey = apiLine.GroupKey;
                    }

                    // we trap this error here becuase it is more specific
                    //// but after we added the item to the list
                    if (result.Data == null)
                        result.Data = new ResultDataModel(apiLine.APILineID);

                    // Same handling as for address lines, using the code fields of the bank detail
                    // model.
                    if (model != null && !hasEmployeeRecordList.Contains(model.EmployeeCode) && result.Success) // no employee record has been sent
                    {
                        CheckAndAddEmployeeTakeOnRecord(EmployeeTakeOnModelList, result, model.EmployeeCode, model.CompanyCode, model.CompanyRuleCode, model.GroupKey, model.APILineID);
                        hasEmployeeRecordList.Add(model.EmployeeCode);  // prevent the same code being processed again
                    }

                    if (!result.Success)
                        resultList.Add(result);
                }
                else if (apiLine.LineType == "D")
                {
                    var result = new ResultModel();
                    var model = await ResolveJSonStringToModel<DriversLicenseModel>(apiLine.LineData, result);
                    if (model != null)
                    {
                        DriversLicenseModelList.Add(model);
                        model.APILineID = apiLine.APILineID;
                        model.GroupKey = apiLine.GroupKey;
                    }

                    // we trap this error here becuase it is more specific
                    //// but after we added the item to the list
                    if (result.Data == null)
                        result.Data = new ResultDataModel(apiLine.APILineID);

                    // Same handling as for address lines, using the code fields of the licence
                    // model.
                    if (model != null && !hasEmployeeRecordList.Contains(model.EmployeeCode) && result.Success) // no employee record has been sent
                    {
                        CheckAndAddEmployeeTakeOnRecord(EmployeeTakeOnModelList, result, model.EmployeeCode, model.CompanyCode, model.CompanyRuleCode, model.GroupKey, model.APILineID);
                        hasEmployeeRecordList.Add(model.EmployeeCode);  // prevent the same code being processed again
                    }

                    if (!result.Success)
                        resultList.Add(result);
                }
                else if (apiLine.LineType == "H") // Hierarchy
                {
                    var result = new ResultModel();
                    var model = await ResolveJSonStringToModel<EmployeeRuleHierarchyRelModel>(apiLine.LineData, result);
                    if (model != null)
                    {
                        EmployeeRuleHierarchyRelModelList.Add(model);
                        model.APILineID = apiLine.APILineID;
                        model.GroupKey = apiLine.GroupKey;
                    }

                    // we trap this error here becuase it is more specific
                    //// but after we added the item to the list
                    if (result.Data == null)
                        result.Data = new ResultDataModel(apiLine.APILineID);

                    // Same handling as for address lines, using the code fields of the hierarchy
                    // model.
                    if (model != null && !hasEmployeeRecordList.Contains(model.EmployeeCode) && result.Success) // no employee record has been sent
                    {
                        CheckAndAddEmployeeTakeOnRecord(EmployeeTakeOnModelList, result, model.EmployeeCode, model.CompanyCode, model.CompanyRuleCode, model.GroupKey, model.APILineID);
                        hasEmployeeRecordList.Add(model.EmployeeCode);  // prevent the same code being processed again
                    }

                    if (!result.Success)
                        resultList.Add(result);
                }
                else if (apiLine.LineType == "F") //GenericFieldData
                {
                    var result = new ResultModel();
                    // Generic-field lines are parsed as a full EmployeeTakeOnModel, but only its
                    // GenericFields are kept. The parsed employee model itself never joins
                    // EmployeeTakeOnModelList.
                    var model = await ResolveJSonStringToModel<EmployeeTakeOnModel>(apiLine.LineData, result);
                    if (model != null)
                    {
                        model.APILineID = apiLine.APILineID;
                        model.GroupKey = apiLine.GroupKey;
                        // Each field is stamped with this line's ID and GroupKey, because the
                        // attach step below matches fields by GroupKey alone. A null GenericFields
                        // is treated as empty.
                        foreach (var item in model.GenericFields ?? Enumerable.Empty<EmployeeGenericFieldModel>())
                        {
                            item.APILineID = apiLine.APILineID;
                            item.GroupKey = apiLine.GroupKey;
                        }
                        EmployeeGenericFieldModelList.AddRange(model.GenericFields ?? Enumerable.Empty<EmployeeGenericFieldModel>());
                    }

                    // we trap this error here becuase it is more specific
                    //// but after we added the item to the list
                    if (result.Data == null)
                        result.Data = new ResultDataModel(apiLine.APILineID);
                    // Here the codes come from the nested Employee and EmployeeRule objects rather
                    // than from top-level properties.
                    if (model != null && !hasEmployeeRecordList.Contains(model.Employee.EmployeeCode) && result.Success) // no employee record has been sent
                    {
                        CheckAndAddEmployeeTakeOnRecord(EmployeeTakeOnModelList, result, model.Employee.EmployeeCode, model.Employee.CompanyCode, model.EmployeeRule.CompanyRuleCode, model.GroupKey, model.APILineID);
                        hasEmployeeRecordList.Add(model.Employee.EmployeeCode);  // prevent the same code being processed again
                    }

                    if (!result.Success)
                        resultList.Add(result);
                }

            }
            // With no employee models, any line failures are returned as they are. Otherwise one
            // failure is returned, tagged with the APIHeaderID of the first line.
            if (EmployeeTakeOnModelList == null || !EmployeeTakeOnModelList.Any()) // employee data not received
            {
                if (resultList.Any())
                    return resultList;
                var result = new ResultModel();
                result.Success = false;
                result.Message = "No Employee Items to Process.";
                if (APILines != null && APILines.Any())
                    result.Data = new ResultDataModel(APILines[0].APIHeaderID);
                resultList.Add(result);
                return resultList;
            }
            // Tasks started but not yet awaited. The list is cleared after each batch wait.
            List<Task<List<ResultModel>>> listAPILineResults = new List<Task<List<ResultModel>>>();
            // One-based position of the current model. It decides when the last model is reached
            // and is also the progress value reported.
            int counter = 1;

            foreach (var model in EmployeeTakeOnModelList)
            {
                // Children are matched to employees by GroupKey, not by employee code. The i--
                // after Remove keeps the index on the element that slid into the removed slot. For
                // example, with [g1, g2, g1] and model g1, index 0 is taken, then g2 is checked at
                // index 0, then the second g1 at index 1. Removing an item means it is attached
                // only once.
                for (int i = 0; i < AddressModelList.Count; i++)
                {
                    if (AddressModelList[i].GroupKey == model.GroupKey)
                    {
                        // The collection is created only when a match exists, so a model with no
                        // matching children keeps whatever the JSON gave it, possibly null.
                        if (model.Addresses == null)
                            model.Addresses = new List<AddressModel>();
                        model.Addresses.Add(AddressModelList[i]);
                        AddressModelList.Remove(AddressModelList[i--]);
                    }
                }
                // Same attach-and-remove scan as for addresses, for contacts.
                for (int i = 0; i < ContactModelList.Count; i++)
                {
                    if (ContactModelList[i].GroupKey == model.GroupKey)
                    {
                        if (model.Contacts == null)
                            model.Contacts = new List<ContactModel>();
                        model.Contacts.Add(ContactModelList[i]);
                        ContactModelList.Remove(ContactModelList[i--]);
                    }
                }
                // Same attach-and-remove scan as for addresses, for bank accounts.
                for (int i = 0; i < BankDetailModelList.Count; i++)
                {
                    if (BankDetailModelList[i].GroupKey == model.GroupKey)
                    {
                        if (model.BankAccounts == null)
                            model.BankAccounts = new List<BankDetailModel>();
                        model.BankAccounts.Add(BankDetailModelList[i]);
                        BankDetailModelList.Remove(BankDetailModelList[i--]);
                    }
                }
                // Same attach-and-remove scan as for addresses, for licences.
                for (int i = 0; i < DriversLicenseModelList.Count; i++)
                {
                    if (DriversLicenseModelList[i].GroupKey == model.GroupKey)
                    {
                        if (model.DriversLicenses == null)
                            model.DriversLicenses = new List<DriversLicenseModel>();
                        model.DriversLicenses.Add(DriversLicenseModelList[i]);
                        DriversLicenseModelList.Remove(DriversLicenseModelList[i--]);
                    }
                }
                // Same attach-and-remove scan as for addresses, for hierarchy links.
                for (int i = 0; i < EmployeeRuleHierarchyRelModelList.Count; i++)
                {
                    if (EmployeeRuleHierarchyRelModelList[i].GroupKey == model.GroupKey)
                    {
                        if (model.Hierarchies == null)
                            model.Hierarchies = new List<EmployeeRuleHierarchyRelModel>();
                        model.Hierarchies.Add(EmployeeRuleHierarchyRelModelList[i]);
                        EmployeeRuleHierarchyRelModelList.Remove(EmployeeRuleHierarchyRelModelList[i--]);
                    }
                }
                // Fields from "F" lines are appended to any GenericFields that came with the
                // employee's own JSON.
                for (int i = 0; i < EmployeeGenericFieldModelList.Count; i++)
                {
                    if (EmployeeGenericFieldModelList[i].GroupKey == model.GroupKey)
                    {
                        if (model.GenericFields == null)
                            model.GenericFields = new List<EmployeeGenericFieldModel>();
                        model.GenericFields.Add(EmployeeGenericFieldModelList[i]);
                        EmployeeGenericFieldModelList.Remove(EmployeeGenericFieldModelList[i--]);
                    }
                }
                try
                {
                    // ProcessModel runs on the thread pool, so models in the same batch run at the
                    // same time. The foreach variable is a fresh variable for each iteration, so
                    // each lambda captures its own model.
                    Task<List<ResultModel>> task = Task.Run(() => ProcessModel(model, SaveItems));
                    listAPILineResults.Add(task);
                    // First clause: a positive processItemCount caps the batch. Second clause: 0
                    // means one large batch of Count - 1 tasks. Third clause: at the last model,
                    // whatever is still pending is always awaited.
                    if ((processItemCount > 0 && listAPILineResults.Count >= processItemCount) ||
                        (processItemCount == 0 && listAPILineResults.Count == EmployeeTakeOnModelList.Count - 1) ||
                        counter == EmployeeTakeOnModelList.Count)
                    {
                        var taskArray = listAPILineResults.ToArray();
                        // Task.WaitAll blocks the calling thread until the batch ends. If any task
                        // throws, WaitAll throws an AggregateException that leaves this method,
                        // and the results already gathered are not returned.
                        Task.WaitAll(taskArray);
                        foreach (var taskItem in taskArray)
                        {
                            var resultItemList = taskItem.Result;
                            foreach (var resultItem in resultItemList)
                            {
                                // Every result in a batch reports the same counter value. For
                                // example, a batch of two waited at model 2 of 5 reports "2 of 5"
                                // for each of its results.
                                ReportProgress(counter, EmployeeTakeOnModelList.Count, resultItem);
                                resultList.Add(resultItem);
                            }
                        }
                        // A new list starts the next batch; the awaited tasks are no longer
                        // referenced.
                        listAPILineResults = new List<Task<List<ResultModel>>>();
                    }
                }
                finally
                {
                    // The counter advances once per model, including when the try block throws, so
                    // it stays equal to the model's position.
                    counter++;
                }
            }

            return resultList;
        }

        /// <summary>
        /// Runs ProcessModel for each model in order on the calling thread and concatenates their
        /// results. Unlike ProcessAllLines, no grouping or batching takes place, and SaveItem
        /// defaults to false.
        /// </summary>
        private List<ResultModel> ProcessModelList(List<EmployeeTakeOnModel> modelList, bool SaveItem = false)
        {
            List<ResultModel> resultList = new List<ResultModel>();
            try
            {
                // set up MT execute here
                VIPGlobalData.PrepareMultithread();

                // Models are processed in list order. An exception from any model stops the loop
                // and leaves through the finally block below.
                foreach (var model in modelList)
                {
                    var rList = ProcessModel(model, SaveItem);
                    resultList.AddRange(rList);
                }

            }
            finally
            {
                // Clearing _employeeLeaveTransactions in finally means its contents are not
                // carried into the next call, even when processing throws.
                _employeeLeaveTransactions = null;
            }
            return resultList;
        }

    }
}
