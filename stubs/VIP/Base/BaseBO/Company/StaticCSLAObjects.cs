// Stand-in for the ERP framework (VIP.Base.BaseBO.Company): the cached lookup lists (each call returns a fresh list of the stored rows), written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Company
{
    public static class StaticCSLAObjects
    {
        public static VIP.Base.BaseBO.Company.ReadOnly.CompanyList CompanyParameters => VIP.Base.BaseBO.Company.ReadOnly.CompanyList.FetchAll();
        public static VIP.Base.BaseBO.Company.ReadOnly.CompanyRuleList CompanyRuleParameters => VIP.Base.BaseBO.Company.ReadOnly.CompanyRuleList.FetchAll();
        public static VIP.Base.BaseBO.Company.ReadOnly.CompanyRuleList CompanyRuleParametersNOSECURITY => VIP.Base.BaseBO.Company.ReadOnly.CompanyRuleList.FetchAll();
        public static VIP.Base.BaseBO.Company.ReadOnly.HierarchyHeaderCompanyRelList HierarchyHeaderCompanyRelParameters => VIP.Base.BaseBO.Company.ReadOnly.HierarchyHeaderCompanyRelList.FetchAll();
        public static VIP.Base.BaseBO.Company.ReadOnly.PayRunList PayrunParametersNOSECURITY => VIP.Base.BaseBO.Company.ReadOnly.PayRunList.FetchAll();
        public static VIP.Base.BaseBO.Company.ReadOnly.PayPeriodGenList PayPeriodGenParameterNOSECURITY => VIP.Base.BaseBO.Company.ReadOnly.PayPeriodGenList.FetchAll();
    }
}
