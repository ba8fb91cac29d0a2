using Csla;
using Sage.Base.WebAPI.Base.Models;
using ZalsaZo.WebAPI.Base.Validation;
using VIP.Base.BaseCsla;
using VIP.Base.Localizer;
using VIP.BaseInterfaces.BaseBO.Base;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Dynamic;
using System.Threading.Tasks;
using System.Reflection;
using System.IO;
using System;
using VIP.Base.BaseBO.Common;
using System.Security;
using Csla.Core;
using VIP.BaseInterfaces.WebAPI.Base;

namespace ZalsaZo.WebAPI.Base
{
    /// <summary>
    /// Maps input models onto business objects and saves them, one at a time or as a list,
    /// returning result models with broken rules. Subclasses change behaviour through the virtual
    /// hooks.
    /// </summary>
    public class BaseService : IBaseService
    {
        /// <summary>
        /// Action code that marks an input model for deletion instead of an update. The comparison
        /// is exact, so a lowercase "d" is treated as an update.
        /// </summary>
        public const string ACTION_DELETE = "D";

        #region Save calls

        /// <summary>
        /// Custom before save logic for a business object
        /// </summary>
        /// <param name="saveItem">Input model to update BO with</param>
        /// <param name="bc">Business object to save</param>
        protected virtual void OnBeforeSaveItem<K>(IActionableBaseModel saveItem, K bc)
        {
            //use this override for custom logic
        }

        /// <summary>
        /// Custom before saving BO list logic for a business object
        /// </summary>
        /// <param name="saveList">Input models to update BOs with</param>
        protected virtual void BeforeSaveList(List<IActionableBaseModel> saveList)
        {
            //use this override for custom logic
        }

        /// <summary>
        /// Custom after saving BO list logic for a business object
        /// </summary>
        /// <param name="saveModelList">Input models the BOs were updated with</param>
        /// <param name="listSaved">Business object list that was saved</param>
        protected virtual void AfterSaveList(List<IActionableBaseModel> saveModelList, IVIPBusinessCommonList listSaved)
        {
            //use this override for custom logic
        }

        /// <summary>
        /// Save logic for a business object with a single input model
        /// </summary>
        /// <remarks>This method will retain the key values for BOs and child BOs marked for deletion, so that key values are returned on save</remarks>
        /// <param name="saveItem">Input model to update BO with</param>
        /// <param name="ignoreWarnings">Toggle to allow BO saving to overlook any warnings present on the BO</param>
        /// <param name="updateIfExists">Toggle to allow BO update to proceed when existing BO found</param>
        /// <returns>A task with a result model of whether or not the save was successful</returns>
        public virtual async Task<ResultModel> SaveItem<K>(IActionableBaseModel saveItem, bool ignoreWarnings = false, bool updateIfExists = true)
        {
            ResultModel resultModel = new ResultModel();
            // The model can only turn warnings off, never back on. If the caller already passed
            // true, it stays true.
            if (!ignoreWarnings && saveItem.IgnoreWarnings)
                ignoreWarnings = saveItem.IgnoreWarnings;

            // Fetching returns the existing object, or a new one if the key is not found. When the
            // action is delete, the object is already marked deleted at this point.
            IVIPBusinessCommon bc = FetchObjectFromDB<K>(saveItem, resultModel);
            bc = OnCustomFetchedObjectFromDB<K>(saveItem, resultModel, bc);

            //If the custom fetch logic or the default fetch logic failed, return the model now
            if (!resultModel.Success)
            {
                // The after-save hook runs on every exit path, including failures. In that case bc
                // may be null, so overrides must handle null.
                await OnCustomAfterSave(saveItem, (K)bc, resultModel, ignoreWarnings);
                return resultModel;
            }
            //if we found an existing record and are not allowed to update it, prevent any data changes
            if (bc != null && !bc.IsNew && !updateIfExists)
            {
                // This counts as a success even though nothing is saved. The current object is
                // returned so the caller can see the stored values.
                resultModel.Success = true;
                resultModel.Data = bc;
                resultModel.Message = VIPResLocalizer.Web.Common.UpdatesHaveBeenPrevented;
                await OnCustomAfterSave(saveItem, (K)bc, resultModel, ignoreWarnings);
                return resultModel;
            }
            //If the object exists, and we are not trying to delete it, update its values using snake casing
            if (bc != null && !bc.IsDeleted)
                SetBOValues(saveItem, bc);

            //custom customization before save attempt
            OnBeforeSaveItem(saveItem, (K)bc);

            //Save the object, and see if there are any warnings on it, if there are and we are not meant to ignore warnings, return the result model at this point
            DoSave(saveItem, bc, resultModel, ignoreWarnings);

            await OnCustomAfterSave(saveItem, (K)bc, resultModel, ignoreWarnings);

            return resultModel;
        }

        /// <summary>
        /// Save logic for a business object with an input list of models
        /// </summary>
        /// <remarks>This method will retain the key values for BOs and child BOs marked for deletion, so that key values are returned on save</remarks>
        /// <param name="saveList">Input model list to update a list of BO with</param>
        /// <param name="ignoreWarnings">Toggle to allow BO saving to overlook any warnings present on any of the BOs</param>
        /// <param name="returnNewObjectAsData">Toggle to determine if the returned data object should return the key value of the new BOs created, if they were created</param>
        /// <returns>A task with a list of result models of whether or not the save was successful</returns>
        public virtual async Task<List<ResultModel>> SaveList<K>(List<IActionableBaseModel> saveList, bool ignoreWarnings = false, bool returnNewObjectAsData = false)
        {
            // Result models are produced per business object, not per input model. The list can be
            // shorter or longer than saveList, and it is empty when warnings are not ignored only
            // if nothing was saved.
            List<ResultModel> resultList = new List<ResultModel>();

            // A null or empty list returns a single failed result instead of throwing.
            if (saveList is null || !saveList.Any())
            {
                ResultModel resultModel = new ResultModel();
                resultModel.Success = false;
                resultModel.Message = VIPResLocalizer.Web.Common.EmptySaveList;
                resultList.Add(resultModel);
                return resultList;
            }

            IVIPBusinessCommonList listObject = null;
            IVIPBusinessCommon childInstance = null;

            //get the listObject, and the childInstance for keys
            if (typeof(IVIPBusinessCommonList).IsAssignableFrom(typeof(K)))
            {
                // K can be the list type itself, whose child type supplies the key, or a single
                // object type. If K is neither, childInstance stays null and the next line throws.
                listObject = Activator.CreateInstance(typeof(K)) as IVIPBusinessCommonList;
                childInstance = Activator.CreateInstance(listObject.ChildObjectType) as IVIPBusinessCommon;
            }
            else if (typeof(IVIPBusinessCommon).IsAssignableFrom(typeof(K)))
            {
                childInstance = Activator.CreateInstance(typeof(K)) as IVIPBusinessCommon;
                string bopath = Assembly.GetAssembly(typeof(K)).Location;
                listObject = BOManager.GetInstance(childInstance.GetObjectName(), true, Path.GetFileName(bopath), Path.GetDirectoryName(bopath)) as IVIPBusinessCommonList;
            }

            //get the relevant key properties and values
            var boKeyPropName = childInstance.GetKeyFieldName();
            // The model's own key name is used for the property lookup, falling back to the
            // business object's key field name.
            var modelKeyPropName = string.IsNullOrWhiteSpace(saveList[0].GetKeyName()) ? boKeyPropName : saveList[0].GetKeyName();

            //Get the reflected property of the model key prop name
            var modelKeyProp = saveList[0].GetType().GetProperty(modelKeyPropName) ?? saveList[0].GetType().GetProperty(boKeyPropName);
            // The model must expose a property named by its key name or by the business object
            // key field. Only the first model's type is checked, so every model in the list is
            // assumed to share that type.
            if (modelKeyProp == null)
            {
                //throw this exception warning developers know that they need to either warn them to implement the interface with the correct key name, or with the correct key prop
                throw new InvalidOperationException("DEV Error: Cannot determine the key value for the object that must be saved. Ensure that your model either has the same property name, or overrides GetKeyVal() or GetKeyName()");
            }

            //Call custom before save list method
            BeforeSaveList(saveList);

            //qry builder
            string qry = string.Empty;

            // Builds the IN list of keys. A null key is skipped, which means that model never
            // matches an existing object and is later added as new.
            foreach (IActionableBaseModel saveItem in saveList)
            {
                object val = modelKeyProp.GetValue(saveItem);
                if (val == null)
                {
                    continue;
                }

                string valString = string.Empty;
                int intVal = -1;
                // Non-negative integers go in unquoted. Anything else, including negative numbers
                // and GUIDs, is quoted with single quotes doubled, so "O'Neil" becomes 'O''Neil'
                // and -5 becomes '-5'.
                bool isInt = int.TryParse(val.ToString(), out intVal);
                if (!isInt || intVal < 0)
                    valString = string.Format("'{0}'", val.ToString().Replace("'", "''"));
                else
                    valString = val.ToString();

                // Example: keys 3, 7 and "ab" build 3,7,'ab'.
                qry += string.Format("{0}{1}", (qry.Length > 0 ? "," : string.Empty), valString);
            }

            //qry conditions
            QueryConditions qc = new QueryConditions("", string.Format("{0} IN ({1})", boKeyPropName, qry.ToString(CultureInfo.InvariantCulture)), Array.Empty<object>());

            //fetch the business object list from the DB
            listObject = listObject.GetByQuery(qc) as IVIPBusinessCommonList;
            // A null result from the query is reported as a security failure for the whole list.
            if (listObject == null)
            {
                ResultModel resultModel = new ResultModel();
                resultModel.Success = false;
                resultModel.Message = VIPResLocalizer.Web.Security.SecurityException;
                resultList.Add(resultModel);
                return resultList;
            }

            //loop the input list of models
            foreach (IActionableBaseModel saveItem in saveList)
            {
                //get the key value of the model
                object modelKey = modelKeyProp.GetValue(saveItem);

                // Models with a null key match no stored object, so they are added as new below.

                bool found = false;

                foreach (IVIPBusinessCommon bo in listObject)
                {
                    //get the key value of the BO
                    object boKey = bo.GetRealPropertyValue(boKeyPropName, false);

                    // Keys are compared case-insensitively as strings, so a GUID in upper case
                    // matches the same GUID in lower case.
                    if (boKey == null || modelKey == null || modelKey.ToString().ToLower() != boKey.ToString().ToLower())
                        continue;

                    //set the found toggle to stop BO creation for this model
                    found = true;

                    //Delete if the action is deleted
                    if (saveItem.Action == ACTION_DELETE)
                    {
                        // Children are deleted before the parent.
                        bo.DeleteChildren();
                        bo.Delete();
                    }
                    else //either we are not deleting, or we are trying to delete an object that does not exist in the DB, update the values
                    {
                        SetBOValues(saveItem, bo);
                    }

                }

                //If the BO was not found in the database, and the model does not ask to delete it
                if (!found && saveItem.Action != ACTION_DELETE)
                {
                    IVIPBusinessCommon bo = listObject.AddNewBase();

                    // A null from AddNewBase is treated as a denied create. It records a failure
                    // for this model and the loop carries on with the others.
                    if (bo == null)
                    {
                        ResultModel resultModel = new ResultModel();
                        resultModel.Success = false;
                        resultModel.Data = returnNewObjectAsData ? bo : modelKey;
                        resultModel.Message = VIPResLocalizer.Web.Security.SecurityException;
                        resultList.Add(resultModel);
                        continue;
                    }

                    SetBOValues(saveItem, bo);
                }
            }

            // Rules are rechecked so that IsValid reflects the values just set, not the state at
            // fetch time.
            listObject.RecheckAllRules();

            //save the BO list as long as there are no errors on the list
            if (listObject.IsValid)
            {
                // Results are built from the saved list, so generated keys for new objects
                // appear in Data. A valid list is saved whether or not warnings are ignored;
                // its warnings are reported.
                IVIPBusinessCommonList newList = listObject.SaveList();

                foreach (IVIPBusinessCommon bo in newList)
                {
                    //get the key value of the BO for building result models
                    object boKey = bo.GetRealPropertyValue(boKeyPropName, false);

                    ResultModel resultModel = new ResultModel()
                    {
                        Success = true,
                        Data = returnNewObjectAsData ? bo : boKey
                    };

                    //Custom warnings for a BO
                    AllBrokenRules warnings = AllBrokenRules.NewAllBrokenRules(bo, AllBrokenRule.ErrorTypeValues.Warning);
                    if (warnings != null && warnings.Any())
                    {
                        if (resultModel.BusinessRules == null)
                            resultModel.BusinessRules = new List<IPropertyRulesCollectionModel>();

                        resultModel.BusinessRules.AddRange(ValidationUtils.ConvertRules(warnings));
                    }

                    resultList.Add(resultModel);
                }

                AfterSaveList(saveList, newList);
            }
            else //there is an error in the BO, produce result models warning of the error
            {
                foreach (IVIPBusinessCommon bo in listObject)
                {
                    //get the key value of the BO for building result models
                    object boKey = bo.GetRealPropertyValue(boKeyPropName, false);

                    // Success starts as true and is only set to false below when the object has
                    // error rules. Objects in an invalid list that have no errors of their own
                    // report success, even though nothing was saved.
                    ResultModel resultModel = new ResultModel()
                    {
                        Success = true,
                        Data = returnNewObjectAsData ? bo : boKey
                    };

                    //Custom errors for a BO
                    AllBrokenRules errors = AllBrokenRules.NewAllBrokenRules(bo, AllBrokenRule.ErrorTypeValues.Error);
                    if (errors != null && errors.Any())
                    {
                        if (resultModel.BusinessRules == null)
                            resultModel.BusinessRules = new List<IPropertyRulesCollectionModel>();

                        resultModel.BusinessRules.AddRange(ValidationUtils.ConvertRules(errors));
                        resultModel.Message = "Business rules on object failed.  Please check the broken rules collection.";
                        resultModel.Success = false;
                    }

                    //Custom warnings for a BO
                    AllBrokenRules warnings = AllBrokenRules.NewAllBrokenRules(bo, AllBrokenRule.ErrorTypeValues.Warning);
                    if (warnings != null && warnings.Any())
                    {
                        if (resultModel.BusinessRules == null)
                            resultModel.BusinessRules = new List<IPropertyRulesCollectionModel>();

                        resultModel.BusinessRules.AddRange(ValidationUtils.ConvertRules(warnings));
                    }

                    resultList.Add(resultModel);
                }
            }

            return resultList;
        }

        /// <summary>
        /// Fetch a single BO using a model's fetch level (defaults to ID) and it's key value
        /// </summary>
        /// <remarks>This will fetch multiple and return just the first row as a single BO</remarks>
        /// <param name="saveItem">The input model containing the primary key of the BO to search for</param>
        /// <param name="resultModel">The result model used by the caller to produce a result set if required</param>
        /// <returns>the business object in question if it was found on the database</returns>
        protected virtual IVIPBusinessCommon FetchObjectFromDB<K>(IActionableBaseModel saveItem, ResultModel resultModel)
        {
            //get an instance of the business object in question
            IVIPBusinessCommon entityInstance = Activator.CreateInstance(typeof(K)) as IVIPBusinessCommon;

            //create an instance of a temporary list object retrieval
            string bopath = Assembly.GetAssembly(typeof(K)).Location;
            // The file name and folder of K's assembly let BOManager load the list type for the
            // object by name.
            string boName = Path.GetFileName(bopath);
            string boFolder = Path.GetDirectoryName(bopath);

            // execute pre-checks - this can cancel the whole thing
            bool cancelled = false;
            // A hook that sets cancelled and returns an object skips the default fetch. If it sets
            // cancelled but returns null, the default fetch still runs.
            IVIPBusinessCommon bc = OnCustomFetchObjectFromDB<K>(saveItem, resultModel, entityInstance, ref cancelled);
            if (cancelled && bc != null)
            {
                resultModel.Success = true;
                return bc;
            }

            //get an instance of a the empty list
            IVIPBusinessCommonList tempBOList = BOManager.GetInstance(entityInstance.GetObjectName(), true, boName, boFolder) as IVIPBusinessCommonList;

            //Get key value from the model
            string keyname = saveItem.GetKeyName();
            if (string.IsNullOrWhiteSpace(keyname))
                keyname = entityInstance.GetKeyFieldName();
            // When the model's key property holds null, keyval stays a plain object. Its ToString
            // text is then used as the query value, so the fetch finds nothing and a new object is
            // created.
            object keyval = new object();
            if (!string.IsNullOrWhiteSpace(saveItem.GetKeyName()))
            {
                keyval = saveItem.GetKeyVal();
            }
            else
            {
                var modelKeyProp = saveItem.GetType().GetProperty(keyname);
                if (modelKeyProp == null)
                {
                    //throw this exception warning developers know that they need to either warn them to implement the interface with the correct key name, or with the correct key prop
                    throw new InvalidOperationException("DEV Error: Cannot determine the key value for the object that must be saved. Ensure that your model either has the same property name, or overrides GetKeyVal() or GetKeyName()");
                }
                keyval = modelKeyProp.GetValue(saveItem) ?? keyval;
            }

            // The key is passed as the @0 parameter, not formatted into the condition text.
            if (!string.IsNullOrWhiteSpace(keyname))
            {
                //cast value for query criteria
                var qc = new QueryConditions("", string.Format("{0} == @0", keyname), new object[] { keyval.ToString() });
                // default fetch logic
                tempBOList = tempBOList.GetByQuery(qc) as IVIPBusinessCommonList;
            }

            if (tempBOList == null)
            {
                resultModel.Success = false;
                resultModel.Message = VIPResLocalizer.Web.Security.SecurityException;
                return null;
            }

            // An empty result means create a new object. Otherwise only the first matching row is
            // used.
            if (!tempBOList.Any())
                entityInstance = tempBOList.AddNewBase() as IVIPBusinessCommon;
            else
            {
                entityInstance = ((IList)tempBOList)[0] as IVIPBusinessCommon;
            }

            // A null at this point means a create or fetch was refused, and it is reported as a
            // security failure.
            if (entityInstance == null)
            {
                resultModel.Success = false;
                resultModel.Message = VIPResLocalizer.Web.Security.SecurityException;
                return null;
            }

            //Delete the object
            if (saveItem.Action == ACTION_DELETE)
            {
                // Only direct children are deleted here, because the comment notes that delete
                // cascades.
                entityInstance.DeleteChildren();
                // delete cascades, so don't delete children of children here
                entityInstance.Delete();
            }

            resultModel.Success = true;
            return entityInstance;
        }

        /// <summary>
        /// Sets a business object's property values from an input model's property values
        /// </summary>
        /// <param name="saveItem">Input model to retrieve values from</param>
        /// <param name="bc">BO to set values to</param>
        protected virtual void SetBOValues(IActionableBaseModel saveItem, IVIPBusinessCommon bc)
        {
            //loop the properties first and set to object
            foreach (PropertyInfo prop in saveItem.GetType().GetProperties())
            {
                //if this is a property that uses some custom logic, then proceed to the next property
                if (saveItem.HandleProperty(prop.Name, saveItem, bc))
                    continue;

                //using string comparison here, as a model property might be differently named to the BO property
                if (prop.Name == saveItem.GetKeyName()) //do not save the core key value, it cannot be updated
                    continue;

                //using name convention, determine the BO's PROPINFO item of type property info item
                IVIPPropertyInfoItem propItem = bc.PropInfo.GetPropInfo(prop.Name);

                //if we cannot use name convention to determine a true BO property then continue
                if (propItem is null)
                    continue;

                //set value from the model using the property info item
                object modelVal = prop.GetValue(saveItem);

                //only set if it is different
                object currentVal = bc.GetRealPropertyValue(prop.Name, false);
                // Sets the value only when the current and model values differ. Two nulls count as
                // equal, and null against a value counts as different. This avoids marking
                // unchanged properties as dirty.
                if (!((currentVal == null || currentVal.Equals(modelVal)) && (currentVal != null || modelVal == null)))
                    bc.SetRealPropertyValue(propItem.PropertyName, modelVal, false);
            }
        }

        /// <summary>
        /// Performs the code responsible for saving a business object provided certain criteria rules are met
        /// </summary>
        /// <param name="saveItem">Input model to retrieve values from</param>
        /// <param name="bc">BO to set values to</param>
        /// <param name="resultModel">The result model used by the caller to produce a result set</param>
        /// <param name="ignoreWarnings">Toggle to allow BO saving to overlook any warnings present on the BO</param>
        protected virtual void DoSave(IActionableBaseModel saveItem, IVIPBusinessCommon bc, ResultModel resultModel, bool ignoreWarnings)
        {
            if (resultModel.BusinessRules == null)
                resultModel.BusinessRules = new List<IPropertyRulesCollectionModel>();

            // warning rules
            AllBrokenRules warnings = AllBrokenRules.NewAllBrokenRules(bc, AllBrokenRule.ErrorTypeValues.Warning);
            // Warnings are read before the rules are rechecked, so they reflect the rules state as
            // it is at this moment.
            if (warnings != null && warnings.Any())
            {
                resultModel.BusinessRules.AddRange(ValidationUtils.ConvertRules(warnings));
                // When warnings are not ignored, the method returns success with no save. Data
                // holds the input model so the client can resend it with warnings ignored.
                if (!ignoreWarnings)
                {
                    resultModel.Success = true;
                    resultModel.Data = saveItem;
                    return;
                }
            }

            // error rules
            bc.RecheckAllRules();
            if (bc.IsValid)
            {
                // IsDeleted is captured before the save because a delete returns null Data.
                bool isDeleted = bc.IsDeleted;
                bc.SaveCurrent(ref bc);
                resultModel.Data = isDeleted ? null : bc;
                resultModel.Success = true;
            }
            else
            {
                // only send back the first level of errors here, as a save may perform multiple fetch/save operations on the DB
                AllBrokenRules errors = AllBrokenRules.NewAllBrokenRules(bc, AllBrokenRule.ErrorTypeValues.Error);
                if (errors != null && errors.Any())
                {
                    resultModel.BusinessRules.AddRange(ValidationUtils.ConvertRules(errors));
                    resultModel.Success = false;
                }
            }
        }

        /// <summary>
        /// Template method to apply custom fetch logic when retrieving the database object
        /// </summary>
        /// <param name="saveItem">Input model to retrieve values from</param>
        /// <param name="resultModel">The result model used by the caller to produce a result set</param>
        /// <param name="bc">The business object that is being fetched</param>
        /// <param name="cancelled">Toggle that can be set to stop the default fetch logic from being executed</param>
        /// <returns></returns>
        public virtual IVIPBusinessCommon OnCustomFetchObjectFromDB<K>(IActionableBaseModel saveItem, ResultModel resultModel, IVIPBusinessCommon bc, ref bool cancelled)
        {
            return bc;
        }

        /// <summary>
        /// Template method to apply custom fetch logic after the default fetch logic is applied
        /// </summary>
        /// <param name="saveItem">Input model to retrieve values from</param>
        /// <param name="resultModel">The result model used by the caller to produce a result set</param>
        /// <param name="bc">The business object that is being fetched</param>
        /// <returns></returns>
        public virtual IVIPBusinessCommon OnCustomFetchedObjectFromDB<K>(IActionableBaseModel saveItem, ResultModel resultModel, IVIPBusinessCommon bc)
        {
            return bc;
        }

        /// <summary>
        /// Template method to apply custom logic after the business object has been saved
        /// </summary>
        /// <param name="saveItem">Input model the BO was saved with</param>
        /// <param name="bc">The business object that was saved</param>
        /// <param name="resultModel">The result model used by the caller to produce a result set</param>
        /// <param name="ignoreWarnings">Toggle used to indicate if the BO save attempt was meant to ignore warnings</param>
        /// <returns></returns>
        public virtual async Task OnCustomAfterSave<K>(IActionableBaseModel saveItem, K bc, ResultModel resultModel, bool ignoreWarnings)
        {
        }

        #endregion

        #region Helper Methods
        /// <summary>
        /// Reads the list of <see cref="IBaseModel"/>s specified in <paramref name="modelList"/> and ensures there are objects
        /// in the <see cref="IVIPBusinessCommonList"/> specified by <paramref name="childCollectionList"/> to match the content of the <see cref="IBaseModel"/>.
        /// This will either add a new object to the <see cref="IVIPBusinessCommonList"/> or finds an existing on and updates the values.
        /// </summary>
        /// <param name="modelList">The list of input models</param>
        /// <param name="childCollectionList">The target collection list to update</param>
        protected void PrepareChildren(IEnumerable<IActionableBaseModel> modelList, IVIPBusinessCommonList childCollectionList)
        {
            // A null model list leaves the child collection untouched.
            if (modelList == null)
                return;

            foreach (IActionableBaseModel childItem in modelList)
            {
                if (childItem.Action == ACTION_DELETE)
                {
                    // If there is no child with this key, the delete is silently ignored.
                    IVIPBusinessCommon childBC = childCollectionList.GetByKeyValue(childItem.GetKeyVal()) as IVIPBusinessCommon;
                    if (childBC == null)
                    {
                        continue;
                    }

                    childBC.Delete();
                }
                else
                {
                    bool found = false;

                    //see if we are updating an existing object
                    foreach (IVIPBusinessCommon bo in childCollectionList)
                    {
                        // Children already marked deleted are never matched, so a model with the
                        // same key adds a new child instead.
                        if (bo.IsDeleted)
                        {
                            continue;
                        }

                        object boKeyVal = bo.GetKeyValue();
                        if (boKeyVal == null || string.IsNullOrEmpty(boKeyVal.ToString()))
                        {
                            continue;
                        }

                        object modelKeyVal = childItem.GetKeyVal();
                        if (modelKeyVal == null || string.IsNullOrEmpty(modelKeyVal.ToString()))
                        {
                            continue;
                        }

                        int boKeyID = -1;
                        int itemKeyID = -1;
                        // Keys are matched as integers first, then as GUIDs. Keys that are
                        // neither, such as codes, never match, so each of those models adds a new
                        // child.
                        if (int.TryParse(boKeyVal.ToString(), out boKeyID) && int.TryParse(modelKeyVal.ToString(), out itemKeyID))
                        {
                            if (boKeyID != itemKeyID) //key values do not match
                            {
                                continue;
                            }
                        }
                        else
                        {
                            //try guid
                            Guid boKeyGuid = Guid.Empty;
                            Guid itemKeyGuid = Guid.Empty;
                            if (Guid.TryParse(boKeyVal.ToString(), out boKeyGuid) && Guid.TryParse(modelKeyVal.ToString(), out itemKeyGuid))
                            {
                                if (boKeyGuid != itemKeyGuid) //key values do not match
                                {
                                    continue;
                                }
                            }
                            else //unable to do any comparisons
                            {
                                continue;
                            }
                        }

                        found = true;

                        SetBOValues(childItem, bo);
                        break;
                    }

                    // Found? Exit
                    if (found)
                    {
                        continue;
                    }

                    //add new object

                    IVIPBusinessCommon child = childCollectionList.AddNewBase() as IVIPBusinessCommon;
                    if (child == null)
                    {
                        // Unlike SaveList, a refused child create throws instead of recording a
                        // failure.
                        throw new SecurityException(VIPResLocalizer.Web.Security.SecurityException);
                    }

                    SetBOValues(childItem, child);
                }

            }
        }

        #endregion
    }
}
