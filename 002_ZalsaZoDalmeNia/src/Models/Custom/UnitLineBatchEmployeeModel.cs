/*
 * Holds one employee's entry in a unit line batch: the employee's ID, code and display name, its
 * processing status and error message, and the list of field models for that employee.
 */
using ZalsaZo.DalmeNia.Base;
using ZalsaZo.DalmeNia.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Unit Line Batch employee model
    /// </summary>
    public class UnitLineBatchEmployeeModel
    {

        public int UnitLineBatchEmployeeID { get; set; }
        public int? UnitLineBatchHeaderID { get; set; }

        public int EmployeeID { get; set; }
        public string EmployeeCode { get; set; }
        public string EmployeeDisplayName { get; set; }
        public string ProcessingStatus { get; set; }
        public string ErrorMsg { get; set; }

        public List<UnitLineBatchEmployeeFieldModel> FieldList { get; set; }
    }
}
