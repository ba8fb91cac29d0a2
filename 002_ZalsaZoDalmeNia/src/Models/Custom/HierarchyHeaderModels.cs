using System.Collections.Generic;

namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Sage Africa People API wrapper model.
    /// Used to describe the Hierarchy Header Model
    /// </summary>
    public class HierarchyHeaderAPI : APIBaseModel
    {
        /// <summary>
        /// Code for the hierarchy Header.
        /// </summary>
        public string hierarchyHeaderCode { get; set; }
        /// <summary>
        /// Short Description for the hierarchy Header.
        /// </summary>
        public string ShortDescription { get; set; }
        /// <summary>
        /// Long Description for the hierarchy Header.
        /// </summary>
        public string LongDescription { get; set; }
        /// <summary>
        /// Comment for the hierarchy Header.
        /// </summary>
        public string Comment { get; set; }
        /// <summary>
        /// Hierarchy Header ID.
        /// </summary>
        public int HierarchyHeaderId { get; set; }
        /// <summary>
        /// Geographic Location.
        /// </summary>
        public bool GeographicLocation { get; set; }
        /// <summary>
        /// Status of the hierarchy header.
        /// </summary>
        public string status { get; set; }
        /// <summary>
        /// Collection of items attached to a hierarchy header.
        /// </summary>
        public List<HierarchyHeaderItems> HierarchyItems { get; set; }
    }

    /// <summary>
    /// Sage Africa People API wrapper model.
    /// Used to describe the Hierarchy Header and Item Model
    /// </summary>
    public class HierarchyHeaderAndItemModel : APIBaseModel
    {
        /// <summary>
        /// Code for the hierarchy Header.
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// Short Description for the hierarchy Header.
        /// </summary>
        public string ShortDescription { get; set; }
        /// <summary>
        /// Long Description for the hierarchy Header.
        /// </summary>
        public string LongDescription { get; set; }
        /// <summary>
        /// Comment for the hierarchy Header.
        /// </summary>
        public string Comment { get; set; }
        /// <summary>
        /// Hierarchy Header ID.
        /// </summary>
        public int HierarchyHeaderId { get; set; }
        /// <summary>
        /// Geographic Location.
        /// </summary>
        public bool GeographicLocation { get; set; }
        /// <summary>
        /// Status of the hierarchy header.
        /// </summary>
        public string status { get; set; }
        /// <summary>
        /// Code for the hierarchy Item
        /// </summary>
        public string HierarchyCode { get; set; }
        /// <summary>
        /// Description for the hierarchy Item
        /// </summary>
        public string HierarchyName { get; set; }
        /// <summary>
        /// Cost Centre
        /// </summary>
        public bool CostCentre { get; set; }
        /// <summary>
        /// Can Link Flag
        /// </summary>
        public bool CanLink { get; set; }
        /// <summary>
        /// Related Entity of the Cost Centre
        /// </summary>
        public int? Entity { get; set; }
        /// <summary>
        /// Status o the Hierarchy Item.
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// Comment attached to the hierarhcy item.
        /// </summary>
        public string itemComment { get; set; }
        /// <summary>
        /// Status of the hierarchy item.
        /// </summary>
        public string itemstatus { get; set; }
        /// <summary>
        /// HierarchyID
        /// </summary>
        public int HierarchyId { get; set; }
        /// <summary>
        /// HierarchyHeaderItemCode
        /// </summary>
        public string HierarchyHeaderCode { get; set; }
    }

    /// <summary>
    /// Search model for fetching a hierarchy header and its items. The ID fields are strings here,
    /// although the matching response models use int IDs.
    /// </summary>
    public class GetHierarchyHeaderAndItemModel : APIBaseModel
    {
        /// <summary>
        /// Hierarchy Header Id searchfield used to return only one hierarchy header.
        /// </summary>
        public string HierarchyHeaderID { get; set; }
        /// <summary>
        /// Hierarchy Header code searchfield used to return only one hierarchy header.
        /// </summary>
        public string HierarchyHeaderCode { get; set; }
        /// <summary>
        /// Hierarchy Item Id searchfield used to return only one hierarchy header.
        /// </summary>
        public string HierarchyID { get; set; }
        /// <summary>
        /// Hierarchy Item code searchfield used to return only one hierarchy header.
        /// </summary>
        public string HierarchyCode { get; set; }
    }

    /// <summary>
    /// Sage Africa People API wrapper model.
    /// Used to describe the Hierarchy Item Model
    /// </summary>
    public class HierarchyHeaderItems
    {
        /// <summary>
        /// Code for the hierarchy Item
        /// </summary>
        public string HierarchyCode { get; set; }
        /// <summary>
        /// Description for the hierarchy Item
        /// </summary>
        public string HierarchyName { get; set; }
        /// <summary>
        /// Cost Centre
        /// </summary>
        public bool CostCentre { get; set; }
        /// <summary>
        /// Can Link Flag
        /// </summary>
        public bool CanLink { get; set; }
        /// <summary>
        /// Related Entity of the Cost Centre
        /// </summary>
        public int? Entity { get; set; }
        /// <summary>
        /// Status o the Hierarchy Item.
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// Comment attached to the hierarhcy item.
        /// </summary>
        public string itemComment { get; set; }
        /// <summary>
        /// Hierarchy Header ID attached to the hierarchy item.
        /// </summary>
        public int HierarchyHeaderId { get; set; }
        /// <summary>
        /// HierarchyID
        /// </summary>
        public int HierarchyId { get; set; }
        /// <summary>
        /// Status of the hierarchy item.
        /// </summary>
        public string itemstatus { get; set; }
    }

    /// <summary>
    /// Sage Africa People API wrapper model.
    /// Used to describe the Hierarchy Item Model List
    /// </summary>
    public class HierarchyHeaderItemsList
    {
        /// <summary>
        /// HierarchyHeaderCode.
        /// </summary>
        public string HierarchyHeaderCode { get; set; }
        /// <summary>
        /// HierarchyHeaderID.
        /// </summary>
        public int HierarchyHeaderId { get; set; }
        /// <summary>
        /// List of collection of HierarchyHeaderItems.
        /// </summary>
        public List<HierarchyHeaderItems> HierarchyHeaderItems { get; set; }
    }
}
