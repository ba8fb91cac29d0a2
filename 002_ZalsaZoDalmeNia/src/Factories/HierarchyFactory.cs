/*
 * Serves hierarchy headers and their hierarchy items through an API factory. It reads them into
 * nested response objects, updates a header or a single item, inserts a header together with its
 * first item, and adds batches of items under an existing header. Lookups and writes go through
 * the static loaders of the header and hierarchy entity and list types, with WHERE text built by
 * string.Format and code values passed through EscapeSqlValue. The read, update and insert
 * operations report through an IResultModel whose Success and Message are set on every exit path,
 * and exceptions inside their try blocks become a failed result carrying the exception message. No
 * state is kept between calls, so the methods can be called in any order.
 */
using ZalsaZo.DalmeNia.Base.Factories;
using ZalsaZo.DalmeNia.Models;
using ZalsaZo.DalmeNia.Models.Custom;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using VIP.Base.BaseBO.API;
using VIP.Base.BaseBO.Entity;
using VIP.Base.BaseCsla;
using VIP.BaseInterfaces.BaseBO.Base;
using VIP.BaseInterfaces.WebAPI.Base;

namespace ZalsaZo.DalmeNia.Factories
{
    /// <summary>
    /// The generic interface members are placeholders that return empty results; the hierarchy
    /// methods below carry the behaviour, and none of them read or write instance fields.
    /// </summary>
    public class HierarchyFactory : APIFactoryBase, IAPIFactory
    {

        /// <summary>
        /// Neither argument is read; the caller gets a new ResultModel with whatever defaults that
        /// type has.
        /// </summary>
        public async Task<IResultModel> Validate(string JSonString, APIHeader header)
        {
            return new ResultModel();
        }

        /// <summary>
        /// Returns an empty list whatever lines are passed and whatever processItemCount is, so no
        /// per-line results are ever produced.
        /// </summary>
        public async Task<List<IResultModel>> ValidateAll(APILineList APILines, int? processItemCount = null)
        {
            return new List<IResultModel>();
        }


        /// <summary>
        /// Like Validate, ignores its input and returns a new, untouched ResultModel.
        /// </summary>
        public async Task<IResultModel> Process(string JSonString, APIHeader header)
        {
            return new ResultModel();
        }

        /// <summary>
        /// Returns an empty list without looking at APILines or processItemCount.
        /// </summary>
        public async Task<List<IResultModel>> ProcessAll(APILineList APILines, int? processItemCount = null)
        {
            return new List<IResultModel>();
        }
        /// <summary>
        /// Always reports that this factory does not process on several threads.
        /// </summary>
        public bool ProcessMultiThreaded()
        {
            return false;
        }
        /// <summary>
        /// Builds one HierarchyHeaderAPI per header row and attaches the item rows whose
        /// HierarchyHeaderID matches it. For example, headers 5 and 7 with items (5,A), (5,B),
        /// (9,C) give header 5 two items, header 7 an empty list, and item C appears nowhere.
        /// Output order follows the order in which HierarchyHeader enumerates.
        /// </summary>
        public List<HierarchyHeaderAPI> prepareList(HierarchyHeaderList HierarchyHeader, HierarchyList HierarchyHeaderItems)
        {
            var headerList = new List<HierarchyHeaderAPI>();
            var objResult = new HierarchyHeaderAPI();
            var hierarchyItems = new HierarchyHeaderItems();
            List<HierarchyHeaderItems> itemsList = new List<HierarchyHeaderItems>();
            foreach (var item in HierarchyHeader)
            {
                // Fresh objects for each header, so two headers never share one items list.
                // Reusing the list would make every header show the items of all headers seen so
                // far.
                objResult = new HierarchyHeaderAPI();
                hierarchyItems = new HierarchyHeaderItems();
                itemsList = new List<HierarchyHeaderItems>();
                // Filters the whole item list once per header, so the work grows with headers
                // times items.
                var headerHierarchies = HierarchyHeaderItems.Where(t => t.HierarchyHeaderID == item.HierarchyHeaderID);
                foreach (var hierarchy in headerHierarchies)
                {
                    hierarchyItems.HierarchyCode = hierarchy.HierarchyCode;
                    hierarchyItems.HierarchyName = hierarchy.HierarchyName;
                    hierarchyItems.CostCentre = hierarchy.CostCentre;
                    hierarchyItems.CanLink = hierarchy.CanLink;
                    hierarchyItems.Entity = hierarchy.GenEntityID;
                    hierarchyItems.Status = hierarchy.Status;
                    hierarchyItems.itemComment = hierarchy.Comment;
                    // Taken from the header row; the filter above guarantees it equals the item's
                    // own header ID.
                    hierarchyItems.HierarchyHeaderId = item.HierarchyHeaderID;
                    hierarchyItems.HierarchyId = hierarchy.HierarchyID;

                    itemsList.Add(hierarchyItems);
                    // A new instance after each Add, so the next row fills a separate object
                    // instead of rewriting the one already in the list.
                    hierarchyItems = new HierarchyHeaderItems();


                }
                objResult.hierarchyHeaderCode = item.Code;


                objResult.ShortDescription = item.ShortDescription;
                objResult.LongDescription = item.LongDescription;
                objResult.Comment = item.Comment;
                objResult.HierarchyHeaderId = item.HierarchyHeaderID;
                objResult.GeographicLocation = item.GeographicLocation;
                // Stays an empty list, not null, when no item matched this header.
                objResult.HierarchyItems = itemsList;
                headerList.Add(objResult);
            }
            return headerList;
        }
        /// <summary>
        /// Picks one of three lookups from objdata. Null loads every header with its items. A
        /// header ID or code, without both a header ID and an item ID, loads that header with its
        /// items. Both IDs positive returns the raw matching item rows. For example,
        /// HierarchyHeaderId 3 with HierarchyId 0 takes the second path, and 3 with 8 takes the
        /// third. HierarchyHeaderId 0 with a null code matches no branch and returns an empty list
        /// with Success true.
        /// </summary>
        public async Task<IResultModel> GetHierarchyHeaderAndItems(HierarchyHeaderAndItemModel objdata)
        {
            IResultModel result = new ResultModel();
            var resultList = new List<IResultModel>();
            result.Success = true;
            List<HierarchyHeaderAPI> data = new List<HierarchyHeaderAPI>();
            try
            {
                if (objdata == null)
                {
                    // Unfiltered loads: every header and every item row are read, then grouped in
                    // memory by prepareList.
                    HierarchyHeaderList HierarchyHeader = HierarchyHeaderList.GetHierarchyHeaderList();
                    HierarchyList HierarchyHeaderItems = HierarchyList.GetHierarchyList();
                    data = prepareList(HierarchyHeader, HierarchyHeaderItems);
                    var listWithoutColApiID = data.Select(x => new
                    {
                        x.hierarchyHeaderCode,
                        x.ShortDescription,
                        x.LongDescription,
                        x.Comment,
                        x.HierarchyHeaderId,
                        x.HierarchyItems
                    }).ToList();
                    result.Data = listWithoutColApiID;
                    result.Success = true;
                }
                else if ((objdata.HierarchyHeaderId > 0 || objdata.HierarchyHeaderCode != null) && !(objdata.HierarchyHeaderId > 0 && objdata.HierarchyId > 0))
                {
                    CustomQueryConditions cq = new CustomQueryConditions();
                    // The ID takes precedence when both an ID and a code are sent; the code is
                    // then ignored.
                    if (objdata.HierarchyHeaderId > 0)
                    {
                        // The ID is an int and is formatted straight into the condition without
                        // quotes.
                        cq.SQLWhere = string.Format("HierarchyHeaderID = {0} ", (objdata.HierarchyHeaderId));


                    }
                    else if (objdata.HierarchyHeaderCode != null)
                    {
                        // The code goes through EscapeSqlValue before being placed between quotes,
                        // so an embedded apostrophe is doubled.
                        cq.SQLWhere = string.Format(" code= '{0}'", EscapeSqlValue(objdata.HierarchyHeaderCode));
                    }
                    HierarchyHeaderList HierarchyHeader = HierarchyHeaderList.GetCustom(cq);
                    CustomQueryConditions itemsCQ = new CustomQueryConditions();


                    // An empty lookup fails with a message naming whichever key was actually used
                    // for the query.
                    if (HierarchyHeader.Count == 0)
                    {
                        if (objdata.HierarchyHeaderId > 0)
                        {
                            result.Success = false;
                            result.Message = "Invalid HierarchyHeaderId : " + objdata.HierarchyHeaderId;
                            return result;
                        }
                        else
                        {
                            result.Success = false;
                            result.Message = "Invalid HierarchyHeaderCode : " + objdata.HierarchyHeaderCode;
                            return result;
                        }

                    }


                    // Items are fetched for the first returned header only; prepareList then
                    // attaches them to every returned header whose ID matches.
                    itemsCQ.SQLWhere = string.Format("HierarchyHeaderID = {0}", (HierarchyHeader[0].HierarchyHeaderID));
                    HierarchyList HierarchyHeaderItems = HierarchyList.GetCustom(itemsCQ);

                    data = prepareList(HierarchyHeader, HierarchyHeaderItems);
                }
                else if (objdata.HierarchyHeaderId > 0 && objdata.HierarchyId > 0)
                {

                    CustomQueryConditions itemsCQ = new CustomQueryConditions();
                    // Both IDs are ANDed, so an item ID that belongs to another header returns no
                    // rows.
                    itemsCQ.SQLWhere = string.Format("HierarchyHeaderID = {0} and HierarchyID = {1}", objdata.HierarchyHeaderId, objdata.HierarchyId);
                    HierarchyList HierarchyHeaderItems = HierarchyList.GetCustom(itemsCQ);
                    // Data is the raw HierarchyList rather than HierarchyHeaderAPI objects, and an
                    // empty list still reports Success true.
                    result.Data = HierarchyHeaderItems;
                    result.Success = true;
                    return result;
                }







                // Reached by the null and by-header paths, and when no branch matched; assigns the
                // list prepared above.
                result.Data = data;


                result.Success = true;
            }

            catch (Exception ex)
            {
                // Any exception thrown by the loaders or by prepareList ends here, and only its
                // message is passed back.
                result.Success = false;
                result.Message = ex.Message;
            }


            return result;
        }

        /// <summary>
        /// Checks the request, requires a positive header ID, compares the sent fields with the
        /// stored row, and only then loads, edits and saves the header entity. The comparison
        /// decides between saving and the "No changes detected" failure.
        /// </summary>
        public async Task<IResultModel> updateHierarchyHeader(HierarchyHeaderAPI hierarchyHeader)
        {
            IResultModel result = new ResultModel();
            result.Success = true;
            if (hierarchyHeader == null)
            {
                result.Success = false;
                result.Message = "The request is invalid.";
                return result;
            }

            // A status, when sent, must be exactly A or I, case-sensitive. The check happens
            // before any database access, and a null status skips it.
            if (hierarchyHeader.status != null)
            {
                if (hierarchyHeader.status != "A" && hierarchyHeader.status != "I")
                {
                    result.Success = false;
                    result.Message = "Status not valid should be A/I";
                    return result;
                }
            }
            try
            {
                CustomQueryConditions cq = new CustomQueryConditions();
                if (hierarchyHeader.HierarchyHeaderId > 0)
                {


                    // Looks for a header that already has this exact code and ID. Finding one whose
                    // descriptions, comment and location also match is reported as "No changes
                    // detected".
                    cq.SQLWhere = string.Format("Code = '{0}' and HierarchyHeaderId= {1}", EscapeSqlValue(hierarchyHeader.hierarchyHeaderCode), hierarchyHeader.HierarchyHeaderId);
                    var HierarchyHeaderObjList = HierarchyHeaderList.GetCustom(cq);

                    // No matching row means the sent code differs from the stored one for this ID,
                    // so the update goes ahead and renames the header. For example, a header
                    // stored as ABC and sent as XYZ passes here. object.Equals treats two nulls as
                    // equal, so a field that is null on both sides counts as unchanged.
                    if (HierarchyHeaderObjList.Count == 0
                        || !object.Equals(HierarchyHeaderObjList[0].ShortDescription, hierarchyHeader.ShortDescription)
                        || !object.Equals(HierarchyHeaderObjList[0].LongDescription, hierarchyHeader.LongDescription)
                        || !object.Equals(HierarchyHeaderObjList[0].Comment, hierarchyHeader.Comment)
                        || !object.Equals(HierarchyHeaderObjList[0].GeographicLocation, hierarchyHeader.GeographicLocation))
                    {
                        // The editable entity is loaded by ID on its own, separate from the read
                        // list used for the comparison.
                        var HierarchyHeaderObj = HierarchyHeader.GetHierarchyHeader(hierarchyHeader.HierarchyHeaderId);

                        // The code is overwritten only when one is sent, and it is stored
                        // upper-cased. The four fields below are always overwritten, so a field
                        // left out of the request is cleared.
                        if (hierarchyHeader.hierarchyHeaderCode != null)
                        { HierarchyHeaderObj.Code = hierarchyHeader.hierarchyHeaderCode.ToUpper(); }

                        HierarchyHeaderObj.ShortDescription = hierarchyHeader.ShortDescription;
                        HierarchyHeaderObj.LongDescription = hierarchyHeader.LongDescription;
                        HierarchyHeaderObj.Comment = hierarchyHeader.Comment;
                        HierarchyHeaderObj.GeographicLocation = hierarchyHeader.GeographicLocation;

                        // Save is the only write. An exception here is caught below, and the
                        // success message is not set.
                        HierarchyHeaderObj.Save();


                    }
                    else
                    {
                        result.Success = false;
                        result.Message = "No changes detected";
                        return result;

                    }
                }
                else

                {
                    // Zero or a negative ID ends the request before any lookup.
                    result.Success = false;
                    result.Message = "HierarchyHeaderID is mandatory/invalid ";
                    return result;
                }



                result.Success = true;
                result.Message = "Hierarchy updated";
                return result;
            }





            catch (Exception ex)
            {
                result.Success = false;
                result.Message = ex.Message;
            }
            return result;


        }

        /// <summary>
        /// Updates one hierarchy item found by HierarchyId. It applies the A/I status check,
        /// detects changes against the loaded entity, rejects codes containing whitespace, and
        /// saves the sent fields.
        /// </summary>
        public async Task<IResultModel> updateHierarchyHeaderItem(HierarchyHeaderAndItemModel hierarchyHeaderitem)
        {
            IResultModel result = new ResultModel();
            result.Success = true;
            if (hierarchyHeaderitem == null)
            {
                result.Success = false;
                result.Message = "The request is invalid.";
                return result;
            }
            // The A/I check applies to status only; the item's stored status is taken from
            // itemstatus, which is not checked here.
            if (hierarchyHeaderitem.status != null)
            {
                if (hierarchyHeaderitem.status != "A" && hierarchyHeaderitem.status != "I")
                {
                    result.Success = false;
                    result.Message = "Status not valid should be A/I";
                    return result;
                }
            }
            try
            {
                CustomQueryConditions cq = new CustomQueryConditions();
                if (hierarchyHeaderitem.HierarchyId > 0)
                {

                    // The entity is loaded before the comparison and supplies the stored values
                    // the request is compared against, unlike the header update, which compares
                    // against a list row.
                    var HierarchyHeaderitemObj = VIP.Base.BaseBO.Entity.Hierarchy.GetHierarchy(hierarchyHeaderitem.HierarchyId);
                    // Same rule as the header update: an unchanged HierarchyCode for this ID
                    // counts as no change only when the other sent fields also match.
                    cq.SQLWhere = string.Format("hierarchyCode = '{0}' and HierarchyId = {1} ", EscapeSqlValue(hierarchyHeaderitem.HierarchyCode), hierarchyHeaderitem.HierarchyId);
                    var HierarchyHeaderObjList = HierarchyList.GetCustom(cq);

                    if (HierarchyHeaderObjList.Count == 0
                        || !object.Equals(HierarchyHeaderitemObj.HierarchyName, hierarchyHeaderitem.HierarchyName)
                        || !object.Equals(HierarchyHeaderitemObj.CostCentre, hierarchyHeaderitem.CostCentre)
                        || !object.Equals(HierarchyHeaderitemObj.CanLink, hierarchyHeaderitem.CanLink)
                        || !object.Equals(HierarchyHeaderitemObj.GenEntityID, hierarchyHeaderitem.Entity)
                        || !object.Equals(HierarchyHeaderitemObj.Status, hierarchyHeaderitem.itemstatus == null ? "A" : hierarchyHeaderitem.itemstatus)
                        || !object.Equals(HierarchyHeaderitemObj.Comment, hierarchyHeaderitem.itemComment))
                    {
                        // The whitespace check runs only once a change is detected. A code such as
                        // "AB C" is rejected here and nothing is saved.
                        if (hierarchyHeaderitem.HierarchyCode.Any(char.IsWhiteSpace))
                        {
                            result.Success = false;
                            result.Message = "Invalid HierarchyCode - (data sent)";
                            return result;
                        }
                        // Codes are stored upper-cased, so "ab1" and "AB1" end up as the same
                        // stored code.
                        HierarchyHeaderitemObj.HierarchyCode = hierarchyHeaderitem.HierarchyCode.ToUpper();
                        HierarchyHeaderitemObj.HierarchyName = hierarchyHeaderitem.HierarchyName;
                        HierarchyHeaderitemObj.CostCentre = hierarchyHeaderitem.CostCentre;
                        HierarchyHeaderitemObj.CanLink = hierarchyHeaderitem.CanLink;
                        HierarchyHeaderitemObj.GenEntityID = hierarchyHeaderitem.Entity;
                        // Defaults to A when no itemstatus is sent, matching the comparison above.
                        HierarchyHeaderitemObj.Status = hierarchyHeaderitem.itemstatus == null ? "A" : hierarchyHeaderitem.itemstatus;
                        HierarchyHeaderitemObj.Comment = hierarchyHeaderitem.itemComment;

                        HierarchyHeaderitemObj.Save();


                    }
                    else
                    {
                        result.Success = false;
                        result.Message = "No changes detected";
                        return result;

                    }
                }
                else

                {
                    result.Success = false;
                    // Zero or a negative HierarchyId is rejected before any entity is loaded.
                    result.Message = "hierarchyID is mandatory/invalid";
                    return result;
                }



                result.Success = true;
                result.Message = "hierarchy Header item Updated";
                return result;
            }





            catch (Exception ex)
            {
                result.Success = false;
                result.Message = ex.Message;
            }
            return result;


        }


        /// <summary>
        /// Creates a new header with exactly one item, all in one Save. It proceeds only when no
        /// header already has the sent code, and both the header and item codes must be present and
        /// free of whitespace.
        /// </summary>
        public async Task<IResultModel> insertHierarchyHeader(HierarchyHeaderAndItemModel hierarchyHeader)
        {
            IResultModel result = new ResultModel();
            result.Success = true;

            if (hierarchyHeader == null)
            {
                result.Success = false;
                result.Message = " Invalid Hierarchy Header";
                return result;
            }
            if (hierarchyHeader.status != null)
            {
                if (hierarchyHeader.status != "A" && hierarchyHeader.status != "I")
                {
                    result.Success = false;
                    result.Message = "Status not valid should be A/I";
                    return result;
                }
            }
            try
            {
                CustomQueryConditions cq = new CustomQueryConditions();

                // Uniqueness check: any existing header with this code blocks the insert with the
                // "Hierarchy Header Item exist" message.
                cq.SQLWhere = string.Format("code = '{0}' ", EscapeSqlValue(hierarchyHeader.HierarchyHeaderCode));
                var HierarchyHeaderObjList = HierarchyHeaderList.GetCustom(cq);

                if (HierarchyHeaderObjList.Count == 0)
                {
                    // Both codes are mandatory. Missing either one gives the "Invalid
                    // HierarchyHeaderCode/ID" failure rather than a field-specific message.
                    if (hierarchyHeader.HierarchyCode != null && hierarchyHeader.HierarchyHeaderCode != null)
                    {
                        if (hierarchyHeader.HierarchyHeaderCode.Any(char.IsWhiteSpace))
                        {
                            result.Success = false;
                            result.Message = "Invalid HierarchyHeaderCode: " + hierarchyHeader.HierarchyHeaderCode;
                            return result;
                        }
                        if (hierarchyHeader.HierarchyCode.Any(char.IsWhiteSpace))
                        {
                            result.Success = false;
                            result.Message = "Invalid HierarchyCode: " + hierarchyHeader.HierarchyCode;
                            return result;
                        }

                        // The new entity exists only in memory until Save, so the validation
                        // failures below leave nothing in the database.
                        var HierarchyHeaderObj = HierarchyHeader.NewHierarchyHeader();
                        HierarchyHeaderObj.Code = hierarchyHeader.HierarchyHeaderCode.ToUpper();

                        HierarchyHeaderObj.ShortDescription = hierarchyHeader.ShortDescription;
                        // ShortDescription is the one mandatory descriptive field; it is checked
                        // after being copied onto the new entity.
                        if (HierarchyHeaderObj.ShortDescription == null)
                        {
                            result.Success = false;
                            result.Message = "Please provide short description";
                            return result;
                        }
                        HierarchyHeaderObj.LongDescription = hierarchyHeader.LongDescription;
                        // A missing LongDescription is filled from ShortDescription. For example,
                        // short "Sales" with no long text stores "Sales" for both.
                        if (HierarchyHeaderObj.LongDescription == null)
                        {
                            HierarchyHeaderObj.LongDescription = hierarchyHeader.ShortDescription;

                        }
                        else
                        {
                            HierarchyHeaderObj.LongDescription = hierarchyHeader.LongDescription;
                        }
                        HierarchyHeaderObj.Comment = hierarchyHeader.Comment;
                        HierarchyHeaderObj.GeographicLocation = hierarchyHeader.GeographicLocation;
                        // A new header is always stored as active, whatever status the request
                        // carried; that status was only checked for being A or I.
                        HierarchyHeaderObj.Status = "A";


                        // AddNewRec appends a child to the new header's collection. Because the
                        // header is new, that child is at index 0, which the lines below rely on.
                        HierarchyHeaderObj.HierarchyItems.AddNewRec();
                        HierarchyHeaderObj.HierarchyItems[0].HierarchyName = hierarchyHeader.HierarchyName;
                        HierarchyHeaderObj.HierarchyItems[0].HierarchyCode = hierarchyHeader.HierarchyCode.ToUpper();
                        HierarchyHeaderObj.HierarchyItems[0].CostCentre = hierarchyHeader.CostCentre;


                        HierarchyHeaderObj.HierarchyItems[0].CanLink = hierarchyHeader.CanLink;
                        // False is turned into true and true is kept, so the first item is always
                        // stored with CanLink true.
                        if (!HierarchyHeaderObj.HierarchyItems[0].CanLink)
                        {
                            HierarchyHeaderObj.HierarchyItems[0].CanLink = true;
                        }
                        else
                        {
                            HierarchyHeaderObj.HierarchyItems[0].CanLink = hierarchyHeader.CanLink;
                        }
                        HierarchyHeaderObj.HierarchyItems[0].GenEntityID = hierarchyHeader.Entity;
                        // The item status defaults to A when itemstatus is not sent.
                        HierarchyHeaderObj.HierarchyItems[0].Status = hierarchyHeader.itemstatus == null ? "A" : hierarchyHeader.itemstatus;
                        HierarchyHeaderObj.HierarchyItems[0].Comment = hierarchyHeader.itemComment;
                        // Only the header's Save is called; the item is reached through its
                        // HierarchyItems collection.
                        HierarchyHeaderObj.Save();
                    }
                    else
                    {
                        result.Success = false;
                        result.Message = "Invalid HierarchyHeaderCode/ID - (data sent)";
                        return result;
                    }
                }

                else
                {
                    result.Success = false;
                    result.Message = "Hierarchy Header Item exist";
                    return result;

                }

                result.Success = true;
                result.Message = "Hierarchy Header inserted";

            }
            catch (Exception ex)
            {
                result.Success = false;
                result.Message = ex.Message;
            }
            return result;

        }

        /// <summary>
        /// Turns a JSON body into a header reference plus a list of items. It finds the header by
        /// positive ID, or else by code. Then it checks each item against existing codes under that
        /// header, validates it, and saves it on its own. counter counts rejected items. errorList
        /// collects one outcome line per item, including the "Created" lines, and is returned as
        /// Data.
        /// </summary>
        public async Task<IResultModel> insertHierarchyItem(string jSonModel)
        {
            int counter = 0;
            var result = new ResultModel();
            var model = await ResolveJSonStringToModel<HierarchyHeaderItemsList>(jSonModel, result);
            // Success is set after the JSON helper has run with this same result object, so only a
            // null model stops the method at this point.
            result.Success = true;

            if (model == null)
            {
                result.Success = false;
                result.Message = " Invalid Hierarchy Header";
                return result;


            }
            List<string> errorList = new List<string>();

            CustomQueryConditions cq = new CustomQueryConditions();
            try
            {
                if (model.HierarchyHeaderId > 0)
                {
                    var HierarchyHeaderObj = HierarchyHeader.GetHierarchyHeader(model.HierarchyHeaderId);
                    // The header counts as existing only when the loaded object has a non-null
                    // Code.
                    if (HierarchyHeaderObj.Code != null)
                    {
                        var HierarchyHeaderItemsObj = HierarchyList.NewHierarchyList();

                        foreach (var item in model.HierarchyHeaderItems)
                        {

                            // The duplicate check covers only this header. The same code under
                            // another header does not block the item.
                            cq.SQLWhere = string.Format("HierarchyCode = '{0}' and HierarchyHeaderId = {1}", EscapeSqlValue(item.HierarchyCode), model.HierarchyHeaderId);
                            var HierarchyHeaderitemObj = HierarchyList.GetCustom(cq);

                            // Each item is saved as soon as it passes, so earlier saves stay in
                            // place when later items are rejected or an exception occurs. For
                            // example, X new and valid, "B C" new, and Y existing give "X
                            // Created", "B C Invalid Code" and "Y already exist". counter is then
                            // 2 and Success false, although X was saved.
                            if (HierarchyHeaderitemObj.Count == 0)
                            {
                                // An item with a null HierarchyCode adds nothing to errorList or
                                // counter, so it is dropped without any trace in the response.
                                if (item.HierarchyCode != null)
                                {
                                    if (item.HierarchyCode.Any(char.IsWhiteSpace))
                                    {
                                        counter++;


                                        errorList.Add(item.HierarchyCode + " Invalid Code");


                                    }
                                    else if (item.HierarchyName == null)
                                    {
                                        counter++;


                                        errorList.Add(item.HierarchyCode + " Invalid Hierarchy Name");
                                    }
                                    else
                                    {
                                        var HierarchyHeaderObjItem = VIP.Base.BaseBO.Entity.Hierarchy.NewHierarchy();
                                        HierarchyHeaderObjItem.HierarchyName = item.HierarchyName;
                                        HierarchyHeaderObjItem.HierarchyCode = item.HierarchyCode.ToUpper();
                                        HierarchyHeaderObjItem.CostCentre = item.CostCentre;
                                        HierarchyHeaderObjItem.CanLink = item.CanLink;
                                        HierarchyHeaderObjItem.GenEntityID = item.Entity;
                                        // Overwritten two statements later by the itemstatus
                                        // value, so item.Status never reaches the saved item.
                                        HierarchyHeaderObjItem.Status = item.Status;
                                        HierarchyHeaderObjItem.Comment = item.itemComment;
                                        // A missing itemstatus becomes A, as in the header insert.
                                        HierarchyHeaderObjItem.Status = item.itemstatus == null ? "A" : item.itemstatus;
                                        // The item is linked to the header loaded above by ID, not
                                        // to any ID carried inside the item.
                                        HierarchyHeaderObjItem.HierarchyHeaderID = HierarchyHeaderObj.HierarchyHeaderID;
                                        HierarchyHeaderObjItem.Save();
                                        errorList.Add(item.HierarchyCode + " Created");

                                    }
                                }

                            }
                            else
                            {
                                counter++;
                                errorList.Add(item.HierarchyCode + " already exist");
                            }
                        }
                        // When errorList is empty, because no items were sent or every code was
                        // null, execution falls through to the final "Hierarchy items Created"
                        // success.
                        if (errorList.Count > 0)
                        {
                            // counter stays 0 only when every recorded line is a "Created" entry.
                            if (counter == 0)
                            {
                                result.Success = true;
                                result.Message = "Records created succefully ";

                            }
                            else if (counter > 0)
                            {
                                result.Success = false;
                                result.Message = "Some are Invalid or Already Exist";

                            }

                            // Data is the list of per-item outcome strings in request order, both
                            // successes and failures.
                            result.Data = errorList;
                            return result;
                        }

                    }
                    else
                    {
                        result.Success = false;
                        result.Message = "Invalid HierarchyHeaderCode/ID - (data sent)";
                        return result;
                    }
                }
                else if (model.HierarchyHeaderCode != null)
                {
                    var HierarchyHeaderObj = new VIP.Base.BaseBO.Entity.ReadOnly.HierarchyHeaderList();
                    cq.SQLWhere = string.Format("code = '{0}' ", EscapeSqlValue(model.HierarchyHeaderCode));
                    // Lookup by code. When several headers share the code, only the first row
                    // returned is used below.
                    var HierarchyHeaderObjList = HierarchyHeaderList.GetCustom(cq);

                    if (HierarchyHeaderObjList.Count != 0)
                    {
                        var HierarchyHeaderItemsObj = HierarchyList.NewHierarchyList();

                        foreach (var item in model.HierarchyHeaderItems)
                        {

                            // Same per-item check as the ID branch, but the header ID comes from
                            // the first header found by code.
                            cq.SQLWhere = string.Format("HierarchyCode = '{0}' and  HierarchyHeaderID = '{1}' ", EscapeSqlValue(item.HierarchyCode), HierarchyHeaderObjList[0].HierarchyHeaderID);
                            var HierarchyHeaderitemObj = HierarchyList.GetCustom(cq);

                            if (HierarchyHeaderitemObj.Count == 0)
                            {
                                if (item.HierarchyCode != null)
                                {
                                    if (item.HierarchyCode.Any(char.IsWhiteSpace))
                                    {
                                        counter++;


                                        errorList.Add(item.HierarchyCode + " Invalid Code");


                                    }
                                    else if (item.HierarchyName == null)
                                    {
                                        counter++;


                                        errorList.Add(item.HierarchyCode + " Invalid Hierarchy Name");
                                    }
                                    else
                                    {
                                        var HierarchyHeaderObjItem = VIP.Base.BaseBO.Entity.Hierarchy.NewHierarchy();
                                        HierarchyHeaderObjItem.HierarchyName = item.HierarchyName;
                                        HierarchyHeaderObjItem.HierarchyCode = item.HierarchyCode.ToUpper();
                                        HierarchyHeaderObjItem.CostCentre = item.CostCentre;
                                        HierarchyHeaderObjItem.CanLink = item.CanLink;
                                        HierarchyHeaderObjItem.GenEntityID = item.Entity;
                                        HierarchyHeaderObjItem.Status = item.Status;
                                        HierarchyHeaderObjItem.Comment = item.itemComment;
                                        HierarchyHeaderObjItem.Status = item.itemstatus == null ? "A" : item.itemstatus;
                                        // Links the new item to the header found by code.
                                        HierarchyHeaderObjItem.HierarchyHeaderID = HierarchyHeaderObjList[0].HierarchyHeaderID;
                                        HierarchyHeaderObjItem.Save();
                                        errorList.Add(item.HierarchyCode + " Created");

                                    }
                                }

                            }
                            else
                            {
                                counter++;
                                errorList.Add(item.HierarchyCode + " already exist");
                            }
                        }
                        if (errorList.Count > 0)
                        {
                            if (counter == 0)
                            {
                                result.Success = true;
                                result.Message = "Records created succefully ";

                            }
                            else if (counter > 0)
                            {
                                result.Success = false;
                                result.Message = "Some are Invalid or Already Exist";

                            }

                            // Same outcome rules as in the ID branch: Success is true only when no
                            // item was rejected.
                            result.Data = errorList;
                            return result;
                        }

                    }
                    else
                    {
                        result.Success = false;
                        result.Message = "Invalid HierarchyHeaderCode/ID - (data sent)";
                        return result;
                    }

                }
                else
                {
                    // Neither a positive header ID nor a code was sent, so there is no header to
                    // add items to.
                    result.Success = false;
                    result.Message = "Invalid HierarchyHeaderCode/ID - (data sent)";
                    return result;
                }

            }

            catch (Exception ex)
            {
                // Items saved before the exception are kept, and the errorList built so far is not
                // returned.
                result.Success = false;
                result.Message = ex.Message;
                return result;
            }

            // Reached only when no outcome line was recorded, for example when the request carries
            // an empty item list.
            result.Success = true;
            result.Message = "Hierarchy items Created";
            return result;

        }

        /// <summary>
        /// Doubles each single quote so the value stays inside the quoted SQL literal it is
        /// formatted into. For example, A'B becomes A''B. Null is returned unchanged, and
        /// string.Format renders it as an empty string, so a missing code is queried as ''.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }



}
