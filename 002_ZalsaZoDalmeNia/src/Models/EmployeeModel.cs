/*
 * Carries one employee's engagement, tax branch, UIF, job, contract and termination details as a
 * plain data object. Every value-type member is nullable, so null marks a field the caller left
 * unset. Each lookup appears as an ID with a matching code string.
 */
using Newtonsoft.Json;
using System;

namespace ZalsaZo.DalmeNia.Models
{
    public class EmployeeModel
    {
        /// <summary>
        /// The ID may be null while EmployeeCode is set, so the code string can be the only
        /// identifier a model carries.
        /// </summary>
        public int? EmployeeID { get; set; }

        public string EmployeeCode { get; set; }
        public int? CompanyID { get; set; }

        public string CompanyCode { get; set; }
        public DateTime? DateEngaged { get; set; }
        public int? TaxBranchID { get; set; }

        public string TaxBranchCode { get; set; }
        public int? UIFStatusID { get; set; }

        public string UIFStatusCode { get; set; }
        public DateTime? UIFStartDate { get; set; }
        public int? JobTitleTypeID { get; set; }

        public string JobTitleTypeCode { get; set; }
        public int? JobGradeID { get; set; }

        public string JobGradeCode { get; set; }
        public DateTime? TerminationDate { get; set; }
        public int? TerminationReasonID { get; set; }

        public string TerminationReasonCode { get; set; }
        public int? FinalCalcNow { get; set; }
        public DateTime? DateJoinedGroup { get; set; }
        public DateTime? LeaveStartDate { get; set; }
        public int? NatureOfContractID { get; set; }

        public string NatureOfContractCode { get; set; }
        public DateTime? ProbationPeriodEndDate { get; set; }

        public string NewEmployeeCode { get; set; }
    }
}
