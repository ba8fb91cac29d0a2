/*
 * Names a position by code together with a from company, a to company string and a reports-to
 * code. Priority is also held as text rather than as a number.
 */
namespace ZalsaZo.DalmeNia.Models
{
    public class UpdateReportToPositionModel : APIBaseModel
    {
        public string FromCompanyCode { get; set; }

        public string PositionCode { get; set; }
        public string ToCompanyCodeString { get; set; }
        public string ReportsToCode { get; set; }
        public string Priority { get; set; }
    }
}
