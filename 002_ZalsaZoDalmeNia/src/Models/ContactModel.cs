/*
 * Holds one contact entry for an employee, identified by employee, company rule and company codes,
 * with the shared API fields inherited from APIBaseModel.
 */
using Newtonsoft.Json;

namespace ZalsaZo.DalmeNia.Models
{
    public class ContactModel : APIBaseModel
    {
        public string EmployeeCode { get; set; }
        public string CompanyRuleCode { get; set; }
        public string CompanyCode { get; set; }
        public int? ContactID { get; set; }
        public int ContactTypeID { get; set; }
        public string ContactTypeCode { get; set; }
        public string ContactDetail { get; set; }
    }
}
