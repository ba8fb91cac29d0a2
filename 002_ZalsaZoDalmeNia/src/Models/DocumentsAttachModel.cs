/*
 * Describes a document attached to an employee record. It pairs numeric IDs with matching codes
 * for the content category, zone and sensitivity, and adds the file name, subject, version,
 * comments and authors. It extends APIBaseModel, so it also carries APILineID, GroupKey and
 * JsonPropertyList.
 */
using System;

namespace ZalsaZo.DalmeNia.Models
{
    public class DocumentsAttachModel : APIBaseModel
    {
        public int EmployeeID { get; set; }
        public string EmployeeCode { get; set; }
        public string CompanyCode { get; set; }
        public string CompanyRuleCode { get; set; }
        public int EntityID { get; set; }
        public int Username { get; set; }
        public string Status { get; set; }
        public int DocumentID { get; set; }
        public string DocumentCode { get; set; }
        public string ContentCategoryTypeCode { get; set; }
        public int ContentCategoryTypeID { get; set; }
        /// <summary>
        /// DateCreated and ExpiryDate are nullable, so either can be left unset, while the int IDs
        /// fall back to 0 when not supplied.
        /// </summary>
        public DateTime? DateCreated { get; set; }
        public string Subject { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public int RelatedTable { get; set; }
        public string ZoneCode { get; set; }
        public int ZoneCodeID { get; set; }
        public string FileName { get; set; }
        public int FileExtension { get; set; }
        public string Comments { get; set; }
        public string AdditionalAuthors { get; set; }
        public string Version { get; set; }
        public string SensitivityCode { get; set; }
        public int SensitivityCodeID { get; set; }
    }
}
