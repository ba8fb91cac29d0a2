/*
 * Links an employee, given by ID or by employee, company rule and company codes, to a related
 * entity. It records the relation type, emergency contact and beneficiary flags, and an optional
 * relationship date. GenEntityID and GenEntityRelID are nullable, while EmployeeID and RelEntityID
 * default to 0.
 */
using System;
using Newtonsoft.Json;

namespace ZalsaZo.DalmeNia.Models
{
    public class GenEntityRelModel : APIBaseModel
    {
        public int? GenEntityID { get; set; }
        public int EmployeeID { get; set; }
        public string EmployeeCode { get; set; }
        public string CompanyRuleCode { get; set; }
        public string CompanyCode { get; set; }
        public string EntityCode { get; set; }
        public int RelEntityID { get; set; }
        public string EntityRelType { get; set; }
        public int GenEntityRelTypeID { get; set; }
        public bool EmergencyContact { get; set; }
        public int EmergencyContactDetail { get; set; }
        public DateTime? RelationshipDate { get; set; }
        public bool? Beneficiary { get; set; }
        public int? GenEntityRelID { get; set; }
    }
}
