/*
 * Carries one leave capture for an employee and derives from APIBaseModel. It holds the leave
 * type, a FromDate to ToDate range, the units captured, an optional reason, doctor and note
 * details, and attached documents.
 */
using System;
using System.Collections.Generic;

namespace ZalsaZo.DalmeNia.Models
{
    public class LeaveTransactionModel : APIBaseModel
    {
        public int EmployeeID { get; set; }

        public string EmployeeCode { get; set; }
        public string CompanyRuleCode { get; set; }
        public string CompanyCode { get; set; }
        public int LeaveTypeID { get; set; }

        public string LeaveTypeCode { get; set; }
        public string PayoutRate { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public decimal UnitsCapture { get; set; }
        public int? LeaveReasonID { get; set; }

        public string LeaveReasonCode { get; set; }
        public string DoctorName { get; set; }
        public string PracticeNumber { get; set; }
        public string Comment { get; set; }
        public string ReferenceNumber { get; set; }
        public bool NoteReceived { get; set; }
        public bool TakeonTransaction { get; set; }
        public int AMPMOptionType { get; set; }
        /// <summary>
        /// This class never creates the list, so it stays null until a caller assigns it.
        /// </summary>
        public List<DocumentsModel> Documents { get; set; }


    }
}
