/*
 * Holds an employee's FWL policy, given by nullable ID or by code, with the permit number and
 * nullable dates from application and arrival through issue, expiry and cancellation.
 */
using System;

namespace ZalsaZo.DalmeNia.Models
{
    public class EmployeeFWLModel
    {
        public int? FWLPolicyID { get; set; }
        public string FWLPolicyCode { get; set; }
        public DateTime? EffectiveDate { get; set; }
        public DateTime? FWLExpiryDate { get; set; }
        public string PermitNumber { get; set; }
        public DateTime? CancellationDate { get; set; }
        public DateTime? FWLIssueDate { get; set; }
        public DateTime? ArrivalDate { get; set; }
        public DateTime? ApplicationDate { get; set; }
    }
}
