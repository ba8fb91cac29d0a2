namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Sage Africa People API wrapper model.
    /// </summary>
    public class PositionMantainanceItemsIssued
    {
        /// <summary>
        /// HREntityItemsIssuedRelationshipID.
        /// </summary>
        public int HREntityItemsIssuedRelationshipID { get; set; }

        /// <summary>
        /// Display value for the Lookup : ItemsIssuedType
        /// </summary>
        public string ItemsIssuedType { get; set; }

        /// <summary>
        /// ItemsIssuedTypeID.
        /// </summary>
        public int? ItemsIssuedTypeID { get; set; }

        /// <summary>
        /// ItemIssuedID.
        /// </summary>
        public int? ItemIssuedID { get; set; }

        /// <summary>
        /// Issued Item Description.
        /// </summary>
        public string DescriptionOfItem { get; set; }

        /// <summary>
        /// Quantity of Issued Item.
        /// </summary>
        public int Quantity { get; set; }
        /// <summary>
        /// To be issued when - PostEmploymentRelationship.
        /// </summary>
        public string ToBeIssued { get; set; }

        /// <summary>
        /// ItemMustBeReturned.
        /// </summary>
        public bool ItemMustBeReturned { get; set; }

        /// <summary>
        /// ItemReturnString.
        /// </summary>
        public string ItemReturnString { get; set; }
    }
}
