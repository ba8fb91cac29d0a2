/*
 * Stores incoming API batches as a header with JSON lines, then validates and processes those
 * lines through a factory chosen by the header's type. A header is created first. Lines are then
 * added, updated or deleted under it while it is not in status P, and each line gets a group key
 * built from the employee, company rule and company codes in its JSON. ValidateHeader and
 * ProcessHeader load the header and hand its lines to ProcessLines, which either lets the factory
 * run them in bulk or runs ValidateLine or ProcessLine per line in batches; line statuses, result
 * JSON and the header status are written back through update commands. Processing needs the header
 * in V with every line in V, P or K, passes CanProcess for the company rules involved, and marks
 * the header B while it runs. Progress and completion are raised as events on a lazily created
 * singleton, and code lookups are cached in static dictionaries shared by all callers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZalsaZo.DalmeNia.Base;
using ZalsaZo.DalmeNia.Base.Factories;
using ZalsaZo.DalmeNia.Factories;
using ZalsaZo.DalmeNia.Models;
using ZalsaZo.DalmeNia.Utils;
using ZalsaZo.DalmeNia.Validation;
using VIP.Base.BaseBO.API;
using VIP.Base.BaseBO.API.ReadOnly;
using VIP.Base.BaseBO.Company;
using VIP.Base.BaseBO.Company.ReadOnly;
using VIP.Base.BaseBO.Content;
using VIP.Base.BaseBO.EmployeePortal;
using VIP.Base.BaseBO.Personnel;
using VIP.Base.BaseBO.Security;
using VIP.Base.BaseCsla;
using VIP.Base.Report.API.ReadOnly;
using VIP.BaseInterfaces.BaseBO.Base;
using VIP.BaseInterfaces.WebAPI.Base;

namespace ZalsaZo.DalmeNia
{
    /// <summary>
    /// Every operation is static; the one instance, reached through APIBaseServiceInstance, exists
    /// to carry the ProgressChanged and Finished events so static code and factory callbacks raise
    /// them to a single set of subscribers.
    /// </summary>
    public class APIBaseService
    {

        /// <summary>
        /// Caches whether a company rule code exists, keyed by the code exactly as received. Both
        /// found and not-found answers are stored, so a code missing on its first lookup keeps
        /// reading false for the life of the process. ConcurrentDictionary lets overlapping
        /// requests share it.
        /// </summary>
        private static ConcurrentDictionary<string, bool> _companyRuleCacheList = new ConcurrentDictionary<string, bool>();
        /// <summary>
        /// Same caching scheme as the rule cache, used by IsValidCompanyCode for company codes.
        /// </summary>
        private static ConcurrentDictionary<string, bool> _companyCacheList = new ConcurrentDictionary<string, bool>();


        /// <summary>
        /// Lazy&lt;T&gt; builds the instance on first access; in its default thread-safe mode only
        /// one instance is created even when several threads ask at once.
        /// </summary>
        private static readonly Lazy<APIBaseService> _lazyAPIBaseService =
            new Lazy<APIBaseService>(() => new APIBaseService());

        /// <summary>
        /// All event subscriptions go through this property, so subscribers and the static Report
        /// methods always meet on the same object.
        /// </summary>
        public static APIBaseService APIBaseServiceInstance
        {
            get { return _lazyAPIBaseService.Value; }
        }

        /// <summary>
        /// Matches the factory's progress signature so fac_ProgressChanged can relay factory
        /// progress unchanged: Progress items done out of Total, plus the latest item's result.
        /// </summary>
        public delegate void ProgressChangedEventHandler(int Progress, int Total, IResultModel Result);
        /// <summary>
        /// Raised per finished line in the multithreaded path of ProcessLines and whenever a
        /// factory reports progress through fac_ProgressChanged.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged;

        public delegate void FinishedEventHandler();
        /// <summary>
        /// Raised once at the end of each ProcessLines run and on the refusals ProcessHeader makes
        /// from its status, line and company rule checks.
        /// </summary>
        public event FinishedEventHandler Finished;

        /// <summary>
        /// Does nothing when no handler is attached, so callers can report progress without
        /// checking for listeners.
        /// </summary>
        public static void ReportProgress(int Progress, int Total, IResultModel Result)
        {
            if (APIBaseServiceInstance.ProgressChanged != null)
                APIBaseServiceInstance.ProgressChanged(Progress, Total, Result);
        }

        /// <summary>
        /// Lets listeners waiting on a header run stop waiting; it carries no result, so the result
        /// list from the calling method is the only outcome.
        /// </summary>
        public static void ReportFinished()
        {
            if (APIBaseServiceInstance.Finished != null)
                APIBaseServiceInstance.Finished();
        }


        #region Header Methods

        /// <summary>
        /// Add a new Header Item
        /// </summary>
        /// <param name="VIPUserID"></param>
        /// <param name="headerType"></param>
        /// <param name="actionType"></param>
        /// <returns></returns>
        public static async Task<IResultModel> AddNewAPIHeader(int VIPUserID, string headerType, string actionType)
        {

            // Builds and saves one header for the user. The empty code is rejected before any
            // business object is created; the code is then looked up among the header type
            // parameters and, if several match, the first one's ID is used. On success Data
            // carries the new APIHeaderID, which later line calls pass as the parent identifier;
            // otherwise the broken business rules are returned.
            ResultModel result = new ResultModel();

            if (string.IsNullOrEmpty(headerType))
            {
                result.Success = false;
                result.Message = "Invalid Header Type Code";
                return result;
            }

            // A null list or record means the business layer refused to create it, which is
            // reported as a message rather than thrown.
            APIHeaderList newHeaderList = APIHeaderList.NewAPIHeaderList();
            if (newHeaderList == null)
            {
                result.Success = false;
                result.Message = "Could not Create a new Header List, this might be due to Security setup...";
                return result;
            }

            // AddNewRec hands back a new record in the list; the list itself only serves as the
            // way to obtain it.
            APIHeader newHeader = newHeaderList.AddNewRec();
            if (newHeader == null)
            {
                result.Success = false;
                result.Message = "Could not Create a new Header, this might be due to Security setup...";
                return result;
            }


            // FilterCond matches the Code property against headerType. An empty result means the
            // code is unknown, and the half-built header is simply left unsaved.
            VIP.BaseInterfaces.BaseBO.Base.IVIPBusinessReadOnlyCommonList headerTypeList =
                VIP.Base.BaseBO.API.StaticCSLAObjects.APIHeaderTypeParameters.FilterCond(VIP.Base.BaseBO.API.APIHeaderType.CodeProperty.Name, headerType, false);

            if (headerTypeList == null || headerTypeList.Count == 0)
            {
                result.Success = false;
                result.Message = "Invalid Header Type Code";
                return result;
            }

            newHeader.CreatedByVIPUserID = VIPUserID;
            // Only the ID of the matched type is stored on the header; GetFactoryItem later uses
            // this same ID to pick the factory.
            newHeader.APIHeaderTypeID = ((VIP.Base.BaseBO.API.ReadOnly.APIHeaderType)headerTypeList[0]).APIHeaderTypeID;

            // Action is only assigned when supplied, so an empty actionType keeps the new record's
            // default.
            if (!string.IsNullOrEmpty(actionType))
                newHeader.Action = actionType;

            // IsSavable reflects the record's validation state; saving only when it is true keeps
            // invalid headers out of storage and returns their broken rules instead.
            if (newHeader.IsSavable)
            {
                newHeader.Save();
                result.Success = true;
                result.Data = new ResultDataModel(newHeader.APIHeaderID);
            }
            else
            {
                result.BusinessRules = ValidationUtils.ConvertRules(newHeader.GetBrokenRules());
                result.Success = false;
            }




            return result;
        }

        /// <summary>
        /// Get all the Header items
        /// </summary>
        /// <param name="VIPUserID"></param>
        /// <returns></returns>
        public static async Task<IResultModel> GetAllHeaders(int VIPUserID)
        {

            // Returns the raw header list in Data, restricted to headers created by this user and
            // in the list's default order; an empty list still reports Success.
            ResultModel result = new ResultModel();

            result.Data = APIHeaderList.GetAPIHeaderList(string.Format("CreatedByVIPUserID = {0}", VIPUserID),
                                                         APIHeaderList.DefaultOrderBy());
            result.Success = true;

            return result;

        }

        /// <summary>
        /// Deletes a Header record and all its lines
        /// </summary>
        /// <param name="Identifier"></param>
        /// <param name="VIPUserID"></param>
        /// <returns></returns>
        public static async Task<IResultModel> DeleteAPIHeader(Guid Identifier, int VIPUserID)
        {
            // The lookup is limited to headers created by the caller, so another user's identifier
            // gives the not-found message instead of a deletion.
            ResultModel result = new ResultModel();

            try
            {
                APIHeaderList headerList = APIHeaderList.GetAPIHeaderList(string.Format("CreatedByVIPUserID = {0} and APIHeaderID = '{1}'", VIPUserID, Identifier.ToString()),
                                                                          APIHeaderList.DefaultOrderBy());

                // Null and empty lists are treated alike, as no matching header owned by this
                // user.
                if (headerList == null || headerList.Count == 0)
                {
                    result.Success = false;
                    result.Message = string.Format("No Header found matching the supplied Identifier that was created by user: {0}", VIPUserID);
                    return result;
                }

                APIHeader itemToDelete = headerList.FirstOrDefault();

                if (itemToDelete != null)
                {
                    // Delete only marks the record; the following Save commits the removal. An
                    // exception from either step is caught below and returned as a failed result
                    // carrying its message.
                    itemToDelete.Delete();
                    itemToDelete.Save();
                    result.Success = true;
                }

            }
            catch (Exception ex)
            {
                result.Success = false;
                result.Message = string.Format("Could not Delete the Header: {0}", ex.Message);
            }

            return result;

        }

        /// <summary>
        /// Loads one header by ID, optionally limited to its creator. With VIPUserID left null the
        /// lifted comparison null &gt; 0 is false, so no creator filter is added: GetHeaderItem(id)
        /// matches any creator, while GetHeaderItem(id, 7) appends "and CreatedByVIPUserID = 7".
        /// Returns null when nothing matches.
        /// </summary>
        private static async Task<APIHeader> GetHeaderItem(Guid Identifier, int? VIPUserID = null)
        {
            string whereClause = string.Format("APIHeaderID = '{0}'", Identifier.ToString());

            // Zero and negative IDs also skip the creator filter, just as null does.
            if (VIPUserID > 0)
                whereClause += string.Format(" and CreatedByVIPUserID = {0}", VIPUserID);


            APIHeaderList headerList = await APIHeaderList.GetListAsync(whereClause, APIHeaderList.DefaultOrderBy());

            if (headerList == null || headerList.Count == 0)
                return null;

            APIHeader itemToDelete = headerList.FirstOrDefault();

            if (itemToDelete != null)
                return itemToDelete;

            return null;
        }


        #endregion Header Methods

        #region Line Methods


        /// <summary>
        /// Create a new Line with Image(s)
        /// </summary>
        /// <param name="parentIdentifier"></param>
        /// <param name="lineType"></param>
        /// <param name="data"></param>
        /// <param name="files"></param>
        /// <returns></returns>
        public static async Task<IResultModel> CreateLineImage(Guid parentIdentifier,string lineType, dynamic data,KeyValuePair<string,byte[]>[] files)
        {
            // Creates a line as CreateLine does and attaches each uploaded file, given as name and
            // content, as an image record. Every file is checked; if any fails its extension or
            // size check the line is not saved at all, so a partial set of images is never stored.
            // The message then names the last failing file in the array.
            ResultModel result = new ResultModel();
            // Tracks file failures separately from result.Success so a later file that passes
            // cannot hide an earlier rejection.
            bool anyFilesFailed = false;

            APIHeader parentHeader = await GetHeaderItem(parentIdentifier);
            if (parentHeader == null)
            {
                result.Success = false;
                result.Message = "No Header found matching the supplied Identifier";
                return result;
            }

            // Lines can only be added while the header is not in P, the state the messages call
            // processed.
            if (parentHeader.Status == "P")
            {
                result.Success = false;
                result.Message = "Cannot add a line, the Header has already been processed.";
                return result;
            }

            // A fresh list is created only to obtain a new child record; the line is tied to its
            // header through APIHeaderID below.
            APILine newLineItem = APILineList.NewAPILineList().AddNewRec();
            if (newLineItem == null)
            {
                result.Success = false;
                result.Message = "Could not Create a new Line Item, this might be due to Security setup...";
                return result;
            }

            newLineItem.APIHeaderID = parentHeader.APIHeaderID;

            // The dynamic payload is serialized back to JSON for storage. A null payload
            // serializes to the text null, which is rejected along with anything ValidateJSON
            // refuses.
            var lineData = JsonConvert.SerializeObject(data);
            if (data == null || lineData == "null" || !Utils.BaseUtils.ValidateJSON(lineData))
            {
                result.Success = false;
                result.Message = "Invalid Line Data Received.";
                return result;
            }
            // ResolveGroupKey checks any company rule or company code in the payload and sets
            // GroupKey; it returns the same result object, with Success true when both codes pass.
            result = ResolveGroupKey(result, newLineItem, data);

            if (!result.Success)
            {
                return result;
            }

            // Success was set true by ResolveGroupKey; resetting it means the result reports
            // success only once the save below actually runs.
            result.Success = false;

            newLineItem.LineData = lineData;

            // LineType is only assigned when given, so an empty lineType keeps the record's
            // default.
            if(!string.IsNullOrEmpty(lineType))
                newLineItem.LineType = lineType;

            //Add the Image
            if (files != null && files.Any())
            {
                FileExtensionList validFileExtensions = FileExtensionList.GetFileExtensionList();
                bool validateFileSizeLimit = false;
                // The first extension entry's ActivateFileSizeLimitCheck decides whether sizes are
                // checked for every file in this call.
                if (validFileExtensions != null)
                    validateFileSizeLimit = validFileExtensions[0].ActivateFileSizeLimitCheck;


                foreach (KeyValuePair<string, byte[]> file in files)
                {
                    // A file passes when its name ends with any configured extension name;
                    // EndsWith here is case-sensitive, so the name's case must match the
                    // configured extension.
                    bool fileValid = validFileExtensions.Any(extension => file.Key.EndsWith(extension.ExtensionName));

                    if (!fileValid)
                    {
                        result.Success = false;
                        result.Message = string.Format("The file {0} has an invalid extension", file.Key);
                        anyFilesFailed = true;
                    }
                    else
                    {
                        bool validFileSize = true;
                        if (validateFileSizeLimit)
                        {
                            // Integer division by 1,048,576, the bytes in a megabyte, truncates: a
                            // file of 32,000,000 bytes counts as 30 and passes, and only files of
                            // 32,505,856 bytes (31 MB) or more exceed the limit of 30.
                            long mbFileSize = file.Value.Length / 1048576;


                            if (mbFileSize > 30)
                            {
                                result.Success = false;
                                result.Message = string.Format("The following file is too large to upload ,Recommended File Size for file {0} : Small: 10MB; Medium: 20MB; Large: <= 30MB", file.Key);
                                anyFilesFailed = true;
                                validFileSize = false;
                            }
                        }

                        if (validFileSize)
                        {
                            // Each accepted file becomes a new entry in the line's
                            // APILineImageItems list, holding its bytes, byte length and name,
                            // before the line is saved.
                            APILineImage img = newLineItem.APILineImageItems.AddNewRec();
                            img.FileImage = file.Value;
                            img.FileSize = file.Value.Length;
                            img.FileName = file.Key;
                        }
                    }
                }
            }

            // Saving requires both a valid line and no rejected file. After a save the header
            // status command runs so the header reflects its new line.
            if (newLineItem.IsSavable && !anyFilesFailed)
            {
                newLineItem.Save();
                result.Data = new ResultDataModel(newLineItem.APILineID);
                result.Success = true;
                iUpdateAPIHeaderStatus headerInput = new iUpdateAPIHeaderStatus(parentHeader.APIHeaderID);
                await UpdateAPIHeaderStatusCommand.CallUpdateAPIHeaderStatusCommandAsync(headerInput);
            }
            else
            {
                // When only a file failed, the broken rule list may be empty and the file message
                // set above is what explains the failure.
                result.BusinessRules = ValidationUtils.ConvertRules(newLineItem.GetBrokenRules());
                result.Success = false;
            }

            return result;
        }


        /// <summary>
        /// Create a new Line Item
        /// </summary>
        /// <param name="parentIdentifier"></param>
        /// <param name="lineType"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static async Task<IResultModel> CreateLine(Guid parentIdentifier,string lineType,dynamic data)
        {


            // Same sequence as CreateLineImage without files: find the header by ID alone with no
            // creator filter, refuse processed headers, store the JSON payload with its group key,
            // save, then refresh the header status.
            ResultModel result = new ResultModel();

            APIHeader parentHeader = await GetHeaderItem(parentIdentifier);
            if (parentHeader == null)
            {
                result.Success = false;
                result.Message = "No Header found matching the supplied Identifier";
                return result;
            }

            if (parentHeader.Status == "P")
            {
                result.Success = false;
                result.Message = "Cannot add a line, the Header has already been processed.";
                return result;
            }

            APILine newLineItem = APILineList.NewAPILineList().AddNewRec();
            if (newLineItem == null)
            {
                result.Success = false;
                result.Message = "Could not Create a new Line Item, this might be due to Security setup...";
                return result;
            }

            newLineItem.APIHeaderID = parentHeader.APIHeaderID;

            // Serializing before the null check means a null payload still reaches SerializeObject
            // and is caught by both the null test and the "null" text test.
            var lineData = JsonConvert.SerializeObject(data);
            if (data == null || lineData == "null" || !Utils.BaseUtils.ValidateJSON(lineData))
            {
                result.Success = false;
                result.Message = "Invalid Line Data Received.";
                return result;
            }
            // A failed group key check returns its own message before the line gets any data.
            result = ResolveGroupKey(result,newLineItem,data);

            if(!result.Success)
            {
                return result;
            }

            result.Success = false;

            newLineItem.LineData = lineData;

            if(!string.IsNullOrEmpty(lineType))
                newLineItem.LineType = lineType;

            // The header status is only recalculated after a successful save, so a rejected line
            // leaves the header untouched.
            if (newLineItem.IsSavable)
            {
                newLineItem.Save();
                result.Data = new ResultDataModel(newLineItem.APILineID);
                result.Success = true;
                iUpdateAPIHeaderStatus headerInput = new iUpdateAPIHeaderStatus(parentHeader.APIHeaderID);
                await UpdateAPIHeaderStatusCommand.CallUpdateAPIHeaderStatusCommandAsync(headerInput);
            }
            else
            {
                result.BusinessRules = ValidationUtils.ConvertRules(newLineItem.GetBrokenRules());
                result.Success = false;
            }

            return result;

        }


        /// <summary>
        /// Update an existing Line
        /// </summary>
        /// <param name="Identifier"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static async Task<IResultModel> UpdateLine(Guid Identifier, dynamic data)
        {

            // Replaces a line's JSON and group key and puts the line back into status C. A line
            // left in C makes ProcessHeader refuse its header, so the header has to be validated
            // again before it can be processed.
            ResultModel result = new ResultModel();

            APILine lineItem = await GetLineItem(Identifier);
            if (lineItem == null)
            {
                result.Success = false;
                result.Message = "No Line Item found matching the supplied Identifier";
                return result;
            }

            // lineItem.APIHeaderID is passed as the header identifier, so GetHeaderItem loads the
            // owning header without a creator filter.
            APIHeader parentHeader = await GetHeaderItem(lineItem.APIHeaderID);
            if (parentHeader == null)
            {
                result.Success = false;
                result.Message = "No Header found matching the supplied Identifier";
                return result;
            }

            // Lines under a processed header cannot be changed; the message text is shared with
            // the create methods.
            if (parentHeader.Status == "P")
            {
                result.Success = false;
                result.Message = "Cannot add a line, the Header has already been processed.";
                return result;
            }
            //Always reset the line status to be changed.
            //The reporting will handle a purge on the line contents, so we need to ensure we can update the line
            lineItem.Status = "C";

            // The status change above exists only in memory; if the payload is rejected here
            // nothing is saved and the stored line keeps its old status.
            var lineData = JsonConvert.SerializeObject(data);
            if (data == null || lineData == "null" || !Utils.BaseUtils.ValidateJSON(lineData))
            {
                result.Success = false;
                result.Message = "Invalid Line Data Received.";
                return result;
            }
            result = ResolveGroupKey(result, lineItem, data);

            if (!result.Success)
            {
                return result;
            }

            result.Success = false;
            lineItem.LineData = lineData;

            if (lineItem.IsSavable)
            {
                lineItem.Save();
                result.Success = true;
                // The header status is refreshed from the line's header ID because the line's
                // status has just been reset to C.
                iUpdateAPIHeaderStatus headerInput = new iUpdateAPIHeaderStatus(lineItem.APIHeaderID);
                await UpdateAPIHeaderStatusCommand.CallUpdateAPIHeaderStatusCommandAsync(headerInput);
            }
            else
            {
                result.BusinessRules = ValidationUtils.ConvertRules(lineItem.GetBrokenRules());
                result.Success = false;
            }
            return result;

        }

        /// <summary>
        /// Delete a Line
        /// </summary>
        /// <param name="Identifier"></param>
        /// <returns></returns>
        public static async Task<IResultModel> DeleteLine(Guid Identifier)
        {

            // Removes a single line by ID. Unlike the create and update methods, it neither checks
            // the parent header's status nor runs the header status command afterwards.
            ResultModel result = new ResultModel();

            APILine lineItem = await GetLineItem(Identifier);
            if (lineItem == null)
            {
                result.Success = false;
                result.Message = "No Line Item found matching the supplied Identifier";
                return result;
            }


            // Delete marks the line for removal; IsSavable and Save then decide whether the
            // removal is committed, and broken rules are returned otherwise.
            lineItem.Delete();

            if (lineItem.IsSavable)
            {
                lineItem.Save();
                result.Success = true;
            }
            else
            {
                result.BusinessRules = ValidationUtils.ConvertRules(lineItem.GetBrokenRules());
                result.Success = false;
            }

            return result;
        }

        /// <summary>
        /// Loads one line by its APILineID with no ownership filter and returns null when none
        /// matches.
        /// </summary>
        private static async Task<APILine> GetLineItem(Guid Identifier)
        {
            string whereClause = string.Format("APILineID = '{0}'", Identifier.ToString());

            APILineList headerList = await APILineList.GetListAsync(whereClause,
                                                         APILineList.DefaultOrderBy());

            if (headerList == null || headerList.Count == 0)
                return null;

            APILine item = headerList.FirstOrDefault();

            if (item != null)
                return item;

            return null;
        }

        #endregion

        #region Validate Methods

        /// <summary>
        /// Validate the Header By Id and its Lines
        /// </summary>
        /// <param name="Identifier"></param>
        /// <returns></returns>
        public static async Task<List<IResultModel>> ValidateHeader(Guid Identifier,int? processItemCount = null)
        {

            // Validates every line of a header and returns only the results worth reporting; when
            // none were reported, one success result carrying the header ID is returned.
            // processItemCount sets the batch size for the multithreaded path. The header status
            // and validated date are written after the lines run, even when some lines failed.
            List<IResultModel> resultList = new List<IResultModel>();
            ResultModel result = new ResultModel();
            result.Data = new ResultDataModel(Identifier);

            // WebEssMode is switched on for the whole run and restored in the finally block, so it
            // also returns to its old value on early returns and exceptions.
            bool origWebEssMode = VIPGlobalData.WebEssMode;
            VIPGlobalData.WebEssMode = true;
            try
            {
                APIHeader headerItem = await GetHeaderItem(Identifier);

                if (headerItem == null)
                {
                    result.Success = false;
                    result.Message = "No Header Item found matching the supplied Identifier";
                    resultList.Add(result);
                    return resultList;
                }

                // A header with no lines is refused, so validation never stamps an empty header as
                // validated.
                if (headerItem.APILineItems == null || headerItem.APILineItems.Count == 0)
                {
                    result.Success = false;
                    result.Message = "No Line Items Found to Validate";
                    resultList.Add(result);
                    return resultList;
                }

                // Headers already in P are not revalidated, because their lines have already been
                // processed.
                if (headerItem.Status == "P")
                {
                    result.Success = false;
                    result.Message = "Header Record already Processed";
                    resultList.Add(result);
                    return resultList;
                }

                // Without a count the batch size is 10, the same default ProcessHeader uses.
                if (!processItemCount.HasValue)
                {
                    processItemCount = 10;
                }
                // validateOnly is true, so lines go to the factory's ValidateAll or to
                // ValidateLine and end in V on success or C on failure.
                resultList = await ProcessLines(headerItem, true, processItemCount);

                // The status command runs after all lines, which is why ProcessLines asks
                // ValidateLine not to update the header for each line.
                iUpdateAPIHeaderStatus headerInput = new iUpdateAPIHeaderStatus(Identifier);
                await UpdateAPIHeaderStatusCommand.CallUpdateAPIHeaderStatusCommandAsync(headerInput);

                //Now set the Validate Date
                iUpdateAPIHeaderDateValidated headerValidatedInput = new iUpdateAPIHeaderDateValidated(Identifier);
                // The validated date is written whether or not every line passed.
                await UpdateAPIHeaderDateValidatedCommand.CallUpdateAPIHeaderDateValidatedCommandAsync(headerValidatedInput);


                //All items successfully validated
                if (resultList != null && resultList.Count == 0)
                {
                    // An empty list from ProcessLines means no line failed or raised rules, so one
                    // success result stands for the whole header.
                    result.Success = true;
                    result.Data = new ResultDataModel(headerItem.APIHeaderID);
                    resultList.Add(result);
                }
            }
            finally
            {
                VIPGlobalData.WebEssMode = origWebEssMode;
            }

            return resultList;
        }

        /// <summary>
        /// Validate an Individial Line By ID
        /// </summary>
        /// <param name="Identifier"></param>
        /// <returns></returns>
        public static async Task<IResultModel> ValidateLine(Guid Identifier)
        {
            // Validates one stored line found by ID. The JSON check here fails fast with the
            // line's own ID before any header or factory is loaded; the overload below then loads
            // the header itself because null is passed, and writes the line and header statuses.
            IResultModel result = new ResultModel();
            result.Data = new ResultDataModel(Identifier);

            APILine lineItem = await GetLineItem(Identifier);
            if (lineItem == null)
            {
                result.Success = false;
                result.Message = "No Line Item found matching the supplied Identifier";
                return result;
            }


            // A line whose stored text is not valid JSON is refused here, before the overload
            // below would repeat the check.
            if (!Utils.BaseUtils.ValidateJSON(lineItem.LineData))
            {
                result.Data = new ResultDataModel(lineItem.APILineID);
                result.Success = false;
                result.Message = "Invalid Line Data";
                return result;
            }

            result = await ValidateLine(lineItem,null);

            return result;
        }

        /// <summary>
        /// Builds the text stored with a line's status. A result whose status is N and which has no
        /// message is stored as an empty string; any other result is serialized whole with
        /// Json.NET, including Data and business rules.
        /// </summary>
        private static string GetResultJSONString(IResultModel result)
        {
            if (result.GetResultStatus() == "N" && string.IsNullOrEmpty(result.Message))
                return string.Empty;

            return JsonConvert.SerializeObject(result);
        }
        /// <summary>
        /// Validate an Individual line using its passed object, and link with the parent header if required
        /// </summary>
        /// <param name="lineItem"></param>
        /// <param name="headerItem"></param>
        /// <returns></returns>
        public static async Task<IResultModel> ValidateLine(APILine lineItem, APIHeader headerItem,bool UpdateHeader = true)
        {
            // Validates one line through the header type's factory and records the outcome on the
            // line, on any lines the factory reports as linked, and on the header unless
            // UpdateHeader is false. ProcessLines passes false because its callers recompute the
            // header status once after all lines. Data always ends as a ResultDataModel naming the
            // line.
            IResultModel result = new ResultModel();

            try
            {
                if (!Utils.BaseUtils.ValidateJSON(lineItem.LineData))
                {
                    result.Data = new ResultDataModel(lineItem.APILineID);
                    result.Success = false;
                    result.Message = "Invalid Line Data.";
                    return result;
                }
                // Parsing confirms the text is a JSON object and not just valid JSON; a parse
                // exception falls into the catch and gives the same invalid data result.
                JObject json = JObject.Parse(lineItem.LineData);
            }
            catch
            {
                result.Data = new ResultDataModel(lineItem.APILineID);
                result.Success = false;
                result.Message = "Invalid Line Data.";
                return result;
            }

            // When no header is supplied it is loaded from the line's APIHeaderID, with no creator
            // filter.
            if (headerItem == null)
                headerItem = await GetHeaderItem(lineItem.APIHeaderID);

            // A new factory is created per call and disposed when the using block ends; the header
            // type ID decides which factory class is used.
            using (IAPIFactory fac = GetFactoryItem(headerItem.APIHeaderTypeID))
            {
                try
                {
                    // The handler is added here and removed in finally with a new delegate
                    // instance; removal still works because delegates with the same target and
                    // method compare equal.
                    fac.ProgressChanged += new APIFactoryBase.ProgressChangedEventHandler(fac_ProgressChanged);
                    if (fac == null)
                    {
                        result.Success = false;
                        result.Message = "Could not Create the API Factory...";
                        return result;
                    }
                    // The factory receives the header before Validate so its checks can use
                    // header-level data.
                    fac.APIHeaderObject = headerItem;
                    try
                    {
                        // An exception from the factory leaves result as the failed result built
                        // in the catch, so the status written below is C.
                        result = await fac.Validate(lineItem, headerItem);
                    }
                    catch (Exception ex)
                    {
                        result.Success = false;
                        result.Message = "An Error Occured while Validating the line: " + ex.Message;
                    }
                }
                finally
                {
                    fac.ProgressChanged -= new APIFactoryBase.ProgressChangedEventHandler(fac_ProgressChanged);
                }
            }

            // Always mark the past APILineID as a Linked Line entry
            ResultDataModel resultDataModel = result.Data as ResultDataModel;
            // When the factory returned no ResultDataModel, a new one is made for the line; when
            // it returned one without an object ID, the line's ID is filled in, so the status
            // update below always has a target.
            if (resultDataModel == null)
            {
                resultDataModel = new ResultDataModel(lineItem.APILineID);

            }
            else if (lineItem.APILineID != Guid.Empty && (resultDataModel.APIObjectID == null || resultDataModel.APIObjectID == Guid.Empty))
            {
                resultDataModel.APIObjectID = lineItem.APILineID;
            }

            // Data is reassigned so the caller always receives the ResultDataModel, even when the
            // factory put something else there.
            result.Data = resultDataModel;

            if (result.Success)
            {
                // Success stores V with the serialized result. For example, if the factory reports
                // LinkedLines A and B, the line, A and B each get status V and the same result
                // text.
                iUpdateAPILineStatus input = new iUpdateAPILineStatus(resultDataModel.APIObjectID ?? lineItem.APILineID, "V", GetResultJSONString(result),result.GetResultStatus());
                await UpdateAPILineStatusCommand.CallUpdateAPILineStatusCommandAsync(input);

                if (resultDataModel.LinkedLines != null)
                {
                    foreach (Guid linkRecord in resultDataModel.LinkedLines)
                    {
                        iUpdateAPILineStatus linkinput = new iUpdateAPILineStatus(linkRecord, "V", GetResultJSONString(result), result.GetResultStatus());
                        await UpdateAPILineStatusCommand.CallUpdateAPILineStatusCommandAsync(linkinput);
                    }
                }

                // The header status is refreshed only for single-line calls; batch callers pass
                // false and refresh it once at the end.
                if (UpdateHeader)
                {
                    iUpdateAPIHeaderStatus headerInput = new iUpdateAPIHeaderStatus(lineItem.APIHeaderID);
                    await UpdateAPIHeaderStatusCommand.CallUpdateAPIHeaderStatusCommandAsync(headerInput);
                }
            }
            else
            {
                // Failure stores C, keeping the line outside the V, P or K set that ProcessHeader
                // requires.
                iUpdateAPILineStatus input = new iUpdateAPILineStatus(resultDataModel.APIObjectID ?? lineItem.APILineID, "C", GetResultJSONString(result),result.GetResultStatus());
                await UpdateAPILineStatusCommand.CallUpdateAPILineStatusCommandAsync(input);

                if (resultDataModel.LinkedLines != null)
                {
                    foreach (Guid linkRecord in resultDataModel.LinkedLines)
                    {
                        iUpdateAPILineStatus linkinput = new iUpdateAPILineStatus(linkRecord, "C", GetResultJSONString(result), result.GetResultStatus());
                        await UpdateAPILineStatusCommand.CallUpdateAPILineStatusCommandAsync(linkinput);
                    }
                }

                if (UpdateHeader)
                {
                    iUpdateAPIHeaderStatus headerInput = new iUpdateAPIHeaderStatus(lineItem.APIHeaderID);
                    await UpdateAPIHeaderStatusCommand.CallUpdateAPIHeaderStatusCommandAsync(headerInput);
                }

            }

            return result;
        }

        /// <summary>
        /// Relays factory progress to the service's own event; methods attach it to each factory
        /// they create for the duration of the call.
        /// </summary>
        public static void fac_ProgressChanged(int Progress, int Total, IResultModel Result)
        {
            ReportProgress(Progress, Total, Result);
        }

        #endregion


        #region Process Methods


        /// <summary>
        /// Processes a validated header. It refuses headers that are missing, already in P, marked
        /// busy with B or not in V, and any header with a line outside V, P or K, then asks
        /// CanProcess about the company rules involved. Only after these checks is the header saved
        /// as B, and lines run with validateOnly false so successful lines end in P. The status and
        /// processed date are written afterwards, and the returned list has the same shape as
        /// ValidateHeader's.
        /// </summary>
        public static async Task<List<IResultModel>> ProcessHeader(Guid Identifier, int? processItemCount = null)
        {

            List<IResultModel> resultList = new List<IResultModel>();
            ResultModel result = new ResultModel();

            bool origWebEssMode = VIPGlobalData.WebEssMode;
            VIPGlobalData.WebEssMode = true;
            try
            {
                APIHeader headerItem = await GetHeaderItem(Identifier);

                if (headerItem == null)
                {
                    result.Data = new ResultDataModel(Identifier);
                    result.Success = false;
                    result.Message = "No Header Item found matching the supplied Identifier.";
                    resultList.Add(result);
                    ReportFinished();
                    return resultList;
                }

                // The P and B checks run before the general V check so each refusal names its own
                // reason.
                if (headerItem.Status == "P")
                {
                    result.Data = new ResultDataModel(Identifier);
                    result.Success = false;
                    result.Message = "This header has already been Processed.";
                    resultList.Add(result);
                    ReportFinished();
                    return resultList;
                }
                if (headerItem.Status == "B")
                {
                    result.Data = new ResultDataModel(Identifier);
                    result.Success = false;
                    result.Message = "Cannot Process this Header as it has been Marked as Busy Processing.";
                    resultList.Add(result);
                    ReportFinished();
                    return resultList;
                }

                if (headerItem.Status != "V")
                {
                    result.Data = new ResultDataModel(Identifier);
                    result.Success = false;
                    result.Message = "This header needs to be Validated before it can be Processed.";
                    resultList.Add(result);
                    ReportFinished();
                    return resultList;
                }

                // Every line must already be validated or be in P or K; a line in any other
                // status, such as C after an update, stops the whole header.
                foreach (APILine lineItem in headerItem.APILineItems)
                {
                    if (lineItem.Status != "V" && lineItem.Status != "P" && lineItem.Status != "K")
                    {
                        result.Data = new ResultDataModel(Identifier);
                        result.Success = false;
                        result.Message = "The header contains items that is not Validated, please validate the header again.";
                        resultList.Add(result);
                        ReportFinished();
                        return resultList;
                    }
                }

                // This factory is used only for the CanProcess check and is disposed straight
                // away; ProcessLines creates its own.
                using (IAPIFactory fac = GetFactoryItem(headerItem.APIHeaderTypeID))
                {
                    IResultModel canProcessResult = CanProcess(fac, headerItem);
                    if (!canProcessResult.Success)
                    {
                        resultList.Add(canProcessResult);
                        ReportFinished();
                        return resultList;
                    }
                }


                try
                {
                    //Set the header record to busy
                    headerItem.Status = "B";

                    // SaveCurrent takes the header by ref and hands back the saved copy, which
                    // replaces headerItem so later work uses the stored state. A
                    // VIPConflictException means the save clashed with another change, as the
                    // message says possibly another run processing it, and the run stops before
                    // any line is touched.
                    IVIPBusinessCommon currentHeader = headerItem;
                    headerItem.SaveCurrent(ref currentHeader);
                    headerItem = currentHeader as APIHeader;
                }
                catch (VIPConflictException ex)
                {
                    result.Data = new ResultDataModel(Identifier);
                    result.Success = false;
                    result.Message = "A conflict exception occured, it might be that the header is already being Processed: " + ex.Message;
                    resultList.Add(result);
                    return resultList;
                }

                // Without a count the batch size is 10.
                if (!processItemCount.HasValue)
                    processItemCount = 10;

                //Process all typed items
                resultList = await ProcessLines(headerItem,false, processItemCount);

                // The header status command runs after the lines so the header reflects their new
                // statuses, and the processed date is written even when some lines failed.
                iUpdateAPIHeaderStatus headerInput = new iUpdateAPIHeaderStatus(Identifier);
                await UpdateAPIHeaderStatusCommand.CallUpdateAPIHeaderStatusCommandAsync(headerInput);

                iUpdateAPIHeaderDateProcessed headerProcessedInput = new iUpdateAPIHeaderDateProcessed(Identifier);
                await UpdateAPIHeaderDateProcessedCommand.CallUpdateAPIHeaderDateProcessedCommandAsync(headerProcessedInput);

                // The header ID is put into Data so the single success result identifies the
                // header.
                if (result.Data == null)
                {
                    result.Data = new ResultDataModel(Identifier);
                }
                //All items successfully validated
                if (resultList != null && resultList.Count == 0)
                {
                    result.Success = true;
                    resultList.Add(result);
                }


            }
            finally
            {
                VIPGlobalData.WebEssMode = origWebEssMode;
            }

            return resultList;
        }

        /// <summary>
        /// Runs validation or processing for all lines of the header through one factory and
        /// returns the results the caller should see. If the factory does not process
        /// multithreaded, the filtered list goes to ValidateAll or ProcessAll and statuses are
        /// written here; otherwise each line goes to ValidateLine or ProcessLine, which write their
        /// own statuses, in batches of processItemCount. Finished is raised once at the end on
        /// either path.
        /// </summary>
        private static async Task<List<IResultModel>> ProcessLines(APIHeader headerItem, bool validateOnly = false,int? processItemCount =null)
        {
            List<IResultModel> resultList = new List<IResultModel>();

            using (IAPIFactory fac = GetFactoryItem(headerItem.APIHeaderTypeID))
            {
                try
                {
                    if (fac == null)
                    {
                        ResultModel result = new ResultModel();

                        result.Success = false;
                        result.Message = "Could not Create the API Factory...";
                        resultList.Add(result);
                        return resultList;
                    }


                    // The header is given to the factory before any bulk or per-line call.
                    fac.APIHeaderObject = headerItem;
                    fac.ProgressChanged += new APIFactoryBase.ProgressChangedEventHandler(fac_ProgressChanged);

                    if (!fac.ProcessMultiThreaded())
                    {
                        // The list is narrowed with FilterCondition on Status twice, once for P
                        // and once for K, passing true as the third argument; the multithreaded
                        // path below skips those same two statuses explicitly.
                        APILineList itemsToProcess =
                        headerItem.APILineItems.FilterCondition(
                            VIP.Base.BaseBO.API.APILine.StatusProperty.Name, "P",
                            true);

                        itemsToProcess =
                        itemsToProcess.FilterCondition(
                            VIP.Base.BaseBO.API.APILine.StatusProperty.Name, "K",
                            true);


                        List<IResultModel> validateResultsList;

                        // processItemCount is passed straight to the factory's bulk call in both
                        // modes.
                        if (validateOnly)
                            validateResultsList = await fac.ValidateAll(itemsToProcess, processItemCount);
                        else
                            validateResultsList = await fac.ProcessAll(itemsToProcess, processItemCount);

                        // Each result is matched back to a line ID, first from
                        // ResultDataModel.APIObjectID and otherwise by parsing Data's text as a
                        // Guid; results with no Data, or with no ID found either way, get no
                        // status update.
                        foreach (ResultModel resultmodelItem in validateResultsList)
                        {
                            if (resultmodelItem.Data == null)
                            {
                                continue;
                            }

                            var resultDataModel = resultmodelItem.Data as ResultDataModel;
                            Guid lineID = Guid.Empty;
                            if (resultDataModel != null && resultDataModel.APIObjectID != null)
                                lineID = resultDataModel.APIObjectID.Value;

                            if (lineID != Guid.Empty || Guid.TryParse(resultmodelItem.Data.ToString(), out lineID))
                            {
                                APILine lineItem =
                                    headerItem.APILineItems.GetByKey(lineID);

                                if (resultmodelItem.Success)
                                {
                                    // Status table: success gives V when validating and P when
                                    // processing; failure gives C when validating and E when
                                    // processing. Linked lines receive the same status and result
                                    // text as the line they belong to.
                                    string status = "V";
                                    if (!validateOnly)
                                        status = "P";


                                    iUpdateAPILineStatus input = new iUpdateAPILineStatus(lineID, status, GetResultJSONString(resultmodelItem), resultmodelItem.GetResultStatus());
                                    await UpdateAPILineStatusCommand.CallUpdateAPILineStatusCommandAsync(input);

                                    if (resultDataModel.LinkedLines != null)
                                    {
                                        foreach (Guid linkRecord in resultDataModel.LinkedLines)
                                        {
                                            iUpdateAPILineStatus linkinput = new iUpdateAPILineStatus(linkRecord, status, GetResultJSONString(resultmodelItem), resultmodelItem.GetResultStatus());
                                            await UpdateAPILineStatusCommand.CallUpdateAPILineStatusCommandAsync(linkinput);
                                        }
                                    }
                                }
                                else
                                {
                                    if (validateOnly == true)
                                    {
                                        iUpdateAPILineStatus input = new iUpdateAPILineStatus(lineID, "C", GetResultJSONString(resultmodelItem), resultmodelItem.GetResultStatus());
                                        await UpdateAPILineStatusCommand.CallUpdateAPILineStatusCommandAsync(input);

                                        if (resultDataModel.LinkedLines != null)
                                        {
                                            foreach (Guid linkRecord in resultDataModel.LinkedLines)
                                            {
                                                iUpdateAPILineStatus linkinput = new iUpdateAPILineStatus(linkRecord, "C", GetResultJSONString(resultmodelItem), resultmodelItem.GetResultStatus());
                                                await UpdateAPILineStatusCommand.CallUpdateAPILineStatusCommandAsync(linkinput);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        iUpdateAPILineStatus input = new iUpdateAPILineStatus(lineID, "E", GetResultJSONString(resultmodelItem), resultmodelItem.GetResultStatus());
                                        await UpdateAPILineStatusCommand.CallUpdateAPILineStatusCommandAsync(input);

                                        if (resultDataModel.LinkedLines != null)
                                        {
                                            foreach (Guid linkRecord in resultDataModel.LinkedLines)
                                            {
                                                iUpdateAPILineStatus linkinput = new iUpdateAPILineStatus(linkRecord, "E", GetResultJSONString(resultmodelItem), resultmodelItem.GetResultStatus());
                                                await UpdateAPILineStatusCommand.CallUpdateAPILineStatusCommandAsync(linkinput);
                                            }
                                        }
                                    }

                                }
                            }
                            resultDataModel = null;
                        }


                        // A second pass picks what the caller sees: a successful result whose Data
                        // is a ResultDataModel is dropped when it has no error or warning rules
                        // and no ObjectID, while failures and results without a ResultDataModel
                        // are kept. ObjectID is a different property from the APIObjectID used
                        // above.
                        foreach (ResultModel resultItem in validateResultsList)
                        {
                            //Only Add Linked Entries if failed,otherwise only add changed items
                            if (resultItem.Success && resultItem.Data is ResultDataModel)
                            {
                                ResultDataModel resultDataModelItem = resultItem.Data as ResultDataModel;
                                if (resultDataModelItem != null)
                                {
                                    if (!resultItem.ContainsErrorRules() && !resultItem.ContainsWarningRules() && resultDataModelItem.ObjectID == null)
                                        continue;
                                }
                            }

                            resultList.Add(resultItem);
                        }


                    }
                    else
                    {

                        // Calling ValidateLine or ProcessLine starts the work at once, so up to a
                        // batch's worth of lines run together before the batch is awaited.
                        List<Task<IResultModel>> listAPILineResults = new List<Task<IResultModel>>();
                        // Progress starts at 1 and counts every awaited result across all batches,
                        // against the total line count including skipped lines.
                        int progress = 1;

                        for (int i = 0; i < headerItem.APILineItems.Count; i++)
                        {
                            APILine lineItem = headerItem.APILineItems[i];
                            // Lines already in P or K are skipped, except the last line, which
                            // still reaches the flush check with a null task so the final partial
                            // batch is awaited.
                            bool skipLine = lineItem.Status == "P" || lineItem.Status == "K";
                            if (skipLine && i < headerItem.APILineItems.Count - 1)
                                continue;

                            Task<IResultModel> task;
                            if (skipLine)
                                task = null;
                            else if (validateOnly)
                                task = ValidateLine(lineItem, headerItem, false);
                            else
                                task = ProcessLine(lineItem, headerItem, false);

                            if (task != null)
                                listAPILineResults.Add(task);

                            if (processItemCount > 0 && listAPILineResults.Count >= processItemCount || (processItemCount == 0 && listAPILineResults.Count == headerItem.APILineItems.Count - 1) || i == headerItem.APILineItems.Count - 1)
                            {
                                //Process and Update as needed 10 lines at a time. They will come back in correct order.
                                var taskArray = listAPILineResults.ToArray();
                                // Task.WaitAll blocks the calling thread until every task in the
                                // batch ends; results are read in the order the tasks were added,
                                // not the order they finished, so progress follows line order.
                                Task.WaitAll(taskArray);

                                foreach (var taskItem in taskArray)
                                {
                                    IResultModel resultItem = taskItem.Result;
                                    ReportProgress(progress++, headerItem.APILineItems.Count, resultItem);

                                    // Clean successes are reported through progress but left out
                                    // of the returned list.
                                    if (resultItem.Success && !resultItem.ContainsErrorRules() && !resultItem.ContainsWarningRules())
                                        continue;

                                    resultList.Add(resultItem);
                                }

                                listAPILineResults = new List<Task<IResultModel>>();
                            }
                        }
                    }
                }
                finally
                {
                    // Finished is raised whether the run completed or threw, and the relay handler
                    // is detached before the factory is disposed.
                    ReportFinished();
                    fac.ProgressChanged -= new APIFactoryBase.ProgressChangedEventHandler(fac_ProgressChanged);
                }

            }


            return resultList;
        }

        /// <summary>
        /// Asks the factory whether each company rule referenced by the header's lines may be
        /// processed and returns the first refusal, naming the rule and giving the factory's
        /// message. A line contributes its CompanyCode only when it has no rule code, and for such
        /// a company only its rules that also appear in the collected rule codes are checked.
        /// Example: line A has rule R1 and line B company C1; R1 is checked, then again under C1 if
        /// C1 has it.
        /// </summary>
        private static IResultModel CanProcess(IAPIFactory factory, APIHeader headerItem)
        {
            ResultModel result = new ResultModel();
            result.Success = true;
            List<string> companyRuleCodes = new List<string>();
            List<string> companyCodes = new List<string>();

            //First we need to get a list of all the required company rules
            foreach (APILine lineItem in headerItem.APILineItems)
            {
                //Get the relevant Code Value
                JObject json = JObject.Parse(lineItem.LineData);

                // Codes are passed through GetSafeSQLSearchCode and lower-cased, so list
                // membership and the comparisons below ignore case.
                JToken token = json.SelectToken("CompanyRuleCode");
                string CompanyRuleCode = string.Empty;
                if (token != null && token.Type != JTokenType.Null)
                {
                    CompanyRuleCode = token.ToObject(typeof(string)).ToString();
                    CompanyRuleCode = VIP.Base.BaseCsla.VIPBaseCommon.GetSafeSQLSearchCode(CompanyRuleCode);

                    if (!string.IsNullOrEmpty(CompanyRuleCode))
                    {
                        if (!companyRuleCodes.Contains(CompanyRuleCode.ToLower()))
                        {
                            companyRuleCodes.Add(CompanyRuleCode.ToLower());
                            // continue skips the company code for a line whose rule code is new; a
                            // repeated rule code falls through, and the company check below is
                            // skipped as well because the code is not empty.
                            continue;
                        }
                    }
                }

                //Only check company items if the company rule was not set
                if (string.IsNullOrEmpty(CompanyRuleCode))
                {
                    string CompanyCode = string.Empty;
                    token = json.SelectToken("CompanyCode");
                    if (token != null && token.Type != JTokenType.Null)
                    {
                        CompanyCode = token.ToObject(typeof(string)).ToString();
                        CompanyCode = VIP.Base.BaseCsla.VIPBaseCommon.GetSafeSQLSearchCode(CompanyCode);

                        if (!string.IsNullOrEmpty(CompanyCode))
                        {
                            if (!companyCodes.Contains(CompanyCode.ToLower()))
                                companyCodes.Add(CompanyCode.ToLower());
                        }
                    }
                }
            }

            //For each of the Company Rules Check if we can process them
            foreach (VIP.Base.BaseBO.Company.ReadOnly.CompanyRule companyRuleItem in VIP.Base.BaseBO.Company.StaticCSLAObjects.CompanyRuleParametersNOSECURITY)
            {
                // Rules are matched by lower-cased code, so a rule named in several lines is
                // checked once here.
                if (!companyRuleCodes.Contains(companyRuleItem.CompanyRuleCode.ToLower()))
                    continue;

                string errorMessage = string.Empty;

                if (!factory.CanProcessCompanyRule(companyRuleItem, ref errorMessage))
                {
                    result.Message = string.Format("Unable to Process Company Rule: {0} - {1}",
                                                    companyRuleItem.DisplayMember, errorMessage);
                    result.Success = false;
                    return result;
                }

            }


            //For each of the Company Process the rule
            foreach (VIP.Base.BaseBO.Company.ReadOnly.Company companyItem in VIP.Base.BaseBO.Company.StaticCSLAObjects.CompanyParameters)
            {
                // Only companies named by lines without a rule code are visited here.
                if (!companyCodes.Contains(companyItem.CompanyCode.ToLower()))
                    continue;

                foreach (VIP.Base.BaseBO.Company.ReadOnly.CompanyRule companyRuleItem in companyItem.CompanyRuleItems)
                {
                    if (!companyRuleCodes.Contains(companyRuleItem.CompanyRuleCode.ToLower()))
                        continue;

                    string errorMessage = string.Empty;

                    // The factory may fill errorMessage through the ref argument, and that text is
                    // appended to the refusal message.
                    if (!factory.CanProcessCompanyRule(companyRuleItem, ref errorMessage))
                    {
                        result.Message = string.Format("Unable to Process Company Rule: {0} - {1}",
                                                        companyRuleItem.DisplayMember, errorMessage);
                        result.Success = false;
                        return result;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Processes one line through the header type's factory. On success the line, or the object
        /// ID the factory names, and every linked line get status P with the result text, and the
        /// header status is refreshed unless UpdateHeader is false. A failed result is returned
        /// without any status written here, whereas ValidateLine writes C on failure.
        /// </summary>
        public static async Task<IResultModel> ProcessLine(APILine lineItem, APIHeader headerItem,bool UpdateHeader = true)
        {
            IResultModel result = new ResultModel();
           
            try
            {
                if (!Utils.BaseUtils.ValidateJSON(lineItem.LineData))
                {
                    result.Data = new ResultDataModel(lineItem.APILineID);
                    result.Success = false;
                    result.Message = "Invalid Line Data.";
                    return result;
                }
                JObject json = JObject.Parse(lineItem.LineData);
            }
            catch
            {
                result.Data = new ResultDataModel(lineItem.APILineID);
                result.Success = false;
                result.Message = "Invalid Line Data.";
                return result;
            }

            // When no header is supplied it is loaded from the line's APIHeaderID, with no creator
            // filter.
            if (headerItem == null)
                headerItem = await GetHeaderItem(lineItem.APIHeaderID);

            using (IAPIFactory fac = GetFactoryItem(headerItem.APIHeaderTypeID))
            {
                if (fac == null)
                {
                    result.Success = false;
                    result.Message = "Could not Create the API Factory...";
                    return result;
                }

                try
                {
                    fac.APIHeaderObject = headerItem;
                    fac.ProgressChanged += new APIFactoryBase.ProgressChangedEventHandler(fac_ProgressChanged);

                    // An exception from the factory becomes a failed result with its message, and
                    // the finally block detaches the relay handler either way.
                    result = await fac.Process(lineItem, headerItem);
                }
                catch (Exception ex)
                {
                    result.Success = false;
                    result.Message = "An Error Occured while Processing the line: " + ex.Message;
                }

                finally
                {
                    fac.ProgressChanged -= new APIFactoryBase.ProgressChangedEventHandler(fac_ProgressChanged);
                }
            }

            // A missing ResultDataModel is replaced by one for the line; an existing one is kept
            // as it is, and a null APIObjectID falls back to the line's ID in the update below.
            ResultDataModel resultDataModel = result.Data as ResultDataModel;
            if (resultDataModel == null)
            {
                resultDataModel = new ResultDataModel(lineItem.APILineID);
            }

            result.Data = resultDataModel;

            if (result.Success)
            {
                iUpdateAPILineStatus input = new iUpdateAPILineStatus(resultDataModel.APIObjectID == null ? lineItem.APILineID : resultDataModel.APIObjectID.Value, "P", GetResultJSONString(result), result.GetResultStatus());
                await UpdateAPILineStatusCommand.CallUpdateAPILineStatusCommandAsync(input);

                if (resultDataModel.LinkedLines != null)
                {
                    foreach (Guid linkRecord in resultDataModel.LinkedLines)
                    {
                        iUpdateAPILineStatus linkinput = new iUpdateAPILineStatus(linkRecord, "P", GetResultJSONString(result), result.GetResultStatus());
                        await UpdateAPILineStatusCommand.CallUpdateAPILineStatusCommandAsync(linkinput);
                    }
                }

                // The header status is refreshed only for single-line calls; ProcessLines passes
                // false and ProcessHeader refreshes it once afterwards.
                if (UpdateHeader)
                {
                    iUpdateAPIHeaderStatus headerInput = new iUpdateAPIHeaderStatus(lineItem.APIHeaderID);
                    await UpdateAPIHeaderStatusCommand.CallUpdateAPIHeaderStatusCommandAsync(headerInput);
                }
            }
     
            return result;
        }

        #endregion

        /// <summary>
        /// Maps the header type ID onto APIHeaderTypeEnum and returns a new factory for each mapped
        /// type. Any value without a case, including IDs outside the enum, returns null. Each
        /// caller gets its own instance and disposes it through a using block.
        /// </summary>
        private static IAPIFactory GetFactoryItem(int APIHeaderTypeID)
        {

            var factory = (APIHeaderTypeEnum)APIHeaderTypeID;
            switch (factory)
            {
                case APIHeaderTypeEnum.LeaveTransaction:
                    return new LeaveTransactionFactory();
                case APIHeaderTypeEnum.CancelLeaveTransaction:
                    return new CancelLeaveTransactionFactory();

                case APIHeaderTypeEnum.EmployeeTakeOn:
                    return new EmployeeTakeOnFactory();

                case APIHeaderTypeEnum.PayslipDefAmount:
                    return new PayslipDefAmountFactory();

                case APIHeaderTypeEnum.PayslipLineAmount:
                    return new PayslipLineAmountFactory();

                case APIHeaderTypeEnum.PayslipTransactionCode:
                    return new PayslipTransactionCodeFactory();

                case APIHeaderTypeEnum.JobCosting:
                    return new JobCostingFactory();

                case APIHeaderTypeEnum.TrainingTransaction:
                    return new TrainingTransactionFactory();

                case APIHeaderTypeEnum.EmployeeReportToUpdate:
                    return new UpdateReportToEmployeeFactory();

                case APIHeaderTypeEnum.PositionReportToUpdate:
                    return new UpdateReportToPositionFactory();

                case APIHeaderTypeEnum.EmployeeReinstate:
                    return new EmployeeReinstateFactory();

                case APIHeaderTypeEnum.QualificationTransaction:
                    return new QualificationTransactionFactory();

                case APIHeaderTypeEnum.Permit:
                    return new PermitFactory();

                case APIHeaderTypeEnum.EntityRelationship:
                    return new EntityRelFactory();
                case APIHeaderTypeEnum.EmployeeDocument:
                    return new DocumentFactory();

                case APIHeaderTypeEnum.EmployeeMedicalAid:
                    return new MedicalAidFactory();

                case APIHeaderTypeEnum.IncreaseTransaction:
                    return new IncreaseFactory();
                case APIHeaderTypeEnum.EmployeePositionTransfer:
                    return new EmployeePositionTransferFactory();
                case APIHeaderTypeEnum.EmployeeItemsIssued:
                    return new EmployeeItemsIssuedFactory();
                default:
                    return null;

            }

        }



        /// <summary>
        /// Indicates if the Company Rule Code Exists
        /// </summary>
        /// <param name="CompanyRuleCode"></param>
        /// <returns></returns>
        private static bool IsValidCompanyRuleCode(string CompanyRuleCode)
        {

            // Looks the code up in the cache first, then among the rule parameters by
            // CompanyRuleCode, and stores the answer. TryAdd ignores a key another thread added
            // first, so concurrent first lookups each return their own answer. The dictionary uses
            // its default case-sensitive comparer, so differently cased codes are cached and
            // looked up separately.
            bool output = false;
            if (_companyRuleCacheList.ContainsKey(CompanyRuleCode) && _companyRuleCacheList.TryGetValue(CompanyRuleCode, out output))
                return output;

            IVIPBusinessReadOnlyCommonList item = VIP.Base.BaseBO.Company.StaticCSLAObjects.CompanyRuleParametersNOSECURITY.FilterCond(
                VIP.Base.BaseBO.Company.CompanyRule.CompanyRuleCodeProperty.Name, CompanyRuleCode,
                false);
            // A code with no matching rule is cached as false, so later calls return false without
            // searching again.
            if (item.Count == 0)
            {
                _companyRuleCacheList.TryAdd(CompanyRuleCode, false);
                return false;
            }
            _companyRuleCacheList.TryAdd(CompanyRuleCode, true);
            return true;
        }

        /// <summary>
        /// Indicates if the Company Code Exists
        /// </summary>
        /// <param name="CompanyCode"></param>
        /// <returns></returns>
        private static bool IsValidCompanyCode(string CompanyCode)
        {

            // Same pattern as IsValidCompanyRuleCode, searching CompanyParameters by CompanyCode
            // and caching both answers in the company dictionary.
            bool output = false;
            if (_companyCacheList.ContainsKey(CompanyCode) && _companyCacheList.TryGetValue(CompanyCode, out output))
                return output;

            IVIPBusinessReadOnlyCommonList item = VIP.Base.BaseBO.Company.StaticCSLAObjects.CompanyParameters.FilterCond(
                VIP.Base.BaseBO.Company.Company.CompanyCodeProperty.Name, CompanyCode,
                false);

            if (item.Count == 0)
            {
                _companyCacheList.TryAdd(CompanyCode, false);
                return false;
            }

            _companyCacheList.TryAdd(CompanyCode, true);
            return true;
        }


        /// <summary>
        /// Resolve the group key by parsing the key values
        /// </summary>
        /// <param name="result"></param>
        /// <param name="lineItem"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private static ResultModel ResolveGroupKey(ResultModel result, APILine lineItem,dynamic data)
        {

            // Reads EmployeeCode, CompanyRuleCode and CompanyCode from the payload, rejects a rule
            // or company code that does not exist, and builds GroupKey from what is present. The
            // rule code wins over the company code: employee E1 with rule R1 gives "E1,R1", E1
            // with only company C1 gives "E1,C1", and without an employee all three parts are
            // kept, as in ",R1,C1" or ",,".
            string employeeCode = string.Empty;
            string companyRuleCode = string.Empty;
            string companyCode = string.Empty;
            // JObject.FromObject reads the dynamic payload directly; a missing property or a JSON
            // null leaves that code empty.
            JObject json = JObject.FromObject(data);

            JToken token = json.SelectToken("EmployeeCode");
            if (token != null && token.Type != JTokenType.Null)
            {
                employeeCode = token.ToObject(typeof(string)).ToString();
            }

            token = json.SelectToken("CompanyRuleCode");
            if (token != null && token.Type != JTokenType.Null)
            {
                companyRuleCode = token.ToObject(typeof(string)).ToString();
            }

            token = json.SelectToken("CompanyCode");
            if (token != null && token.Type != JTokenType.Null)
            {
                companyCode = token.ToObject(typeof(string)).ToString();
            }
            //A rule code was specified, it needs to take preference over Company Codes
            if (!string.IsNullOrEmpty(companyRuleCode) && !IsValidCompanyRuleCode(companyRuleCode))
            {
                // The rule code is checked before the company code, so a payload with an unknown
                // rule code reports that even when its company code is also unknown.
                result.Message = "Invalid Company Rule Code";
                result.Success = false;
                return result;
            }

            //A Company Code was specified, apply it only on now valid company rule codes was specified
            if (!string.IsNullOrEmpty(companyCode) && !IsValidCompanyCode(companyCode))
            {
                result.Message = "Invalid Company Code";
                result.Success = false;
                return result;
            }


            // Each branch ends in success; the only failures come from the two existence checks
            // above.
            if (!string.IsNullOrEmpty(employeeCode) && !string.IsNullOrEmpty(companyRuleCode))
            {
                lineItem.GroupKey = employeeCode + "," + companyRuleCode;
                result.Success = true;
            }
            else if (!string.IsNullOrEmpty(employeeCode) && !string.IsNullOrEmpty(companyCode))
            {
                lineItem.GroupKey = employeeCode + "," + companyCode;
                result.Success = true;
            }
            else 
            {
                // This branch also covers an employee with neither code, giving "E1,,", and a
                // payload with no codes at all, giving ",,".
                lineItem.GroupKey = employeeCode + "," + companyRuleCode + "," + companyCode;
                result.Success = true;
            }

            return result;
        }


    }
}
