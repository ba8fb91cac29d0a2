using System;

namespace ZalsaZo.DalmeNia.Models
{
    /// <summary>
    /// Of the two reinstate flags, set at most one; DateEngaged is needed only with the new date
    /// option.
    /// </summary>
    public class EmployeeReinstateModel : PayrollBaseModel
    {
        /// <summary>
        /// Not required if Reinstate with Original Date Engaged is true, Else if Reinstate with New Date Engaged date is true this field is Required
        /// </summary>
        public DateTime? DateEngaged { get; set; }
        /// <summary>
        /// If original date engaged is true, new date engaged is false.
        /// </summary>
        public bool ReinstateWithOriginalDateEngaged { get; set; }
        /// <summary>
        /// If original date engaged is false, new date engaged can be true.
        /// </summary>
        public bool ReinstateWithNewDateEngaged { get; set; }
        public bool KeepPreviousPayslipFixedValues { get; set; }
        /// <summary>
        /// Single character. Defaulted to whatever is on the Payroll Interface. Can only be B (Both), D (Default), P (Primary) or S (Secondary)
        /// </summary>
        public char CurrentPeriod { get; set; }
        public string ReferenceNumber { get; set; }
    }
}
