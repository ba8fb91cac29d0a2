/*
 * Exposes job title lookup, update and creation as API operations over
 * JobTitleTypeList.GetJobTitleTypeList(). The interface methods Validate, ValidateAll, Process and
 * ProcessAll return a new result or an empty list without reading their input, and
 * ProcessMultiThreaded returns false. getJobTitles parses a JobTitleAPIModel and returns either
 * all titles, one title by ID, or one title by code. updateJobTitle and createJobTitle parse a
 * JobTitleListModel and return one result per handled item. Each operation fetches the type list
 * again, and exceptions inside the try blocks become results with Success false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VIP.Base.BaseBO.Employee;
using VIP.Base.BaseBO.API;
using VIP.BaseInterfaces.WebAPI.Base;
using ZalsaZo.DalmeNia.Base.Factories;
using ZalsaZo.DalmeNia.Models;
using ZalsaZo.DalmeNia.Models.Custom;

namespace ZalsaZo.DalmeNia.Factories
{
    /// <summary>
    /// The job title operations below rely on ResolveJSonStringToModel, called through this, to
    /// turn incoming JSON into typed models.
    /// </summary>
    public class JobTitleFactory : ZalsaZo.DalmeNia.Base.Factories.APIFactoryBase, ZalsaZo.DalmeNia.Base.Factories.IAPIFactory
    {
        /// <summary>
        /// Validate the request object
        /// </summary>
        /// <param name="JSonString"></param>
        /// <param name="header"></param>
        /// <returns></returns>
        public async Task<IResultModel> Validate(string JSonString, APIHeader header)
        {
            // The request body and header are not read; the caller gets a new ResultModel with
            // whatever defaults that type sets.
            IResultModel result = new Models.ResultModel();

            return result;
        }

        /// <summary>
        /// Validate the whole string of commands
        /// </summary>
        /// <param name="APILines"></param>
        /// <param name="processItemCount"></param>
        /// <returns></returns>
        public async Task<List<IResultModel>> ValidateAll(APILineList APILines, int? processItemCount = null)
        {
            // No line of APILines is inspected and processItemCount is ignored, so the returned
            // list is always empty.
            IList<IResultModel> resultList = new List<IResultModel>();

            return resultList.ToList();
        }


        /// <summary>
        /// Process the Request object
        /// </summary>
        /// <param name="JSonString"></param>
        /// <param name="header"></param>
        public async Task<IResultModel> Process(string JSonString, APIHeader header)
        {
            // A new ResultModel is returned without reading the JSON or the header, as in
            // Validate.
            IResultModel result = new Models.ResultModel();

            return result;
        }

        /// <summary>
        /// Process all the stacked requests
        /// </summary>
        /// <param name="APILines"></param>
        public async Task<List<IResultModel>> ProcessAll(APILineList APILines, int? processItemCount = null)
        {
            // Returns an empty list however many stacked lines are passed.
            IList<IResultModel> resultList = new List<IResultModel>();

            return resultList.ToList();
        }

        /// <summary>
        /// Always returns false, so this factory does not opt in to multi-threaded processing.
        /// </summary>
        public bool ProcessMultiThreaded()
        {
            return false;
        }


        /// <summary>
        /// The parsed model picks one of three modes: a null model lists all titles, a positive
        /// JobTitleTypeID looks up by ID, and otherwise a non-null Code looks up by code. Not-found
        /// cases still set Success true and explain in Message, so callers must check Data as well
        /// as Success.
        /// </summary>
        public async Task<IResultModel> getJobTitles(string jSonModel)
        {

            IResultModel result = new ResultModel();

             // This call sits outside the try, so an exception from it is not caught here.
             // Whenever it returns null, the full-list branch runs instead of an error.
             var model = await this.ResolveJSonStringToModel<JobTitleAPIModel>(jSonModel, result);

            try
            {

                if (model == null)
                {
                    /// get all the job titles
                    var jobTitleList = JobTitleTypeList.GetJobTitleTypeList();

                    // A null list still counts as success; Message says none were found and Data
                    // is left unset.
                    if (jobTitleList != null)
                    {
                        List<JobTitleAPIModel> jobTitles = new List<JobTitleAPIModel>();

                        // Each record is copied field by field into a JobTitleAPIModel, so the
                        // response carries API models rather than the stored records.
                        foreach (var rec in jobTitleList)
                        {
                            JobTitleAPIModel jobT = new JobTitleAPIModel
                            {
                                Code = rec.Code,
                                ShortDescription = rec.ShortDescription,
                                LongDescription = rec.LongDescription,
                                Status = rec.Status,
                                Comment = rec.Comment,
                                JobTitleTypeID = rec.JobTitleTypeID
                            };

                            jobTitles.Add(jobT);
                        }

                        // Data holds a list of JobTitleAPIModel here but a single model in the
                        // lookup branches below.
                        result.Data = jobTitles;
                        result.Success = true;
                    }
                    else
                    {
                        result.Success = true;
                        result.Message = "No JobTitles found!";
                    }

                }
                else
                { 
                    // ID takes precedence: a model with JobTitleTypeID 5 and Code "X" is looked up
                    // only by 5. Zero or negative IDs fall through to the code lookup.
                    if (model.JobTitleTypeID > 0)
                    {
                        // FirstOrDefault returns only the first record whose ID matches.
                        var jobTitleType = JobTitleTypeList.GetJobTitleTypeList().FirstOrDefault(x => x.JobTitleTypeID == model.JobTitleTypeID);

                        if (jobTitleType != null)
                        {
                            JobTitleAPIModel jobTitle = new JobTitleAPIModel
                            {
                                JobTitleTypeID = jobTitleType.JobTitleTypeID,
                                Code = jobTitleType.Code,
                                LongDescription = jobTitleType.LongDescription,
                                ShortDescription = jobTitleType.ShortDescription,
                                Status = jobTitleType.Status,
                                Comment = jobTitleType.Comment,
                            };

                            result.Data = jobTitle;
                            result.Success = true;
                        }
                        else
                        {
                            // Not found is not a failure: Success stays true and the message names
                            // the ID, e.g. "JobTitle ID  '7' not found!".
                            result.Success = true;
                            result.Message = "JobTitle ID  '" + model.JobTitleTypeID.ToString() + "' not found!";
                        }

                    }
                    else
                    {
                        // When the ID is not positive and Code is null, no branch runs and the
                        // result is returned as constructed.
                        if (model.Code != null)
                        {
                            // String == is an ordinal, case-sensitive match, so "mgr" does not
                            // find "MGR".
                            var jobTitleType = JobTitleTypeList.GetJobTitleTypeList().FirstOrDefault(x => x.Code == model.Code);

                            if (jobTitleType != null)
                            {
                                JobTitleAPIModel jobTitle = new JobTitleAPIModel
                                {
                                    JobTitleTypeID = jobTitleType.JobTitleTypeID,
                                    Code = jobTitleType.Code,
                                    LongDescription = jobTitleType.LongDescription,
                                    ShortDescription = jobTitleType.ShortDescription,
                                    Status = jobTitleType.Status,
                                    Comment = jobTitleType.Comment,
                                };

                                result.Data = jobTitle;
                                result.Success = true;
                            }
                            else
                            {
                                result.Success = true;
                                result.Message = "JobTitle code '" + model.Code + "' not found!";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from the list access or mapping becomes a failed result carrying
                // only the exception message.
                result.Success = false;
                result.Message = ex.Message;
            }
            
            return result;
        }

        /// <summary>
        /// Updates existing job titles matched by JobTitleTypeID and returns one result per item of
        /// JobTitleList, in input order. When parsing gives null, the list holds a single "Invalid
        /// JobTitle" entry instead.
        /// </summary>
        public async Task<List<IResultModel>> updateJobTitle(string jSonModel)
        {
            // modelResult is used only for the parse step and for a caught exception; each item
            // gets its own result object.
            IResultModel modelResult = new ResultModel();
            modelResult.Success = true;

            List<IResultModel> resultList = new List<IResultModel>();

            var model = await this.ResolveJSonStringToModel<JobTitleListModel>(jSonModel, modelResult);

            // Returns early with one failed entry, so the loop never runs on a null model.
            if (model == null)
            {
                modelResult.Success = false;
                modelResult.Message = "Invalid JobTitle";
                resultList.Add(modelResult);
                return resultList;
            }

            try
            {

                if (model != null)
                {
                    foreach (var jobT in model.JobTitleList)
                    {
                        IResultModel result = new ResultModel();

                        // Items without a positive ID cannot be matched and get a failed result
                        // asking for the ID.
                        if (jobT.JobTitleTypeID > 0)
                        {
                            /// get the Job Title to update

                            var updateJobTitle = JobTitleTypeList.GetJobTitleTypeList().FirstOrDefault(x => x.JobTitleTypeID == jobT.JobTitleTypeID);

                            if (updateJobTitle != null)
                            {
                                // These fields are assigned straight from the incoming item, null
                                // values included; only Status has a fallback.
                                updateJobTitle.Code = jobT.Code;
                                updateJobTitle.ShortDescription = jobT.ShortDescription;
                                updateJobTitle.LongDescription = jobT.LongDescription;
                                updateJobTitle.Comment = jobT.Comment;

                                // A null or empty Status becomes "A", so an update that sends no
                                // status sets "A" instead of keeping the current value.
                                if (!string.IsNullOrEmpty(jobT.Status))
                                    updateJobTitle.Status = jobT.Status;
                                else
                                    updateJobTitle.Status = "A";

                                // IsSavable decides whether Save runs; when it is false the new
                                // values stay on the record unsaved and the item is reported as
                                // failed.
                                if (updateJobTitle.IsSavable == true)
                                {
                                    updateJobTitle.Save();
                                    result.Success = true;
                                    result.Message = "Job Title Code '" + jobT.Code + "' updated sucessfully";
                                    resultList.Add(result);
                                }
                                else
                                {
                                    result.Success = false;
                                    result.Message = "Job Title Code '" + jobT.Code + "' cannot be saved";
                                    resultList.Add(result);
                                }
                            }
                            else 
                            {
                                // The message names the item's Code, although the lookup was by
                                // ID.
                                result.Success = false;
                                result.Message = "Job Title Code " + jobT.Code + " does not exist";
                                resultList.Add(result);
                            }
                            
                        }
                        else
                        {
                            result.Success = false;
                            result.Message = "Please specify Job Title Id to be updated!";
                            resultList.Add(result);
                        }

                    }
                }
         
            }
            catch (Exception ex)
            {
                // An exception stops the loop; results already added stay, and modelResult is
                // appended last. If the third of five items throws, the caller gets two item
                // results plus this entry.
                modelResult.Success = false;
                modelResult.Message = ex.Message;
                resultList.Add(modelResult);
            }

            return resultList;
        }

        /// <summary>
        /// Creates job titles keyed by Code and rejects codes that already exist, with the same
        /// parse handling and per-item result list as updateJobTitle.
        /// </summary>
        public async Task<List<IResultModel>> createJobTitle(string jSonModel)
        {
            IResultModel modelResult = new ResultModel();
            modelResult.Success = true;

            List<IResultModel> resultList = new List<IResultModel>();

            var model = await this.ResolveJSonStringToModel<JobTitleListModel>(jSonModel, modelResult);

            if (model == null)
            {
                modelResult.Success = false;
                modelResult.Message = "Invalid JobTitle";
                resultList.Add(modelResult);
                return resultList;
            }

            try
            {

                if (model != null)
                {
                    foreach (var jobT in model.JobTitleList)
                    {
                        IResultModel result = new ResultModel();

                        // Items with a null Code add no result, so the returned list can be
                        // shorter than JobTitleList.
                        if (jobT.Code != null)
                        {
                            /// find if exist
                            var jobTitleExist = JobTitleTypeList.GetJobTitleTypeList().FirstOrDefault(x => x.Code == jobT.Code);

                            // Existence uses the same case-sensitive code comparison as the
                            // lookups, so "mgr" and "MGR" count as different codes.
                            if (jobTitleExist == null)
                            {
                                // The new record comes from AddNewRec and is filled in from the
                                // request; JobTitleTypeID is not taken from the request.
                                var newJobTitle = JobTitleTypeList.GetJobTitleTypeList().AddNewRec();

                                newJobTitle.Code = jobT.Code;
                                newJobTitle.ShortDescription = jobT.ShortDescription;
                                newJobTitle.LongDescription = jobT.LongDescription;
                                newJobTitle.Comment = jobT.Comment;

                                // Same Status fallback of "A" as in updates.
                                if (!string.IsNullOrEmpty(jobT.Status))
                                    newJobTitle.Status = jobT.Status;
                                else
                                    newJobTitle.Status = "A";

                                // A record that is not savable is reported as failed and Save is
                                // not called on it.
                                if (newJobTitle.IsSavable == true)
                                {
                                    newJobTitle.Save();
                                    result.Success = true;
                                    result.Message = "Job Title Code '" + jobT.Code + "' saved sucessfully";
                                    resultList.Add(result);
                                }
                                else
                                {
                                    result.Success = false;
                                    result.Message = "Job Title Code '" + jobT.Code + "' cannot be saved";
                                    resultList.Add(result);
                                }
                            }
                            else
                            {
                                // An existing code yields a failed result for that item only; the
                                // loop continues with the next one.
                                result.Success = false;
                                result.Message = "Job Title Code '" + jobT.Code + "' already exist";
                                resultList.Add(result);
                            }

                        }

                    }
                }

            }
            catch (Exception ex)
            {
                // Same handling as in updateJobTitle: earlier item results are kept and the
                // exception entry comes last.
                modelResult.Success = false;
                modelResult.Message = ex.Message;
                resultList.Add(modelResult);
            }

            // There is no summary entry; callers must read Success on each entry.
            return resultList;
        }
    }
}
