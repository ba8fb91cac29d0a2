/*
 * Carries Indonesian reporting fields for an employee: several registration numbers as strings,
 * the health facility and employment status each by nullable ID or code, and two nullable flags.
 * It inherits the shared API fields from APIBaseModel.
 */
namespace ZalsaZo.DalmeNia.Models
{
    public class EmployeeIndonesiaReportFieldsModel : APIBaseModel
    {
        public string RTNumber { get; set; }
        public string RWNumber { get; set; }
        public string KartuKeluargaNumber { get; set; }
        public int? HealthFacilityID { get; set; }
        public string HealthFacilityCode { get; set; }
        public string BPJSPensionNumber { get; set; }
        public string JPKNumber { get; set; }
        public string KPJNumber { get; set; }
        public int? EmploymentStatusID { get; set; }
        public string EmploymentStatusCode { get; set; }
        public bool? BPJSKesehatan { get; set; }
        public bool? GovernmentAssistance { get; set; }
    }
}
