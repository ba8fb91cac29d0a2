/*
 * Cancels leave transactions submitted as API lines, either only validating the cancellation or
 * also saving it. Validate and Process handle one JSON model each; ValidateAll and ProcessAll
 * parse a list of lines, group the models by employee and run each employee's group on its own
 * task through ProcessModelList. Each model ends in ProcessModel, which checks the pay period
 * capture status, finds the transaction in the employee's leave list and cancels it. The
 * employee's leave list is kept in a thread-static field so one employee's items on one thread
 * share it, and the period check result is cached per company rule across threads.
 */
using Csla;
using ZalsaZo.DalmeNia.Models;
using ZalsaZo.DalmeNia.Validation;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VIP.Base.BaseBO.API;
using VIP.Base.BaseBO.Company;
using VIP.Base.BaseBO.Company.ReadOnly;
using VIP.Base.BaseBO.EmployeeManagement;
using VIP.Base.BaseBO.Leave;
using VIP.Base.BaseCsla;
using VIP.Base.Localizer;
using VIP.BaseInterfaces.WebAPI.Base;

namespace ZalsaZo.DalmeNia.Base.Factories
{
    public class CancelLeaveTransactionFactory : APIFactoryBase, IAPIFactory, System.IDisposable
    {
        /// <summary>
        /// One leave list per thread: ProcessModel loads it once and, when told not to clear it,
        /// reuses it for the same employee's later items on that thread. ProcessModelList nulls it
        /// in its finally block.
        /// </summary>
        [System.ThreadStatic]
        private static LeaveTransactionList _employeeLeaveTransactions;

        /// <summary>
        /// Shared progress counters for ReportProgress; the total is set by ValidateAll or
        /// ProcessAll before any line is processed.
        /// </summary>
        private int _progressItemCount = 1;
        private int _totalItemsToProcess = 1;

        /// <summary>
        /// Cache of the capture status check, keyed by company rule ID; true means processing may
        /// go ahead. Shared by all tasks, so it is read and written under a lock.
        /// </summary>
        protected Dictionary<int, bool> companyRuleList = new Dictionary<int, bool>();

        /// <summary>
        /// Returns the cached verdict for the employee's company rule, or computes it once from the
        /// active pay period. A "Stop All" verdict writes the message into result. If no active
        /// period is found it returns false at once, caches nothing and leaves result unchanged.
        /// </summary>
        protected bool CheckPeriodStatus(EmployeeUber employeeUber, Models.ResultModel result)
        {
            bool ok = true;
            lock (companyRuleList)
            if (companyRuleList.ContainsKey(employeeUber.CompanyRuleID))
            {
                ok = companyRuleList[employeeUber.CompanyRuleID];
            }
            else
            {
                // The period is looked up from the global active period ID, not from the employee,
                // so every company rule is checked against the same period.
                PayPeriodGen currentPayPeriod = VIP.Base.BaseBO.Company.StaticCSLAObjects.PayPeriodGenParameterNOSECURITY.GetByKey(VIPGlobalData.GlobalCompanyData.ActivePeriodID);
                if (currentPayPeriod == null)
                {
                    return false;
                }
                // Capture status "A" blocks the cancel; any other status leaves ok true.
                if (currentPayPeriod.CaptureStatus == "A") ok = false;//stop all

                // Runs inside the lock, so two tasks with the same company rule cannot both add
                // the key.
                companyRuleList.Add(employeeUber.CompanyRuleID, ok);
            }

            if (!ok)
            {
                result.Message = "Unable to Process due to Capture Status = Stop All.";
                result.Success = false;
            }

            return ok;
        }

        /// <summary>
        /// Validates a Single leave Transaction Cancel Object.
        /// </summary>
        /// <param name="JSonString"></param>
        /// <param name="header"></param>
        /// <returns>Returns True if the Cancel leave transaction is able to be Saved.</returns>
        public async Task<IResultModel> Validate(string JSonString, APIHeader header)
        {
            // On a parse failure the model is null and result already holds the error set by
            // ResolveJSonStringToModel.
            var result = new Models.ResultModel();

            var model = await ResolveJSonStringToModel<CancelLeaveTransactionModel>(JSonString, result);

            if (model == null)
                return result;
            // clearLeaveTransactionList is true, so the leave list is fetched fresh and released
            // again, and SaveItem is false, so only broken rules are reported.
            result = await Task.Run(() => ProcessModel(model, true, false));
            return result;
        }

        /// <summary>
        /// Will attempt to Validate all Cancel Leave Transaction Objects in the apiLine List.
        /// </summary>
        /// <param name="APILines"></param>
        /// <param name="processItemCount">Sets the number of Save operations that can be executed in parallel.  Set to 0 to only process them ALL in parallel.</param>
        /// <returns>Returns a List of Results containing the information if each Validate is valid or not.</returns>
        public async Task<List<IResultModel>> ValidateAll(APILineList APILines, int? processItemCount = null)
        {
            // Sets the denominator used in progress reports before the lines are processed.
            _totalItemsToProcess = APILines.Count;
            return await ProcessAllLines(APILines, false, processItemCount);
        }

        public async Task<IResultModel> Process(string JSonString, APIHeader header)
        {
            var result = new Models.ResultModel();

            var model = await ResolveJSonStringToModel<CancelLeaveTransactionModel>(JSonString, result);

            if (model == null)
                return result;
            // Same path as Validate except that SaveItem is true, so the cancelled transaction is
            // calculated and saved.
            result = await Task.Run(() => ProcessModel(model, true, true));
            return result;
        }

        /// <summary>
        /// Same as ValidateAll but saves each cancellation.
        /// </summary>
        public async Task<List<IResultModel>> ProcessAll(APILineList APILines, int? processItemCount = null)
        {
            _totalItemsToProcess = APILines.Count;
            return await ProcessAllLines(APILines, true, processItemCount);
        }

        /// <summary>
        /// Reports false through IAPIFactory; ProcessAllLines still runs employee groups on
        /// separate tasks.
        /// </summary>
        public bool ProcessMultiThreaded() => false;

        #region Private Methods

        /// <summary>
        /// Parses every line, then processes the models in batches of employee groups. Lines that
        /// fail to parse add their error result, and the per-model results follow in employee
        /// order.
        /// </summary>
        private async Task<List<IResultModel>> ProcessAllLines(APILineList APILines, bool SaveItems = true, int? processItemCount = null)
        {
            List<IResultModel> resultList = new List<IResultModel>();

            // An empty or null line list gives a single failure result instead of an empty list.
            if (APILines == null || !APILines.Any())
            {
                var result = new Models.ResultModel
                {
                    Success = false,
                    Message = "No Line Data Items received."
                };
                resultList.Add(result);
                return resultList;
            }

            List<CancelLeaveTransactionModel> leaveTransactionModelList = new List<CancelLeaveTransactionModel>();

            foreach (var apiLine in APILines)
            {
                // Lines with status "K" are skipped and produce no result.
                if (apiLine.Status == "K") //Line Complete
                    continue;

                var result = new Models.ResultModel();
                var model = await ResolveJSonStringToModel<CancelLeaveTransactionModel>(apiLine.LineData, result);
                if (model != null)
                {
                    leaveTransactionModelList.Add(model);
                    model.APILineID = apiLine.APILineID;
                }

                // Ties each parse result to its API line so errors can be matched back to it.
                if (result.Data == null) result.Data = new ResultDataModel(apiLine.APILineID);

                // Only failed parses are reported here; successful ones get their result later
                // from ProcessModel.
                if (!result.Success) resultList.Add(result);
            }

            // Reached when every line was skipped or failed to parse.
            if (leaveTransactionModelList == null || !leaveTransactionModelList.Any())
            {
                var result = new Models.ResultModel
                {
                    Success = false,
                    Message = "No Leave Transaction Items to Process."
                };
                resultList.Add(result);
                return resultList;
            }

            //Group by employee to allow multiple cancellations for each employee on a single thread.
            leaveTransactionModelList = leaveTransactionModelList.OrderBy(a => a.EmployeeID).ToList();

            // Models whose EmployeeID is still 0 are left out of this count, so no group is built
            // for them and they are not processed.
            Dictionary<int, int> employeeLeaveItemCount = new Dictionary<int, int>();
            //count Leave Items per employee
            foreach (var model in leaveTransactionModelList)
            {
                if (model.EmployeeID == 0)
                    continue;

                if (!employeeLeaveItemCount.ContainsKey(model.EmployeeID))
                    employeeLeaveItemCount.Add(model.EmployeeID, 1);
                else
                    employeeLeaveItemCount[model.EmployeeID]++;
            }

            // Tasks in the current batch; each returns the results for one employee's group.
            List<Task<List<Models.ResultModel>>> listAPILineResults = new List<Task<List<Models.ResultModel>>>();

            int counter = 1;

            //Now go Process in groups by employee.
            foreach (var employeeLeaveCountItem in employeeLeaveItemCount)
            {
                try
                {
                    var employeeLeaveItems = leaveTransactionModelList.Where(a => a.EmployeeID == employeeLeaveCountItem.Key).ToList();

                    var t = Task.Run(() => ProcessModelList(employeeLeaveItems, false, SaveItems));
                    listAPILineResults.Add(t);

                    // Decides when to wait for the batch. Example with employees A, B and C and
                    // processItemCount 2: A and B start, the count reaches 2, both are awaited and
                    // their results added; C is then the last employee (counter 3) so it is
                    // awaited alone. With a null processItemCount both comparisons are false, so
                    // every group starts and all are awaited at the last employee.
                    if ((processItemCount > 0 && listAPILineResults.Count >= processItemCount) ||
                        (processItemCount == 0 && listAPILineResults.Count == employeeLeaveItems.Count - 1) ||
                        counter == employeeLeaveItemCount.Count)
                    {
                        var tasks = listAPILineResults.ToArray();
                        Task.WaitAll(tasks);

                        foreach (var taskItem in tasks)
                        {
                            var resultItemList = taskItem.Result;

                            foreach (var resultItem in resultItemList)
                            {
                                resultList.Add(resultItem);
                            }
                        }

                        // Starts a fresh batch so tasks already gathered are not added twice.
                        listAPILineResults = new List<Task<List<Models.ResultModel>>>();//clear list.
                    }
                }
                finally
                {
                    counter++;
                }
            }

            return resultList;
        }

        /// <summary>
        /// Processes one employee's models in order on the current thread, so they share the
        /// thread-static leave list when clearLeaveTransactionList is false. Always returns one
        /// result per model.
        /// </summary>
        private List<Models.ResultModel> ProcessModelList(List<CancelLeaveTransactionModel> modelList, bool clearLeaveTransactionList = true, bool SaveItem = false)
        {
            List<Models.ResultModel> resultList = new List<Models.ResultModel>();
            try
            {
                // Prepares global data for this worker thread before any employee data is loaded.
                VIPGlobalData.PrepareMultithread(false);

                foreach (var model in modelList)
                {
                    var result = ProcessModel(model, clearLeaveTransactionList, SaveItem);
                    resultList.Add(result);
                    // The counter is shared across tasks and advances once per model.
                    ReportProgress(_progressItemCount++, _totalItemsToProcess, result);
                }
            }
            finally
            {
                // Releases this thread's cached leave list so a later group on the same thread
                // does not reuse another employee's data.
                _employeeLeaveTransactions = null;
                if (VIPGlobalData.EmployeeManager != null)
                {
                    // After several saves for one employee the employee is refreshed, recalculated
                    // and saved once, if savable; a single save does not trigger this.
                    if (SaveItem && modelList.Count > 1)
                    {
                        VIPGlobalData.EmployeeManager.RefreshCurrent();
                        VIPGlobalData.EmployeeManager.CalculateCurrentEmployee();
                        if (VIPGlobalData.EmployeeManager.IsSavable)
                        {
                            VIPGlobalData.EmployeeManager.SaveCurrent();
                        }
                    }

                    VIPGlobalData.EmployeeManager.Dispose();
                }
            }

            return resultList;
        }

        /// <summary>
        /// Validates or cancels one transaction and always returns a result tagged with the model's
        /// API line ID. Each failed check returns early with Success false and a message or
        /// business rule; exceptions are caught and turned into messages that say whether the step
        /// was processing or validating.
        /// </summary>
        private Models.ResultModel ProcessModel(CancelLeaveTransactionModel model, bool clearLeaveTransactionList = true, bool SaveItem = false)
        {
            var result = new Models.ResultModel();
            EmployeeManager employeeManager = null;
            try
            {
                try
                {
                    employeeManager = SetupEmployeeManager(model.EmployeeID);
                    var employeeUber = employeeManager.GetActiveEmployeeUber();

                    // The ID is normally filled in by ResolveCodesToIDs; zero or negative means it
                    // could not be resolved.
                    if (model.LeaveTransactionID <= 0)
                    {
                        result.Success = false;
                        AddBusinessRuleToResult(result, "LeaveTransactionID", "Leave Transaction ID", RuleSeverity.Error, "Invalid Leave TransactionID.");
                        return result;
                    }

                    // CheckPeriodStatus writes its own failure message into result.
                    if (!CheckPeriodStatus(employeeUber, result))
                        return result;


                    // Re-prepares thread data because this method can run on a task thread started
                    // with Task.Run.
                    VIPGlobalData.PrepareMultithread(false);
                    BaseUtil.InitTreadCode();//must recheck after forked threads.

                    // A shared list from an earlier item of the same employee is reused only when
                    // clearing is off; otherwise the employee's list is fetched again.
                    if (clearLeaveTransactionList || _employeeLeaveTransactions == null)
                        _employeeLeaveTransactions = GetEmployeeLeaveTransactionList(model.EmployeeID, null);

                    if (_employeeLeaveTransactions == null || !_employeeLeaveTransactions.Any())
                    {
                        result.Success = false;
                        result.Message = "Could not find any Leave Transactions.";
                        return result;
                    }

                    LeaveTransaction leaveTransaction = null;

                    //Get the leave transaction we want to cancel
                    foreach (var r in _employeeLeaveTransactions)
                    {
                        if (r.LeaveTransactionID == model.LeaveTransactionID)
                        {
                            leaveTransaction = r;
                            break;
                        }
                    }
                    if (leaveTransaction == null)
                    {
                        result.Success = false;
                        result.Message = "Could not find any Leave Transactions.";
                        return result;
                    }

                    // A reference mismatch is rejected only when both sides have a reference; if
                    // either is empty the ID alone decides.
                    if (!string.IsNullOrEmpty(leaveTransaction.ReferenceNumber) && !string.IsNullOrEmpty(model.ReferenceNumber) && leaveTransaction.ReferenceNumber != model.ReferenceNumber)
                    {
                        result.Success = false;
                        AddBusinessRuleToResult(result, "ReferenceNumber", "Reference Number", RuleSeverity.Error, "Invalid Reference Number.");
                        return result;
                    }

                    // A transaction counts as cancelled when the Cancelled flag is true or it
                    // already points at a cancel transaction with an ID above zero.
                    if ((leaveTransaction.Cancelled.HasValue && leaveTransaction.Cancelled.Value) || (leaveTransaction.CancelTransactionID != null && leaveTransaction.CancelTransactionID > 0))// transaction has been cancelled
                    {
                        result.Message = VIPResLocalizer.Web.Common.CannotCancelThisLeaveTransactionAsItHasA;
                        result.Success = false;
                        return result;
                    }

                    //Do the Cancel
                    var success = true;
                    try
                    {
                        // An exception here is returned as the message; a false return gets a
                        // generic message below.
                        success = leaveTransaction.CancelTransaction();
                    }
                    catch (System.Exception ex)
                    {
                        result.Success = false;
                        result.Message = ex.Message;
                        return result;
                    }
                    if (!success)
                    {
                        result.Success = false;
                        result.Message = "Unable to cancel the Leave Transaction.";
                        return result;
                    }

                    // Savability of the whole list decides the outcome, so broken rules on other
                    // transactions in the list also block this cancel.
                    if (_employeeLeaveTransactions.IsSavable)
                    {
                        if (SaveItem)
                        {
                            try
                            {
                                // Leave is recalculated before saving; the saved list returned by
                                // Save replaces the cached one so later items on this thread work
                                // with the saved copy.
                                leaveTransaction.CalculateLeave();
                                _employeeLeaveTransactions = _employeeLeaveTransactions.Save();
                                result.Success = true;
                            }
                            catch (System.Exception e)
                            {
                                result.Success = false;
                                result.Message = "An Error Occured while Trying to save the Cancel Leave Transaction: " + e.Message;
                            }
                        }
                        else
                        {
                            // In validate mode the list is left unsaved and any broken rules are
                            // passed back with Success true.
                            result.BusinessRules = ValidationUtils.ConvertRules(_employeeLeaveTransactions.GetBrokenRules());
                            result.Success = true;
                        }
                    }
                    else
                    {
                        // An unsavable list reports its broken rules as the reason for failure.
                        result.BusinessRules = ValidationUtils.ConvertRules(_employeeLeaveTransactions.GetBrokenRules());
                        result.Success = false;
                    }
                }
                catch (System.Exception e)
                {
                    result.Success = false;
                    if (SaveItem)
                        result.Message = "An Error Occured while Processing the Cancel Leave Transaction: " + e.Message;
                    else
                        result.Message = "An Error Occured while Validating the Cancel Leave Transaction: " + e.Message;
                }
            }
            finally
            {
                // Runs on every path, including early returns, so each result carries its API line
                // ID; the shared list is dropped when this call owns it.
                if (result.Data == null) result.Data = new ResultDataModel(model.APILineID);
                if (clearLeaveTransactionList)
                    _employeeLeaveTransactions = null;
            }

            return result;
        }

        /// <summary>
        /// Loads the employee's rule and returns its leave transaction list, throwing when either
        /// cannot be found.
        /// </summary>
        public LeaveTransactionList GetEmployeeLeaveTransactionList(int employeeID, int? LeaveTypeID)
        {
            SetupEmployeeManager(employeeID);
            // Calculations are paused while the list is fetched and resumed just before returning.
            VIPGlobalData.EmployeeManager.PauseCalculations = true;

            var empRule = VIPGlobalData.EmployeeManager.GetEmployeeRule();
            if (empRule == null)
            {
                throw new System.NullReferenceException("Cannot initialise the employee's rule.");
            }

            LeaveTransactionList leaveTransactions = null;

            //Get all the leave Transaction for the employee based on employee id and leave Type.
            if (BaseUtil.HasValidValue(LeaveTypeID) || LeaveTypeID == -1)
                empRule.FetchCustomLeaveTransactionItems(LeaveTypeID.Value);

            // When a leave type is given, custom items for that type are fetched first; otherwise
            // the rule's current list is used as it is.
            leaveTransactions = empRule.LeaveTransactionItems;
            if (leaveTransactions == null)
            {
                throw new System.NullReferenceException(VIPResLocalizer.Web.Common.CannotSuccessfullyLocateTheEmployeesLeav);
            }


            VIPGlobalData.EmployeeManager.PauseCalculations = false;
            return leaveTransactions;
        }

        /// <summary>
        /// Fills in missing IDs on the model before it is processed, using the reference number or
        /// the transaction ID, and stops at the first error.
        /// </summary>
        protected override void ResolveCodesToIDs(IResultModel result, object model)
        {
            var cancelLeaveTransaction = model as CancelLeaveTransactionModel;
            if (cancelLeaveTransaction == null)
            {
                result.Success = false;
                result.Message = "Could not read the Object Supplied.";
                return;
            }

            // A reference number alone cannot be resolved without the employee it belongs to.
            if (cancelLeaveTransaction.LeaveTransactionID == 0 &&
                cancelLeaveTransaction.EmployeeID == 0 &&
                !string.IsNullOrEmpty(cancelLeaveTransaction.ReferenceNumber))
            {
                result.Success = false;
                AddBusinessRuleToResult(result, "EmployeeID", "Employee ID", RuleSeverity.Error, "Employee ID Expected when using the Reference Number.");
                return;
            }

            // Example: LeaveTransactionID 0, EmployeeID 12 and reference "R1" looks up the
            // transaction ID for employee 12; the employee lookup below is then skipped because
            // EmployeeID is already 12.
            if (cancelLeaveTransaction.LeaveTransactionID == 0 &&
                cancelLeaveTransaction.EmployeeID != 0 &&
                !string.IsNullOrEmpty(cancelLeaveTransaction.ReferenceNumber))
            {
                var lookupInput = new iLeaveTransactionIDFromReferenceNumber(cancelLeaveTransaction.EmployeeID, cancelLeaveTransaction.ReferenceNumber);
                var lookupOutput = LeaveTransactionIDFromReferenceNumberCommand.CallLeaveTransactionIDFromReferenceNumberCommand(lookupInput);
                if (lookupOutput == null || lookupOutput.LeaveTransactionID == 0)
                {
                    AddBusinessRuleToResult(result, "LeaveTransactionID", "Leave Transaction ID", RuleSeverity.Error, "Could not Resolve the LeaveTransactionID from the Reference Number, the Leave Transaction might have been Deleted or the Reference Number is Incorrect.");
                    result.Success = false;
                    return;
                }
                cancelLeaveTransaction.LeaveTransactionID = lookupOutput.LeaveTransactionID;
            }
            // Runs whenever no employee was given, including when the transaction ID is still 0; a
            // zero employee in the reply is a failure.
            if (cancelLeaveTransaction.EmployeeID == 0)
            {
                var lookupInput = new iEmployeeIDFromLeaveTransactionID(cancelLeaveTransaction.LeaveTransactionID);
                var lookupOutput = EmployeeIDFromLeaveTransactionIDCommand.CallEmployeeIDFromLeaveTransactionIDCommand(lookupInput);
                if (lookupOutput == null || lookupOutput.EmployeeID == 0)
                {
                    AddBusinessRuleToResult(result, "EmployeeID", "Employee ID", RuleSeverity.Error, "Could not Resolve the EmployeeID from Leave Transaction ID.");
                    result.Success = false;
                    return;
                }
                cancelLeaveTransaction.EmployeeID = lookupOutput.EmployeeID;
            }
        }

        /// <summary>
        /// Capture statuses "A" and "L" are given to the base class as the statuses that stop
        /// processing.
        /// </summary>
        protected override List<string> StopCompanyRuleCaptureStatusses() => new List<string>() { "A", "L" };

        #endregion Private Methods
    }
}
