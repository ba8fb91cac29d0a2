/*
 * Holds one driver's licence: a nullable ID and dates, the licence number, category and
 * restriction codes, and a country code, without any employee or company keys.
 */
using System;

namespace ZalsaZo.DalmeNia.Models
{
    public class DriversLicense
    {
        public int? DriversLicensesID { get; set; }
        public DateTime? IssueDate { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public string LicenseNumber { get; set; }
        public string LicenseCategoriesTypeCode { get; set; }
        public string LicenseRestrictionsTypeCode { get; set; }
        public string CountryCode { get; set; }
    }
}
