// Stand-in for the ERP framework (VIP.Base.BaseBO.Company): a company's link to a hierarchy header, as the callers
// read it through the interface, written from its callers.
namespace VIP.Base.BaseBO.Company
{
    public interface IHierarchyHeaderCompanyRel
    {
        int? HierarchyHeaderID { get; }
    }
}
