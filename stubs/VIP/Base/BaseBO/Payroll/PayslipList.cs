// Stand-in for the ERP framework (VIP.Base.BaseBO.Payroll): an employee's payslips, written from their callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Payroll
{
    public class PayslipList : VIPBusinessListBase<PayslipList, Payslip>
    {
    }
}
