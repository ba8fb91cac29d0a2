// Stand-in for the ERP framework (VIP.Base.BaseBO.Payroll): the cached lookup lists (each call returns a fresh list of the stored rows), written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Payroll
{
    public static class StaticCSLAObjects
    {
        public static VIP.Base.BaseBO.Payroll.EarningDefList EarningDefParameters => VIP.Base.BaseBO.Payroll.EarningDefList.FetchAll();
        public static VIP.Base.BaseBO.Payroll.PayScaleList PayScaleParameters => VIP.Base.BaseBO.Payroll.PayScaleList.FetchAll();
    }
}
