/*
 * Bundle of optional identifiers for an entity: code or ID, type and subtype as code or ID, ID
 * number and passport number, each null when not given.
 */
namespace ZalsaZo.DalmeNia.Models
{
    public class GetEntityModel
    {
        public string EntityCode { get; set; }
        public int? EntityID { get; set; }
        public string GenEntityTypeCode { get; set; }
        public int? GenEntityTypeID { get; set; }
        public string GenEntitySubTypeCode { get; set; }
        public int? GenEntitySubTypeID { get; set; }
        public string IDNumber { get; set; }
        public string PassportNo { get; set; }
    }
}
