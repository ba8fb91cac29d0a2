// Stand-in for the ERP framework (VIP.Base.BaseBO.Payroll): an employee's payslip in one pay run, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Payroll
{
    public class Payslip : VIPBusinessBase<Payslip>
    {
        public int PayslipID { get => Get<int>(); set => Set(value); }
        public int PayRunID { get => Get<int>(); set => Set(value); }
        public PayslipFringeBenefitLineList GetPayslipFringeBenefitLineItems() => Children<PayslipFringeBenefitLineList>("PayslipID", "PayslipFringeBenefitLineItems");
    }
}
