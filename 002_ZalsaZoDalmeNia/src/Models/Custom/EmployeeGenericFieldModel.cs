using System;

namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Sage Africa People API wrapper method contract model.
    /// Used for adding and updating Employee's GenericField data.
    /// </summary>
    public partial class EmployeeGenericFieldModel : APIBaseModel
    {
        /// <summary>
        /// Employee Code. (Required)
        /// </summary>
        public string EmployeeCode { get; set; }

        /// <summary>
        /// CompanyRule (Required)
        /// </summary>
        public string CompanyRuleCode { get; set; }

        /// <summary>
        /// Company Code searchField.
        /// </summary>
        public string CompanyCode { get; set; }

        /// <summary>
        /// Generic Field ID. (Required)
        /// </summary>
        public int? GenericFieldNameID { get; set; }

        /// <summary>
        /// Generic Field Heading.
        /// </summary>
        public string GenericfieldHeading { get; set; }

        /// <summary>
        /// Generic Field Type.
        /// </summary>
        public string GenericfieldType { get; set; }

        /// <summary>
        /// Generic Field Value. (String Data type)
        /// </summary>
        public string GenericfieldValue { get; set; }
    }
}
