/*
 * Describes one medical aid rule for an employee, on top of the employee and company keys from
 * PayrollBaseModel. It holds the provider, membership number, rule by ID and name, status, dates,
 * an optional additional cost with its own end date, and a list of dependants.
 */
using System;
using System.Collections.Generic;
using ZalsaZo.DalmeNia.Models.Custom;

namespace ZalsaZo.DalmeNia.Models
{
    public class EmployeeMedicalAidModel : PayrollBaseModel
    {
        public int? MedicalAidProvider { get; set; }
        public string OptionType { get; set; }
        public string Code { get; set; }
        public string ShortDescription { get; set; }
        public int? EmployeeMedicalAidRuleID { get; set; }
        public string MedicalAidRule { get; set; }
        public int MedicalAidRuleID { get; set; }
        public string MembershipNumber { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// StartDate is not nullable, so if it is never set it stays DateTime.MinValue, unlike the
        /// nullable EndDate.
        /// </summary>
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string AdditionalCostDescription { get; set; }
        public decimal? AdditionalCostAmount { get; set; }
        public DateTime? AdditionalCostEndDate { get; set; }
        public List<MedicalAidDependantModel> MedicalAidDependants { get; set; }
    }
}
