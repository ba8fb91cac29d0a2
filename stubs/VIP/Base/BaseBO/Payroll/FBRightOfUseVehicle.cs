// Stand-in for the ERP framework (VIP.Base.BaseBO.Payroll): a vehicle given to an employee under a fringe benefit definition (right of use), written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Payroll
{
    public class FBRightOfUseVehicle : VIPBusinessBase<FBRightOfUseVehicle>
    {
        public int FBRightOfUseVehicleID { get => Get<int>(); set => Set(value); }
        public int EmpFringeBenefitDefID { get => Get<int>(); set => Set(value); }
        public string Description { get => Get<string>(); set => Set(value); }
        public decimal DeterminedVehicleValue { get => Get<decimal>(); set => Set(value); }
        public bool IncludesMaintenancePlan { get => Get<bool>(); set => Set(value); }
        public string Status { get => Get<string>(); set => Set(value); }
        public decimal EmployeePayment { get => Get<decimal>(); set => Set(value); }
        public decimal? VatAmount { get => Get<decimal?>(); set => Set(value); }
        public decimal? FixedAmount { get => Get<decimal?>(); set => Set(value); }
        public int RecurrenceTypeID { get => Get<int>(); set => Set(value); }
        public bool DefaultInd { get => Get<bool>(); set => Set(value); }
    }
}
