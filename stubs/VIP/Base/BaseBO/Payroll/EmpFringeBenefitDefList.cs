// Stand-in for the ERP framework (VIP.Base.BaseBO.Payroll): the fringe benefit definitions on an employee's payslip definition, written from their callers.
using System.Linq;
using VIP.Base.BaseCsla;
using VIP.BaseInterfaces.BusinessLogic.Base;

namespace VIP.Base.BaseBO.Payroll
{
    public class EmpFringeBenefitDefList : VIPBusinessListBase<EmpFringeBenefitDefList, EmpFringeBenefitDef>
    {
        /// <summary>The employee definition that uses the company definition <paramref name="defID"/>, or null.</summary>
        public IEmpDefLineRO GetEmpDefByDefID(int defID) => this.FirstOrDefault(d => d.DefID == defID);
    }
}
