using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Sage Africa People API wrapper input model.
    /// </summary>
    public class UnitLineBatchTemplateLayoutInputModel
    {
        /// <summary>
        /// Batch header template's ID.
        /// </summary>
        public int? UnitLineBatchHeaderTemplateID { get; set; }
        /// <summary>
        /// Batch header template's code. (Required)
        /// </summary>
        public string Code { get; set; }
    }

    /// <summary>
    /// Sage Africa People API wrapper response model.
    /// </summary>
    public class UnitLineBatchHeaderTemplateFieldModel
    {
        /// <summary>
        /// UnitLineBatchHeaderTemplateField ID.
        /// </summary>
        public int UnitLineBatchHeaderTemplateFieldID { get; set; }

        /// <summary>
        /// UnitLineBatchHeaderTemplateField code.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// UnitLineBatchHeaderTemplateField long description.
        /// </summary>
        public string LongDescription { get; set; }
    }

    /// <summary>
    /// Sage Africa People API wrapper model to resolve lookup issue.
    /// </summary>
    public class UnitLineBatchEmployeeFieldLevelModel
    {
        /// <summary>
        /// Mapping UnitLineBatchEmployeeFieldLevel ID.
        /// having this value will not bind to the hierarchy lookup.
        /// </summary>
        [JsonIgnore]
        public int UnitLineBatchEmployeeFieldLevelID { get; set; }

        /// <summary>
        /// Hierarchy ID. (Required)
        /// </summary>
        public int? HierarchyID { get; set; }
        /// <summary>
        /// Hierarchy Code. (Required)
        /// </summary>
        public string HierarchyCode { get; set; }

        /// <summary>
        /// Job Grade ID. (Required)
        /// </summary>
        public int? JobGradeID { get; set; }
        /// <summary>
        /// Job Grade Code. (Required)
        /// </summary>
        public string JobGradeCode { get; set; }

        /// <summary>
        /// Job Title Type ID. (Required)
        /// </summary>
        public int? JobTitleTypeID { get; set; }
        /// <summary>
        /// Job Title Type Code. (Required)
        /// </summary>
        public string JobTitleTypeCode { get; set; }
    }

    /// <summary>
    /// Sage Africa People API wrapper model to resolve lookup issue.
    /// </summary>
    public class UnitLineBatchEmployeeFieldModel
    {
        /// <summary>
        /// Field ID.
        /// </summary>
        public int UnitLineBatchEmployeeFieldID { get; set; }

        /// <summary>
        /// UnitLineBatchEmployee ID.
        /// </summary>
        public int? UnitLineBatchEmployeeID { get; set; }

        /// <summary>
        /// Company Rule ID. (Required)
        /// </summary>
        public int CompanyRuleID { get; set; }
        /// <summary>
        /// Company Rule Code. (Required)
        /// </summary>
        public string CompanyRuleCode { get; set; }

        /// <summary>
        /// PayrunDef ID. (Required)
        /// </summary>
        public int PayRunDefID { get; set; }
        /// <summary>
        /// PayrunDef Code. (Required)
        /// </summary>
        public string PayRunDefCode { get; set; }

        /// <summary>
        /// PayPeriodGen ID.
        /// </summary>
        public int? PayPeriodGenID { get; set; }

        /// <summary>
        /// TransactionCode ID. (Required)
        /// </summary>
        public int TransactionCodeID { get; set; }
        /// <summary>
        /// TransactionCode lookup. (Required)
        /// </summary>
        public string TransactionCode { get; set; }

        /// <summary>
        /// Units.
        /// </summary>
        public decimal? Units { get; set; }

        /// <summary>
        /// Calculation Amount - indicates pay out (gross) or deduction.
        /// </summary>
        public decimal? CalculationAmount { get; set; }

        /// <summary>
        /// Calculation Amount RuleCCY - indicates pay out (gross) or deduction.
        /// </summary>
        public decimal? CalculationAmountRuleCCY { get; set; }

        /// <summary>
        /// Employee Rate.
        /// </summary>
        public decimal? EmployeeRate { get; set; }

        /// <summary>
        /// Input Amount - multiplier.
        /// </summary>
        public decimal? InputAmount { get; set; }

        /// <summary>
        /// Date Worked.
        /// </summary>
        public System.DateTime? DateWorked { get; set; }

        /// <summary>
        /// Charge Out Rate.
        /// </summary>
        public decimal? ChargeOutRate { get; set; }

        /// <summary>
        /// Job Cost Code.
        /// </summary>
        public string JobCostCode { get; set; }

        /// <summary>
        /// Note.
        /// </summary>
        public string Note { get; set; }

        /// <summary>
        /// Line Type.
        /// </summary>
        public string LineType { get; set; }

        /// <summary>
        /// Rate Capture.
        /// </summary>
        public decimal? RateCapture { get; set; }

        /// <summary>
        /// End Date.
        /// </summary>
        public System.DateTime? EndDate { get; set; }

        /// <summary>
        /// Payroll Def Code.
        /// </summary>
        public string PayrollDefCode { get; set; }

        /// <summary>
        /// Additional Unit Input.
        /// </summary>
        public decimal? AdditionalUnitInput { get; set; }

        /// <summary>
        /// Flag to indicate Included.
        /// </summary>
        public bool Included { get; set; }

        /// <summary>
        /// ProcessingStatus.
        /// </summary>
        public string ProcessingStatus { get; set; }

        /// <summary>
        /// Flag to indicate Verified.
        /// </summary>
        public bool Verified { get; set; }

        /// <summary>
        /// Error Type.
        /// </summary>
        public string ErrorType { get; set; }

        /// <summary>
        /// Error Msg.
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// Capture Index.
        /// </summary>
        public int? CaptureIndex { get; set; }

        /// <summary>
        /// FieldLevelList.
        /// </summary>
        public List<UnitLineBatchEmployeeFieldLevelModel> FieldLevelList { get; set; }
    }
}
