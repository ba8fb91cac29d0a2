using System.Collections.Generic;
using ZalsaZo.DalmeNia.Base;
using ZalsaZo.DalmeNia.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Use of Motor Vehicle request/response model
    /// </summary>
    public class UseOfMotorVehicleModel : PayrollBaseModel
    {
        /// <summary>
        /// The collection of motor vehicle lines
        /// </summary>
        public List<MotorVehicleLineModel> MotorVehicleLines { get; set; }
    }

    /// <summary>
    /// One vehicle benefit line with its pay definitions. From Default onward it has the same
    /// members as MotorVehicleDefViewModel, so a change to one may be needed in the other.
    /// </summary>
    public class MotorVehicleLineModel
    {
        /// <summary>
        /// Pay Run Paydef ID attached to the payment line
        /// </summary>
        public int PayRunDefinitonID { get; set; }

        /// <summary>
        /// Pay Run Paydef Code attached to the payment line
        /// </summary>
        public string PayRunDefinitionCode { get; set; }

        /// <summary>
        /// Payroll line type
        /// </summary>
        public int LineType { get; set; }

        /// <summary>
        /// Payroll PayDef ID
        /// </summary>
        public int PayrollDefinitionID { get; set; }

        /// <summary>
        /// Payroll PayDef Code
        /// </summary>
        public string PayrollDefinitionCode { get; set; }

        /// <summary>
        /// Payroll PayDef Short Description
        /// </summary>
        public string PayrollDefinitionShortDescription { get; set; }

        /// <summary>
        /// is the default record
        /// </summary>
        public bool Default { get; set; }

        public string Description { get; set; }
        public decimal DeterminedVehicleValue { get; set; }
        public bool IncludesMaintenancePlan { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// VatAmount and FixedAmount are nullable, while the vehicle value and EmployeePayment are
        /// not and default to 0.
        /// </summary>
        public decimal? VatAmount { get; set; }
        public decimal EmployeePayment { get; set; }
        public decimal? FixedAmount { get; set; }
        public int FBRightofUseVehicleId { get; set; }
    }

    /// <summary>
    /// Vehicle definition without the pay-definition fields of MotorVehicleLineModel.
    /// </summary>
    public class MotorVehicleDefViewModel
    {
        public bool Default { get; set; }
        public string Description { get; set; }
        public decimal DeterminedVehicleValue { get; set; }
        public bool IncludesMaintenancePlan { get; set; }
        public string Status { get; set; }
        public decimal? VatAmount { get; set; }
        public decimal EmployeePayment { get; set; }
        public decimal? FixedAmount { get; set; }
        public int FBRightofUseVehicleId { get; set; }
    }
}
