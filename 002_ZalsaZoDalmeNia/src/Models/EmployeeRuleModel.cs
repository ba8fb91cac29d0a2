/*
 * Holds an employee's pay rule settings: the company rule, hours per period and per day, annual
 * and period salary, day and hour rates, fund and medical start dates, and several policy and fund
 * choices. Every value-type field is nullable, so a caller can leave any of them unset.
 */
using System;

namespace ZalsaZo.DalmeNia.Models
{
    public class EmployeeRuleModel
    {
        /// <summary>
        /// As elsewhere in these models, the rule can be named by its numeric ID or by its code, so
        /// both are kept side by side.
        /// </summary>
        public int? CompanyRuleID { get; set; }
        public string CompanyRuleCode { get; set; }
        public decimal? HoursPerPeriod { get; set; }
        public decimal? HoursPerDay { get; set; }
        public decimal? AnnualSalary { get; set; }
        public decimal? PeriodSalary { get; set; }
        public bool? OverrideAnnualBonusCalcRecurrence { get; set; }
        public int? CalendarMonth { get; set; }
        public string PeriodInMonth { get; set; }
        public int? DefaultShiftsPerPeriod { get; set; }
        public decimal? RatePerDay { get; set; }
        public decimal? RatePerHour { get; set; }
        public DateTime? PensionFundStartDate { get; set; }
        public DateTime? ProvidentFundStartDate { get; set; }
        public string ZoneCodes { get; set; }
        public int? IncreaseReasonTypeID { get; set; }
        public string IncreaseReasonTypeCode { get; set; }
        public DateTime? MedicalStartDate { get; set; }
        public int? RemunerationDefinitionHeaderID { get; set; }
        public string RemunerationDefinitionHeaderCode { get; set; }
        public int? CPFVoluntaryPolicyID { get; set; }
        public string CPFVoluntaryPolicyCode { get; set; }
        public int? SocialSecurityFundTypeID { get; set; }
        public string SocialSecurityFundTypeCode { get; set; }
        public bool? SDLExempt { get; set; }
    }
}
