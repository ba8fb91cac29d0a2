// Stand-in for the ERP framework (VIP.Base.BaseBO.Payroll): an employee's payslip definition for one pay run definition, with its fringe benefit definitions, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Payroll
{
    public class PayslipDef : VIPBusinessBase<PayslipDef>
    {
        public int PayslipDefID { get => Get<int>(); set => Set(value); }
        public int PayRunDefID { get => Get<int>(); set => Set(value); }
        public EmpFringeBenefitDefList EmpFringeBenefitDefItems => Children<EmpFringeBenefitDefList>("PayslipDefID");
        public EmpFringeBenefitDefList GetEmpFringeBenefitDef() => EmpFringeBenefitDefItems;
    }
}
