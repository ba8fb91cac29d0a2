// Stand-in for the ERP framework (VIP.Base.BaseBO.Payroll): a fringe benefit definition on an employee's payslip definition, with its right-of-use vehicles, written from its callers.
using VIP.Base.BaseCsla;
using VIP.BaseInterfaces.BusinessLogic.Base;

namespace VIP.Base.BaseBO.Payroll
{
    public class EmpFringeBenefitDef : VIPBusinessBase<EmpFringeBenefitDef>, IEmpDefLineRO
    {
        public int EmpFringeBenefitDefID { get => Get<int>(); set => Set(value); }
        public int FringeBenefitDefID { get => Get<int>(); set => Set(value); }
        /// <summary>The employee definition's own ID.</summary>
        public int EmpDefID => EmpFringeBenefitDefID;
        /// <summary>The company definition it uses.</summary>
        public int DefID => FringeBenefitDefID;
        public FBRightOfUseVehicleList FBRightOfUseVehicleItems => Children<FBRightOfUseVehicleList>("EmpFringeBenefitDefID");
    }
}
