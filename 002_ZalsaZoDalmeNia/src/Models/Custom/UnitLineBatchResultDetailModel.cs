/*
 * Holds one field line of a unit line batch as a single row, alongside its employee's status and
 * identity. The row covers company rule, pay run, dates, transaction and payroll codes, units,
 * amounts and rates. It ends with the field's own processing status, error details and inclusion
 * flag.
 */
using ZalsaZo.DalmeNia.Base;
using ZalsaZo.DalmeNia.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Unit Line Batch result detail model
    /// </summary>
    public class UnitLineBatchResultDetailModel
    {
        public int UnitLineBatchEmployeeFieldID { get; set; }
        public int UnitLineBatchEmployeeID { get; set; }
        /// <summary>
        /// These employee-level status and error values sit beside the field-level ones further
        /// down, so one row carries both.
        /// </summary>
        public string EmployeeProcessingStatus { get; set; }
        public string EmployeeErrorMsg { get; set; }
        public string EmployeeDisplayName { get; set; }
        public int EmployeeID { get; set; }
        public string EmployeeCode { get; set; }
        public int CompanyRuleID { get; set; }
        public string CompanyRuleCode { get; set; }
        public int PayRunDefID { get; set; }
        public string PayRunDefCode { get; set; }
        /// <summary>
        /// The dates and amount values are nullable, so a row can carry no value for any of them.
        /// </summary>
        public DateTime? DateWorked { get; set; }
        public DateTime? EndDate { get; set; }
        public int TransactionCodeID { get; set; }
        public string TransactionCode { get; set; }
        public string PayrollDefCode { get; set; }
        public string LineType { get; set; }
        public string JobCostCode { get; set; }
        public decimal? Units { get; set; }
        public decimal? AdditionalUnitInput { get; set; }
        public decimal? InputAmount { get; set; }
        public decimal? EmployeeRate { get; set; }
        public decimal? ChargeOutRate { get; set; }
        public string Note { get; set; }

        //Line Processing

        public string FieldProcessingStatus { get; set; }
        public string ErrorType { get; set; }
        public string FieldErrorMsg { get; set; }
        public bool Included { get; set; }
    }

}
