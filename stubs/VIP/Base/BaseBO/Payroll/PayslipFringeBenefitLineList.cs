// Stand-in for the ERP framework (VIP.Base.BaseBO.Payroll): the fringe benefit lines of a payslip, written from their callers.
using System.Linq;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Payroll
{
    public class PayslipFringeBenefitLineList : VIPBusinessListBase<PayslipFringeBenefitLineList, PayslipFringeBenefitLine>
    {
        /// <summary>The line for the employee definition <paramref name="empDefID"/>, or null.</summary>
        public PayslipFringeBenefitLine GetByEmpDefIDGen(int empDefID) => this.FirstOrDefault(l => l.EmpDefID == empDefID);
    }
}
