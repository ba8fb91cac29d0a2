// Stand-in for the ERP framework (VIP.Base.BaseBO.Equity): the cached lookup lists (each call returns a fresh list of the stored rows), written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Equity
{
    public static class StaticCSLAObjects
    {
        public static VIP.Base.BaseBO.Equity.EquityJobFunctionTypeList EquityJobFunctionTypeParameters => VIP.Base.BaseBO.Equity.EquityJobFunctionTypeList.FetchAll();
        public static VIP.Base.BaseBO.Equity.EquityTypeOfEmploymentTypeList EquityTypeOfEmploymentTypeParameters => VIP.Base.BaseBO.Equity.EquityTypeOfEmploymentTypeList.FetchAll();
    }
}
