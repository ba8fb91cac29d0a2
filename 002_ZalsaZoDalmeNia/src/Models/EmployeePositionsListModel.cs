/*
 * Describes the position an employee moves into: a start date, the position by ID and code, an
 * optional time allocation, and the reason by ID and text.
 */
using System;
using ZalsaZo.DalmeNia.Models;

namespace ZalsaZo.DalmeNia.Models
{
    public class EmployeePositionsListModel
    {
        /// <summary>
        /// If sent, cannot be future date.
        /// </summary>
        public DateTime StartDate { get; set; }
        public int NewPositionID { get; set; }
        public string NewPositionCode { get; set; }
        public decimal? TimeAllocated { get; set; }
        public int PositionReasonID { get; set; }
        public string PositionReason { get; set; }
    }
}
