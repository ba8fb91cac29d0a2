/*
 * Serves job grade records to an API layer. It reads them by ID, by code or all at once, updates
 * one by ID, and inserts a batch parsed from JSON. Each public method builds an IResultModel, sets
 * Success, and puts either the data or a message on it. Exceptions are caught and their message is
 * returned instead of being thrown. Lookups by code format a SQL where clause into
 * CustomQueryConditions for JobGradeList.GetCustom, after passing the code through EscapeSqlValue.
 * Codes are stored upper-cased and are rejected on insert and update when they contain whitespace.
 */
using ZalsaZo.DalmeNia.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ZalsaZo.DalmeNia.Models.Custom;
using ZalsaZo.DalmeNia.Base.Factories;
using System.Data.SqlClient;
using System.Threading.Tasks;
using VIP.BaseInterfaces.WebAPI.Base;
using VIP.Base.BaseBO.API;
using VIP.Base.BaseCsla;
using Csla;
using VIP.Base.BaseBO.Employee;


namespace ZalsaZo.DalmeNia.Factories
{
    /// <summary>
    /// The IAPIFactory members return a fresh, empty result without reading their input; the job
    /// grade work is done by the methods in the JobGrade region.
    /// </summary>
    public class JobGradeFactory : APIFactoryBase, IAPIFactory
    {
        #region IAPIFactory Members
        public async Task<IResultModel> Validate(string JSonString, APIHeader header)
        
        {
            IResultModel resultObj = new ResultModel();
            
            return resultObj;
        }

        public async Task<List<IResultModel>> ValidateAll(APILineList APILines, int? processItemCount = null)
        {
            List<IResultModel> resultObj = new List<IResultModel>();
            
            return resultObj;
        }

        public async Task<IResultModel> Process(string JSonString, APIHeader header)
        {
            return new ResultModel();
        }

        public async Task<List<IResultModel>> ProcessAll(APILineList APILines, int? processItemCount = null)
        {
            return new List<IResultModel>();
        }

        /// <summary>
        /// Returns false, declaring this factory as not multi-threaded.
        /// </summary>
        public bool ProcessMultiThreaded()
        {
            return false;
        }
        #endregion
        #region JobGrade Methods
        /// <summary>
        /// Chooses a lookup by what is filled in: a null argument returns every grade, a positive
        /// JobGradeId returns one JobGradeAPIModel, and otherwise a non-null Code returns a list of
        /// matches. The two list cases project the same six fields into anonymous objects, so Data
        /// is a list for them and a single model for the ID case.
        /// </summary>
        public async Task<IResultModel> GetJobGrade(JobGradeAPIModel objdata)
        {
            IResultModel result = new ResultModel();
            List<IResultModel> resultObj = new List<IResultModel>();
                result.Success = true;
                JobGrade jobGradeObj = new JobGrade();
                JobGradeList jobGradeList = new JobGradeList();

            try
                { 
               
                    if (objdata == null)
                    {
                        jobGradeList = JobGradeList.GetJobGradeList();
                        result.Data = jobGradeList.Select(x => new
                        {
                            JobGradeID = x.JobGradeID,
                            Code = x.Code,
                            ShortDescription = x.ShortDescription,
                            LongDescription = x.LongDescription,
                            Comment = x.Comment,
                            Status = x.Status
                        }).ToList();
                        result.Success = true;
                        return result;
                    }
                    // The ID takes precedence: with JobGradeId 5 and Code "X" both set, only the
                    // ID branch runs and the code is ignored.
                    if ((objdata.JobGradeId > 0 | objdata.Code!=null))
                    {
                    if (objdata.JobGradeId > 0)
                    {
                        jobGradeObj = JobGrade.GetJobGrade(objdata.JobGradeId);
                        // The fetched object counts as not found when its Code is null.
                        if (jobGradeObj.Code == null)
                        {
                            result.Success = false;
                            result.Message = "Invalid JobGradeId";
                            return result;
                        }

                        var custom_model = new JobGradeAPIModel();
                        custom_model.ShortDescription = jobGradeObj.ShortDescription;
                        custom_model.LongDescription = jobGradeObj.LongDescription;
                        custom_model.Comment = jobGradeObj.Comment;
                        custom_model.Status = jobGradeObj.Status;
                        custom_model.JobGradeId = jobGradeObj.JobGradeID;
                        custom_model.Code = jobGradeObj.Code;
                        result.Data = custom_model;
                        result.Success = true;
                        return result;
                    }
                    if (objdata.Code != null)
                    {
                        CustomQueryConditions cq = new VIP.Base.BaseCsla.CustomQueryConditions();

                        // The code sits inside quotes in the SQL text, so EscapeSqlValue doubles
                        // any quote in it first; the code is matched as sent, with no upper-casing
                        // at this point.
                        cq.SQLWhere = string.Format("code = '{0}' ", EscapeSqlValue(objdata.Code));
                        jobGradeList = JobGradeList.GetCustom(cq);
                        // An empty list means no grade has that code; if several rows match, all
                        // of them are returned in Data.
                        if (jobGradeList.Count == 0)
                        {
                            result.Success = false;
                            result.Message = "Invalid JobGrade Code";
                            return result;
                        }

                        result.Data = jobGradeList.Select(x => new
                        {
                            JobGradeID = x.JobGradeID,
                            Code = x.Code,
                            ShortDescription = x.ShortDescription,
                            LongDescription = x.LongDescription,
                            Comment = x.Comment,
                            Status = x.Status
                        }).ToList();
                        result.Success = true;
                        return result;
                    }
                }
                    else {
                        result.Success = false;
                        result.Message = "Invalid data object sent";
                        return result;
                    }
                    
                }
                catch (Exception ex)
                {
                    // Any exception from the lookups becomes a failed result carrying the
                    // exception's message.
                    result.Success = false;
                result.Message = ex.Message;

                }
           

            // Only reached after an exception, since every branch inside the try returns.
            return result;


        }



        /// <summary>
        /// Updates an existing grade in place. The ID must be positive and exist, and the new code
        /// must not belong to any other grade. Fields left null in objdata keep their stored
        /// values, so a caller can send only the fields that change.
        /// </summary>
        public async Task<IResultModel> updateJobGrade(JobGradeAPIModel objdata)
        {
            IResultModel result = new ResultModel();
        
            result.Success = true;
            JobGrade jobGradeObj = new JobGrade();
            JobGradeList jobGradeList = new JobGradeList();
            
            if (objdata == null)
            {
                result.Success = false;
                result.Message = "Invalid Data sent";
                return result;
            }
            try
            {
                if (objdata.JobGradeId > 0)
                {
                    if (objdata.Code != null) {
                        // Whitespace anywhere in the code, such as "G 1" or a trailing space,
                        // rejects the update before any query runs.
                        if (objdata.Code.Any(char.IsWhiteSpace)) {
                            result.Success = false;
                            result.Message = "Invalid JobCode - (data sent)";
                            return result;
                        }
                    }

                    CustomQueryConditions cq = new VIP.Base.BaseCsla.CustomQueryConditions();

                    // The duplicate check excludes the grade being updated: setting ID 7 to code
                    // G1 fails only if another row already has G1, not if row 7 itself has it.
                    cq.SQLWhere = string.Format("code = '{0}' and JobGradeID != {1} ", EscapeSqlValue(objdata.Code), objdata.JobGradeId);
                    jobGradeList = JobGradeList.GetCustom(cq);
                    if (jobGradeList.Count == 0)
                    {
                        jobGradeObj = JobGrade.GetJobGrade(objdata.JobGradeId);
                        if (jobGradeObj.Code == null)
                        {
                            result.Success = false;
                            result.Message = "Invalid JobGradeId";
                            return result;
                        }
                        // The code is upper-cased on the way in, so "g1" is stored as "G1", the
                        // same form insertJobGrade stores.
                        jobGradeObj.Code = objdata.Code == null ? jobGradeObj.Code : objdata.Code.ToUpper();
                        jobGradeObj.ShortDescription = objdata.ShortDescription == null ? jobGradeObj.ShortDescription : objdata.ShortDescription;
                        jobGradeObj.LongDescription = objdata.LongDescription == null ? jobGradeObj.LongDescription : objdata.LongDescription;
                        jobGradeObj.Comment = objdata.Comment == null ? jobGradeObj.Comment : objdata.Comment;
                        jobGradeObj.Status = objdata.Status == null ? jobGradeObj.Status : objdata.Status;
                        // Csla's Save returns the persisted object, so the reference is replaced
                        // with what it returns.
                        jobGradeObj = jobGradeObj.Save();
                    }
                    else
                    {
                        result.Success = false;
                        result.Message = "Job grade code exist " + objdata.Code;
                        return result;
                    }


                }
                else
                {
                    result.Success = false;
                    result.Message = "JobGrade Invalid";
                    return result;
                }
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.Message = ex.Message;

            }

            // On success Data is left unset; only Success true comes back.
            return result;
        }

        /// <summary>
        /// Parses a JSON list of grades and inserts each one that passes its checks. Failing items
        /// add a message and do not stop the loop. Checks run in this order: code not already
        /// stored, code present, no whitespace in the code, short description present, long
        /// description present.
        /// </summary>
        public async Task<IResultModel> insertJobGrade(string objdata)
        {

          

            IResultModel result = new ResultModel();
            // result is handed to the parser along with the JSON and returned as it stands when no
            // model comes back.
            var model = await ResolveJSonStringToModel<JobGradeAPIListModel>(objdata, result);
            if (model == null)
                return result;
            result.Success = true;


            JobGrade jobGradeObj = new JobGrade();
            // One query object serves the whole batch; its SQLWhere is overwritten for each item
            // before GetCustom runs.
            CustomQueryConditions cq = new VIP.Base.BaseCsla.CustomQueryConditions();
            List<string> errorList = new List<string>();
            try
            {


                if (model != null)
                {
                    foreach (JobGradeAPIModel item in model.JobGrades)
                    {
                        cq.SQLWhere = string.Format("code = '{0}' ", EscapeSqlValue(item.Code));
                        JobGradeList jobgradeObjList = JobGradeList.GetCustom(cq);


                        if (jobgradeObjList.Count == 0)
                        {

                            if (item.Code != null)
                            {
                                if (item.Code.Any(char.IsWhiteSpace))
                                {
                                    errorList.Add(item.Code + " Invalid Job Code");
                                }
                                else if (item.ShortDescription == null)
                                {
                                    errorList.Add(item.Code + " Invalid Short Description");

                                }
                                else if (item.LongDescription == null)
                                {
                                    errorList.Add(item.Code + " Invalid Long Description");

                                }
                                else
                                {
                                    JobGrade jobgradeObj = JobGrade.NewJobGrade();
                                    jobgradeObj.ShortDescription = item.ShortDescription;
                                    jobgradeObj.LongDescription = item.LongDescription;
                                    jobgradeObj.Code = item.Code.ToUpper();
                                    jobgradeObj.Comment = item.Comment;
                                    // A missing status defaults to "A"; a status that is sent is
                                    // upper-cased, so "a" also becomes "A".
                                    jobgradeObj.Status = item.Status == null ? "A" : item.Status.ToUpper();
                                    // Each valid item is saved on its own inside the loop, before
                                    // later items are checked.
                                    jobgradeObj = jobgradeObj.Save();
                                }
                            }
                            else
                            {
                                errorList.Add(item.Code + " Invalid Code");
                            }
                        }
                        else
                        {
                            errorList.Add(item.Code + " already exist");
                        }
                       
                    }
                    // Success is false only when every item failed. With three items and one
                    // error, Success stays true and Data holds the one message; with three errors,
                    // Success is false. Message is not set on this path.
                    if (errorList.Count > 0)
                    {
                        if (errorList.Count == model.JobGrades.Count)
                        {
                            result.Success = false;
                        }
                        else
                        {
                            result.Success = true;
                        }
                        result.Data = errorList;

                        return result;
                    }
                }
                // Reached when no item added an error, with Message set and Data left empty.
                result.Success = true;
                result.Message = "JobGrade inserted";

                return result;


            }
            catch (Exception ex)
            {
                // An exception ends the loop early. Items saved by earlier Save calls have already
                // been saved, and the errors gathered so far are dropped; only the exception
                // message is returned.
                result.Success = false;
                result.Message = ex.Message;

            }


            return result;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside the quoted SQL literal it is
        /// formatted into, so O'Hara becomes O''Hara; null is returned as null.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }


        #endregion


    }
}
