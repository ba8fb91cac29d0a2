/*
 * Holds one employee's passport and permit record and derives from APIBaseModel. After the
 * identity fields come a passport issue and expiry pair, then four permit blocks (work, residency,
 * asylum seeker, refugee). The blocks share one shape: a nullable flag, a number, and nullable
 * issue and expiry dates. Only the work permit block also carries a type ID and code.
 */
using System;

namespace ZalsaZo.DalmeNia.Models
{
    public class EmployeePermitModel : APIBaseModel
    {
        public int GenEntityID { get; set; }

        public int EmployeeID { get; set; }
        public string EmployeeCode { get; set; }
        public string CompanyRuleCode { get; set; }
        public string CompanyCode { get; set; }
        public string CountryOfOriginCode { get; set; }
        public string IssuingAuthority { get; set; }
        public string PlaceOfIssue { get; set; }
        public DateTime? PassportIssued { get; set; }
        public DateTime? PassportExpiry { get; set; }
        /// <summary>
        /// Each nullable flag has three states: true, false, or null when no value was given.
        /// </summary>
        public bool? WorkPermit { get; set; }
        public string WorkPermitNumber { get; set; }
        public int? WorkPermitTypeID { get; set; }

        public string WorkPermitTypeCode { get; set; }
        public DateTime? WorkPermitIssued { get; set; }
        public DateTime? WorkPermitExpiry { get; set; }
        public bool? ResidencyPermit { get; set; }
        public string ResidencyPermitNumber { get; set; }
        public DateTime? ResidencyPermitIssued { get; set; }
        public DateTime? ResidencyPermitExpiry { get; set; }
        public bool? AsylumSeekerPermit { get; set; }
        public string AsylumSeekerPermitNumber { get; set; }
        public DateTime? AsylumSeekerPermitIssued { get; set; }
        public DateTime? AsylumSeekerPermitExpiry { get; set; }
        public bool? RefugeePermit { get; set; }
        public string RefugeePermitNumber { get; set; }
        public DateTime? RefugeePermitIssued { get; set; }
        public DateTime? RefugeePermitExpiry { get; set; }
        public string Comment { get; set; }
    }
}
