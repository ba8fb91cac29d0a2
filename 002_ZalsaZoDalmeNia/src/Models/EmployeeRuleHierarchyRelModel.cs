/*
 * Links an employee, named by employee, company rule and company codes, to a hierarchy under a
 * header; HierarchyID is nullable while HierarchyHeaderID is not.
 */
namespace ZalsaZo.DalmeNia.Models
{
    public class EmployeeRuleHierarchyRelModel : APIBaseModel
    {
        public string EmployeeCode { get; set; }
        public string CompanyRuleCode { get; set; }
        public string CompanyCode { get; set; }
        public int HierarchyHeaderID { get; set; }
        public string HierarchyHeaderCode { get; set; }
        public int? HierarchyID { get; set; }
        public string HierarchyCode { get; set; }
        
    }
}
