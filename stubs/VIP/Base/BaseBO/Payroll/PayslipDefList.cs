// Stand-in for the ERP framework (VIP.Base.BaseBO.Payroll): an employee's payslip definitions, written from their callers.
using System.Linq;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Payroll
{
    public class PayslipDefList : VIPBusinessListBase<PayslipDefList, PayslipDef>
    {
        public PayslipDef GetByPayRunDefID(int payRunDefID) => this.FirstOrDefault(d => d.PayRunDefID == payRunDefID);
    }
}
