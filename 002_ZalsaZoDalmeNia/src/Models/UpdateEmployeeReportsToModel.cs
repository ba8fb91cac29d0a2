/*
 * Names an employee by code together with a from company, a to company and a reports-to code, all
 * held as plain strings.
 */
namespace ZalsaZo.DalmeNia.Models
{
    public class UpdateEmployeeReportsToModel : APIBaseModel
    {
        public string FromCompanyCode { get; set; }

        public string EmployeeCode { get; set; }
        public string ToCompanyCode { get; set; }
        public string ReportsToCode { get; set; }
    }
}
