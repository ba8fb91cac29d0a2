/*
 * Names one hierarchy by its header code and its own code.
 */
namespace ZalsaZo.DalmeNia.Models
{
    public class Hierarchy
    {
        public string HierarchyHeaderCode { get; set; }
        public string HierarchyCode { get; set; }
    }
}
