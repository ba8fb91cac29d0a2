/*
 * PayrollBaseModel adds the shared employee and company keys, each by ID or code, plus a company
 * rule code and a CreateLine flag, on top of APIBaseModel. EmployeePositionTransferModel moves an
 * employee from a current position, ended on a given date for a given reason, to a NewPosition.
 * EmployeeIncreaseModel carries IncreaseModel lines, each an amount or percentage with its
 * effective date, reason and charge-out rates.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace ZalsaZo.DalmeNia.Models
{
    public class PayrollBaseModel : APIBaseModel
    {
        public int EmployeeID { get; set; }
        public string EmployeeCode { get; set; }
        public int CompanyID { get; set; }
        public string CompanyCode { get; set; }
        public string CompanyRuleCode { get; set; }
        /// <summary>
        /// CreateLine is a plain bool, so it is false unless sent as true.
        /// </summary>
        public bool CreateLine { get; set; }
    }

    public class EmployeePositionTransferModel : PayrollBaseModel
    {
        public int CompanyRuleID { get; set; }
        /// <summary>
        /// Employee current position code. Must be sent.
        /// </summary>
        public string CurrentPositionCode { get; set; }
        /// <summary>
        /// ID of the Job Title (Employee current position).
        /// </summary>
        public int CurrentPositionID { get; set; }
        public int TransferReasonID { get; set; }
        public string TransferReason { get; set; }
        /// <summary>
        /// Position end date. Must be sent if EmployeePositionTransfer record already exits. Cannot be future date.
        /// </summary>
        public DateTime CurrentPositionEndDate { get; set; }
        public int CurrentPositionReasonID { get; set; }
        public string CurrentPositionReason { get; set; }
        public EmployeePositionsListModel NewPosition { get; set; }
    }

    public class EmployeeIncreaseModel : PayrollBaseModel
    {
        public List<IncreaseModel> TransactionValues { get; set; }


        /// <summary>
        /// The constructor starts TransactionValues as an empty list. Callers can then add lines
        /// without a null check, and an unfilled request serializes an empty array rather than
        /// null.
        /// </summary>
        public EmployeeIncreaseModel()
        {
            TransactionValues = new List<IncreaseModel>();
        }
    }

    public class IncreaseModel : APIBaseModel
    {
        public int? IncreaseHistoryId { get; set; }
        public string IncreaseAppliedOn { get; set; }
        public DateTime? EffectiveDate { get; set; }
        public DateTime? IncreaseProcessedDate { get; set; }
        public int? IncreaseReasonTypeID { get; set; }
        public string IncreaseReasonTypeCode { get; set; }
        public decimal IncreaseAmount { get; set; }
        public decimal IncreasePercentage { get; set; }
        public decimal PreviousChargeOutRate { get; set; }
        public decimal? ChargeOutRate { get; set; }
        public int AuthorisedBy { get; set; }
    }
}
