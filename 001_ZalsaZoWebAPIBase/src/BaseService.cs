using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using System.Security;
using System.Threading.Tasks;
using System.Reflection;
using System.IO;
using System.Globalization;

using ZalsaZo.DalmeNia.Models;
using ZalsaZo.WebAPI.Base.Validation;

using Csla;

using VIP.Base.Localizer;
using VIP.Base.BaseCsla;
using VIP.Base.BaseBO.Common;

using VIP.BaseInterfaces.BaseBO.Base;
using VIP.BaseInterfaces.WebAPI.Base;

namespace ZalsaZo.WebAPI.Base
{
    /// <summary>
    /// This is the Base Service to be implemented by BO Services
    /// </summary>
    public class BaseService : IBaseService
    {
        /// <summary>
        /// The action code for a delete
        /// </summary>
        public const string ACTION_DELETE = "D";

        /// <summary>
        /// OnBeforeSaveItem method allows for individual item custom logic, when being saved, to be overridden in a derived class.
        /// </summary>
        /// <typeparam name="K">The business collection type</typeparam>
        /// <param name="saveItem">the item to be saved to the BO</param>
        /// <param name="bc">the business collection where the item will be added to or updated</param>
        protected virtual void OnBeforeSaveItem<K>(IActionableBaseModel saveItem, K bc)
        { 
        }

        /// <summary>
        /// BeforeSaveList method allows for custom logic to be implemented when extending it to modify data before the SaveList() is performed
        /// </summary>
        /// <param name="saveList">the list to be saved</param>
        protected virtual void BeforeSaveList(List<IActionableBaseModel> saveList)
        {

        }

        /// <summary>
        /// AfterSaveList method allows for custom logic to be implemented when extended so that data can be modified after a SaveList() is performed (and saved)
        /// </summary>
        /// <param name="saveModelList">the list that was to be saved</param>
        /// <param name="listSaved">the list that was saved to the database and is available after the save has been completed</param>
        protected virtual void AfterSaveList(List<IActionableBaseModel> saveModelList, IVIPBusinessCommonList listSaved)
        {

        }

        /// <summary>
        /// The save method will create a new business object for the correct BO based on the data model passed in
        /// </summary>
        /// <typeparam name="K">The business collection type</typeparam>
        /// <param name="saveItem">The business object model to be saved</param>
        /// <param name="ignoreWarnings">Flag to ignore warnings or not</param>
        /// <param name="updateIfExists">Flag to update an existing record if it exists</param>
        /// <returns></returns>
        public virtual async Task<ResultModel> SaveItem<K>(IActionableBaseModel saveItem, bool ignoreWarnings = false, bool updateIfExists = true)
        {
            ResultModel result = new ResultModel();

            // Fecth the object from the DB
            if (!ignoreWarnings && saveItem.IgnoreWarnings)
            {
                // Warnings are ignored if either the caller or the model asks for it. The model
                // can switch this on but never off.
                ignoreWarnings = saveItem.IgnoreWarnings;
            }
            // The fetch adds a new object when no record matches the key. It also marks the object
            // and its children deleted when the action is "D".
            IVIPBusinessCommon bc = FetchObjectFromDB<K>(saveItem, result);

            // Negotiate the fetched object externally if needed
            bc = OnCustomFetchedObjectFromDB<K>(saveItem, result, bc);

            // On a failed fetch bc is null here. OnCustomAfterSave still runs, so derived classes
            // see every exit path.
            if (!result.Success)
            {
                await OnCustomAfterSave<K>(saveItem, (K)(object)bc, result, ignoreWarnings);

                return result;
            }

            // An existing record with updateIfExists false is returned untouched as a success with
            // a message. Nothing is mapped or saved.
            if (bc != null && !bc.IsNew && !updateIfExists)
            {
                result.Success = true;
                result.Data = bc;
                result.Message = VIPResLocalizer.Web.Common.UpdatesHaveBeenPrevented;

                await OnCustomAfterSave<K>(saveItem, (K)(object)bc, result, ignoreWarnings);

                return result;
            }

            // Map the model parameters to the BO
            if (bc != null && !bc.IsDeleted)
            {
                // Model values are not copied onto an object that is already marked for delete.
                SetBOValues(saveItem, bc);
            }

            // Call the overridable OnBeforeSaveItem to allow derived implementations to hook in before the save has completed.
            OnBeforeSaveItem<K>(saveItem, (K)(object)bc);

            // Save the object 
            DoSave(saveItem, bc, result, ignoreWarnings);

            // DoSave can report success without saving when warnings exist and are not ignored.
            // Callers must check BusinessRules.
            await OnCustomAfterSave<K>(saveItem, (K)(object)bc, result, ignoreWarnings);

            return result;
        }

        /// <summary>
        /// Perform save on the List
        /// </summary>
        /// <typeparam name="K">The business collection type</typeparam>
        /// <param name="saveList">The list of Save List Items</param>
        /// <param name="ignoreWarnings">Flag to ignore warnings or not</param>
        /// <param name="returnNewObjectAsData">Flag to return the Data from the save as the new object or not returning a valid Model</param>
        /// <returns></returns>
        public virtual async Task<List<ResultModel>> SaveList<K>(List<IActionableBaseModel> saveList, bool ignoreWarnings = false, bool returnNewObjectAsData = false)
        {
            var result = new List<ResultModel>();

            // A null or empty list returns one failed result rather than an empty result list.
            if (saveList == null || !saveList.Any())
            {
                var emptyListResult = new ResultModel();
                emptyListResult.Success = false;
                emptyListResult.Message = VIPResLocalizer.Web.Common.EmptySaveList;
                result.Add(emptyListResult);
                return result;
            }
            
            // Get the master list type
            IVIPBusinessCommonList bc = null;
            IVIPBusinessCommon saveItem = null;

            // K may be a list type or a single business object type. The key field name comes from
            // a fresh child instance.
            if (typeof(IVIPBusinessCommonList).IsAssignableFrom(typeof(K)))
            {
                bc = Activator.CreateInstance<K>() as IVIPBusinessCommonList;
                saveItem = Activator.CreateInstance(bc.ChildObjectType) as IVIPBusinessCommon;
            }
            else if (typeof(IVIPBusinessCommon).IsAssignableFrom(typeof(K)))
            {
                saveItem = Activator.CreateInstance<K>() as IVIPBusinessCommon;
                string path = Assembly.GetAssembly(typeof(K)).Location;
                bc = BOManager.GetInstance(saveItem.GetObjectName(), true, Path.GetFileName(path), Path.GetDirectoryName(path)) as IVIPBusinessCommonList;
            }

            // Get the correct data element
            string keyProp = saveItem.GetKeyFieldName();
            string modelKeyProp = keyProp;

            if (!string.IsNullOrWhiteSpace(saveList[0].GetKeyName()))
            {
                modelKeyProp = saveList[0].GetKeyName();
            }

            // Only the first model's type is inspected. Every item is read through this
            // PropertyInfo, so all items must share that type.
            PropertyInfo keyPropInfo = saveList[0].GetType().GetProperty(modelKeyProp) ?? saveList[0].GetType().GetProperty(keyProp);
            // If the model has no property with its key name or the key field name, one failed
            // result with no message is returned.
            if (keyPropInfo == null)
            {
                
                // Error
                ResultModel r = new ResultModel();
                r.Success = false;
                result.Add(r);
                return result;
            }

            // Do any housekeeping before we save if needed
            BeforeSaveList(saveList);           

            // Compile a list of get ids for the list
            var keys = string.Empty;
            // Builds the IN list for one query. Keys 5, AB, -3 and O'Neil give
            // 5,'AB','-3','O''Neil'. Non-integers and negatives are quoted with quotes doubled,
            // and null keys are left out.
            foreach (IActionableBaseModel itm in saveList)
            {
                object val = keyPropInfo.GetValue(itm);
                if (val != null)
                {
                    var compareVal = string.Empty;
                    int intVal = -1;
                    bool isInt = int.TryParse(val.ToString(), out intVal);
                    if (!isInt || intVal < 0)
                    {
                        compareVal = string.Format("'{0}'", val.ToString().Replace("'", "''"));
                    }
                    else
                    {
                        compareVal = val.ToString();
                    }

                    keys += string.Format("{0}{1}", keys.Length > 0 ? "," : string.Empty, compareVal);
                }
            }                        

            QueryConditions cr = new QueryConditions("", string.Format("{0} IN ({1})", keyProp, keys.ToString(CultureInfo.InvariantCulture)));
            bc = bc.GetByQuery(cr) as IVIPBusinessCommonList;

            // A null from the query is reported as a security exception message.
            if (bc == null)
            {
                ResultModel r = new ResultModel();
                r.Success = false;
                r.Message = VIPResLocalizer.Web.Security.SecurityException;
                result.Add(r);
                return result;
            }

            // Models whose key is null match no stored object, so they are added as new.
            foreach (IActionableBaseModel itm in saveList)
            {
                object id = keyPropInfo.GetValue(itm);
                // do we have it ? if yes, set values else add a new one
                bool exists = false;
                foreach (IVIPBusinessCommon bcItm in bc)
                {
                    object bcId = bcItm.GetRealPropertyValue(keyProp);
                    // Keys are compared as lower-cased strings, so "ABC" matches "abc". The
                    // loop does not stop at the first match, so every matching object is
                    // updated.
                    if (bcId != null && id != null && id.ToString().ToLower() == bcId.ToString().ToLower())
                    {
                        exists = true;

                        // Children are deleted before the item itself.
                        if (itm.Action == ACTION_DELETE)
                        {
                            bcItm.DeleteChildren();
                            bcItm.Delete();
                        }
                        else
                        {
                            SetBOValues(itm, bcItm);
                        }
                    }
                }

                // Add it if its doesnt exist; a delete of a key that has no stored object adds nothing
                if (!exists && itm.Action != ACTION_DELETE)
                {
                    // Get the live item to work with
                    IVIPBusinessCommon newBC = bc.AddNewBase();

                    // A refused add is reported per item and processing continues. Data is the
                    // id, or null when returnNewObjectAsData is set, since newBC is null.
                    if (newBC == null)
                    {
                        ResultModel r = new ResultModel();
                        r.Success = false;
                        r.Data = returnNewObjectAsData ? newBC : id;
                        r.Message = VIPResLocalizer.Web.Security.SecurityException;
                        result.Add(r);
                        continue;
                    }

                    // and set values
                    SetBOValues(itm, newBC);
                }
            }

            // Rules are rechecked once after all items are mapped, added or deleted, so rules see
            // the final state of the whole list.
            bc.RecheckAllRules();
            if (bc.IsValid)
            {
                // Results are built from the list SaveList returns, so ids include keys
                // assigned during the save. Items with warnings still report Success true.
                IVIPBusinessCommonList newlist = bc.SaveList() as IVIPBusinessCommonList;

                foreach (IVIPBusinessCommon resultItem in newlist)
                {
                    object id = resultItem.GetRealPropertyValue(keyProp);
                    ResultModel r = new ResultModel { Success = true, Data = returnNewObjectAsData ? resultItem : id };

                    AllBrokenRules rule = AllBrokenRules.NewAllBrokenRules(resultItem, AllBrokenRule.ErrorTypeValues.Warning);
                    if (rule != null && rule.Any())
                    {
                        if (r.BusinessRules == null)
                        {
                            r.BusinessRules = new List<IPropertyRulesCollectionModel>();
                        }
                        r.BusinessRules.AddRange(ValidationUtils.ConvertRules(rule));
                    }
                    result.Add(r);
                }

                // Runs only after the list has been saved.
                AfterSaveList(saveList, newlist);
            }
            else
            {
                // Nothing is saved on this path. One result is given per object in the list, and
                // Success is false only for objects with validation errors.
                foreach (IVIPBusinessCommon itm in bc)
                {
                    object id = itm.GetRealPropertyValue(keyProp);
                    ResultModel r = new ResultModel { Success = true, Data = returnNewObjectAsData ? itm : id };

                    AllBrokenRules rule = AllBrokenRules.NewAllBrokenRules(itm, AllBrokenRule.ErrorTypeValues.ValidationError);
                    if (rule != null && rule.Any())
                    {
                        if (r.BusinessRules == null)
                        {
                            r.BusinessRules = new List<IPropertyRulesCollectionModel>();
                        }
                        r.BusinessRules.AddRange(ValidationUtils.ConvertRules(rule));

                        r.Message = "Business rules on object failed.  Please check the broken rules collection.";
                        r.Success = false;
                    }

                    AllBrokenRules warnRule = AllBrokenRules.NewAllBrokenRules(itm, AllBrokenRule.ErrorTypeValues.Warning);
                    if (warnRule != null && warnRule.Any())
                    {
                        if (r.BusinessRules == null)
                        {
                            r.BusinessRules = new List<IPropertyRulesCollectionModel>();
                        }
                        r.BusinessRules.AddRange(ValidationUtils.ConvertRules(warnRule));
                    }

                    result.Add(r);
                }
            }


            return result;
        }

        /// <summary>
        /// This method allows the fetching of a business object from a column value instead of from the primary key.
        /// </summary>
        /// <typeparam name="K">The business collection type</typeparam>
        /// <param name="saveItem">The business object model to be saved</param>
        /// <param name="resultModel">A model containing the result of the operation</param>
        /// <returns>A business object fetched from the database</returns>
        protected virtual IVIPBusinessCommon FetchObjectFromDB<K>(IActionableBaseModel saveItem, ResultModel resultModel)
        {

            // Instantiate the Business Object Live requested
            var bo = Activator.CreateInstance<K>() as IVIPBusinessCommon;

            // The assembly file name and folder of K are passed to BOManager to load the list by
            // object name.
            string path = Assembly.GetAssembly(typeof(K)).Location;
            string dllPath = Path.GetFileName(path);
            string binPath = Path.GetDirectoryName(path);

            // Is the object already loaded by the overridable?
            bool cancelled = false;
            // An override's object is used only when it sets cancelled and returns non-null.
            // Otherwise the default lookup runs.
            IVIPBusinessCommon bcNew = OnCustomFetchObjectFromDB<K>(saveItem, resultModel, bo, ref cancelled);

            if (cancelled && bcNew != null)
            {
                resultModel.Success = true;
                return bcNew;
            }

            IVIPBusinessCommonList fetched = BOManager.GetInstance(bo.GetObjectName(), true, dllPath, binPath) as IVIPBusinessCommonList;

            // The model's key name is used first, then the business object's key field name.
            string keyPropName = saveItem.GetKeyName();

            if (string.IsNullOrWhiteSpace(keyPropName))
            {
                keyPropName = bo.GetKeyFieldName();
            }

            object filterVal = new object();

            if (!string.IsNullOrWhiteSpace(saveItem.GetKeyName()))
            {
                // filterVal is read through GetKeyVal when the model names a key, else from its
                // property named after the key field; a null property leaves it a bare object,
                // whose ToString text matches nothing, so a new object is created.
                filterVal = saveItem.GetKeyVal();
            }
            else if (saveItem.GetType().GetProperty(keyPropName) == null)
            {
                // With no key name on the model, the model must at least have a property named
                // after the key field. Otherwise the fetch fails with no message.
                resultModel.Success = false;
                return null;
            }
            else
            {
                filterVal = saveItem.GetType().GetProperty(keyPropName).GetValue(saveItem) ?? filterVal;
            }

            if (!string.IsNullOrWhiteSpace(keyPropName))
            {
                // The value is passed as the @0 parameter and compared as a string. It is not
                // spliced into the query text.
                var qc = new QueryConditions("", string.Format("{0} == @0", keyPropName), new object[] { filterVal.ToString() });

                fetched = fetched.GetByQuery(qc) as IVIPBusinessCommonList;
            }

            if (fetched == null)
            {
                resultModel.Success = false;
                resultModel.Message = VIPResLocalizer.Web.Security.SecurityException;
                return null;
            }

            // If the object does not exist, create it.
            if (((IQueryable)fetched).Any() == false)
            {
                // With no match, a new object is added to the fetched list. With several matches,
                // only the first is used.
                bo = fetched.AddNewBase() as IVIPBusinessCommon;
            }
            else
            {
                // Otherwise, work with the retrieved object.
                bo = ((IList)fetched)[0] as IVIPBusinessCommon;
            }

            // If we don't have an object, then return nothing.
            if (bo == null)
            {
                // AddNewBase can return null, which is reported as a security exception.
                resultModel.Success = false;
                resultModel.Message = VIPResLocalizer.Web.Security.SecurityException;
                return null;
            }

            if (saveItem.Action == ACTION_DELETE)
            {
                // Only marks the object for delete. The delete is written when DoSave calls
                // SaveCurrent.
                bo.DeleteChildren();
                bo.Delete();
            }

            resultModel.Success = true;

            return bo;
        }

        /// <summary>
        /// This method sets the BO Values from the model based on the properties in the model that match a property in the business object
        /// </summary>
        /// <param name="saveItem">The business object model to be set to the businss object</param>
        /// <param name="bc">The business object</param>
        protected virtual void SetBOValues(IActionableBaseModel saveItem, IVIPBusinessCommon bc)
        {
            // loop through each property in the model and apply it to the BO if it exists
            foreach (PropertyInfo itm in saveItem.GetType().GetProperties())
            {
                // Allow the model to handle a property before base class code is executed.
                if (saveItem.HandleProperty(itm.Name, saveItem, bc))
                {
                    // When the model handles the property itself, the generic copy is skipped.
                    continue;
                }

                // skip if it matches the primary key name
                if (itm.Name == saveItem.GetKeyName())
                {
                    // The key property is never copied, so an existing object's key is not
                    // overwritten from the model.
                    continue;
                }

                IVIPPropertyInfoItem propInfoItem = bc.PropInfo.GetPropInfo(itm.Name);

                if (propInfoItem == null)
                {
                    // Model properties with no matching business object property are ignored.
                    continue;
                }

                object val = itm.GetValue(saveItem);
                object objValue = bc.GetRealPropertyValue(itm.Name);

                // Only differing values reach the setter. Equals compares boxed types too, so int
                // 5 against long 5 counts as a change and is written.
                if ((objValue != null && !objValue.Equals(val)) ||
                    (objValue == null && val != null))
                {
                    // The value is written under the name the property info reports, which may
                    // differ from the model property name.
                    bc.SetRealPropertyValue(propInfoItem.PropertyName, val);
                }
            }
        }

        /// <summary>
        /// Perform a check of the business rules against the BC to here first, and determine if we need to abort the save (due to business rule breaking that is an Error Type) or proceed to save, if every thing is considered OK.
        /// </summary>
        /// <param name="saveItem">The business object model to be set to the businss object</param>
        /// <param name="bc">The business object</param>
        /// <param name="resultModel">A model containing the result of the operation</param>
        /// <param name="ignoreWarnings">Indicate whether to ignore warnings</param>
        protected virtual void DoSave(IActionableBaseModel saveItem, IVIPBusinessCommon bc, ResultModel resultModel, bool ignoreWarnings)
        {
            if (resultModel.BusinessRules == null)
            {
                // Ensures the AddRange calls below always have a list.
                resultModel.BusinessRules = new List<IPropertyRulesCollectionModel>();
            }

            // Warnings are read before rules are rechecked. If any exist and are not ignored, the
            // result is Success true with the model as Data, and nothing is saved.
            AllBrokenRules rule = AllBrokenRules.NewAllBrokenRules(bc, AllBrokenRule.ErrorTypeValues.Warning);
            if (rule != null && rule.Any())
            {
                resultModel.BusinessRules.AddRange(ValidationUtils.ConvertRules(rule));

                if (!ignoreWarnings)
                {
                    resultModel.Success = true;
                    resultModel.Data = saveItem;
                    return;
                }
            }

            // Save and refresh the object from the DB
            bc.RecheckAllRules();
            if (bc.IsValid)
            {
                // SaveCurrent takes bc by ref and may replace it, so the delete flag is read
                // first. A delete returns null as Data.
                bool isDeleteOperation = bc.IsDeleted;
                bc.SaveCurrent(ref bc);

                resultModel.Data = isDeleteOperation ? null : bc;

                resultModel.Success = true;

                return;
            }

            // When the object is invalid but lists no error-type rules, Success keeps whatever
            // value it came in with.
            AllBrokenRules brokenRuleList = AllBrokenRules.NewAllBrokenRules(bc, AllBrokenRule.ErrorTypeValues.ValidationError);
            if (brokenRuleList != null && brokenRuleList.Any())
            {
                resultModel.BusinessRules.AddRange(ValidationUtils.ConvertRules(brokenRuleList));
                resultModel.Success = false;
            }
        }

        /// <summary>
        /// Gives the opportunity to handle a BC load based on the default means first.
        /// </summary>
        /// <typeparam name="K">The business collection type</typeparam>
        /// <param name="saveItem">The business object model to be set to the businss object</param>
        /// <param name="resultModel"></param>
        /// <param name="bc"></param>
        /// <param name="cancelled"></param>
        /// <returns></returns>
        public virtual IVIPBusinessCommon OnCustomFetchObjectFromDB<K>(IActionableBaseModel saveItem, ResultModel resultModel, IVIPBusinessCommon bc, ref bool cancelled)
        {
            // Override to supply the object yourself. Set cancelled and return non-null to skip
            // the default lookup.
            return bc;
        }

        /// <summary>
        /// Gives the opportunity to handle a BC load that has been output, from the default means first.
        /// </summary>
        /// <typeparam name="K">The business collection type</typeparam>
        /// <param name="saveItem">The business object model to be set to the businss object</param>
        /// <param name="resultModel"></param>
        /// <param name="bc"></param>
        /// <returns></returns>
        public virtual IVIPBusinessCommon OnCustomFetchedObjectFromDB<K>(IActionableBaseModel saveItem, ResultModel resultModel, IVIPBusinessCommon bc)
        {
            // Runs even when the fetch failed, in which case bc is null and resultModel.Success is
            // false.
            return bc;
        }

        /// <summary>
        /// Gives the opportunity to handle >after< the save has occurred and then prior to returning the result of the save controller
        /// </summary>
        /// <typeparam name="K">The business collection type</typeparam>
        /// <param name="saveItem">The business object model to be set to the businss object</param>
        /// <param name="bc"></param>
        /// <param name="resultModel"></param>
        /// <param name="ignoreWarnings"></param>
        /// <returns></returns>
        public virtual async Task OnCustomAfterSave<K>(IActionableBaseModel saveItem, K bc, ResultModel resultModel, bool ignoreWarnings)
        {
        }

        /// <summary>
        /// Syncs a child collection with a model list. Deletes remove by key, matched items are
        /// updated and unmatched items are added. Children not named in the list are left as they
        /// are.
        /// </summary>
        protected void PrepareChildren(IEnumerable<IActionableBaseModel> modelList,
            IVIPBusinessCommonList childCollectionList)
        {
            if (modelList == null)
            {
                // A null model list leaves the collection unchanged.
                return;
            }

            foreach (var modelItem in modelList)
            {
                // If the Business Object is flagged to be deleted..
                if (modelItem.Action == ACTION_DELETE)
                {
                    // Delete requests for keys not in the collection are ignored.
                    var child = childCollectionList.GetByKeyValue(modelItem.GetKeyVal()) as IVIPBusinessCommon;

                    if (child != null)
                    {
                        // delete it
                        child.Delete();
                    }
                    continue;
                }

                // Else, check if the child object exists.
                bool found = false;
                foreach (IVIPBusinessCommon child in childCollectionList)
                {
                    // Skip things that are deleted.
                    if (child.IsDeleted)
                        continue;

                    object commonBOKeyValue = child.GetKeyValue();
                    // A blank key on either side never matches, so a model without a key always
                    // adds a new child.
                    if (commonBOKeyValue != null && !string.IsNullOrEmpty(commonBOKeyValue.ToString()))
                    {
                        object saveModelKeyValue = modelItem.GetKeyVal();

                        if (saveModelKeyValue != null && !string.IsNullOrEmpty(saveModelKeyValue.ToString()))
                        {
                            // Attempt to match as if Ints..
                            int listIDVal = -1;
                            int saveIDVal = -1;
                            // Keys are compared as integers first, so "007" matches "7". If both
                            // parse as integers and differ, the Guid check is skipped.
                            if (int.TryParse(commonBOKeyValue.ToString(), out listIDVal) &&
                                int.TryParse(saveModelKeyValue.ToString(), out saveIDVal))
                            {
                                if (listIDVal != saveIDVal)
                                    continue; // No match..
                                found = true;
                                SetBOValues(modelItem, child);
                                break;
                            }

                            // Attempt to match as if Guids..
                            Guid listGuidVal = Guid.Empty;
                            Guid saveGuidVal = Guid.Empty;
                            // Keys that are neither integers nor Guids never match, so such a
                            // model is always added as a new child.
                            if (Guid.TryParse(commonBOKeyValue.ToString(), out listGuidVal) &&
                                Guid.TryParse(saveModelKeyValue.ToString(), out saveGuidVal) &&
                                listGuidVal == saveGuidVal)
                            {
                                found = true;
                                SetBOValues(modelItem, child);
                                break;
                            }
                        }
                    }
                }

                if (!found)
                {
                    var newChild = childCollectionList.AddNewBase();

                    if (newChild == null)
                    {
                        // Unlike SaveList, a refused add here throws instead of being reported in
                        // a result.
                        throw new SecurityException(VIPResLocalizer.Web.Security.SecurityException);
                    }

                    SetBOValues(modelItem, newChild);
                }
            }
        }
    }
}
