// Stand-in for the ERP framework (VIP.Base.BaseBO.Payroll): a right-of-use vehicle on a payslip fringe benefit line, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Payroll
{
    public class FBRightOfUseVehicleLine : VIPBusinessBase<FBRightOfUseVehicleLine>
    {
        public int FBRightOfUseVehicleLineID { get => Get<int>(); set => Set(value); }
        public int FBRightOfUseVehicleID { get => Get<int>(); set => Set(value); }
        public int PayslipFringeBenefitLineID { get => Get<int>(); set => Set(value); }
        public decimal DeterminedVehicleValue { get => Get<decimal>(); set => Set(value); }
        public int Indexer { get => Get<int>(); set => Set(value); }
        public bool IncludesMaintenancePlan { get => Get<bool>(); set => Set(value); }
        public string Status { get => Get<string>(); set => Set(value); }
        public decimal EmployeePayment { get => Get<decimal>(); set => Set(value); }
        public decimal? VatAmount { get => Get<decimal?>(); set => Set(value); }
        public int RecurrenceCount { get => Get<int>(); set => Set(value); }
        public bool DefaultInd { get => Get<bool>(); set => Set(value); }

        /// <summary>A new line holds a temporary negative ID until it is first saved and gets its stored key.</summary>
        public override FBRightOfUseVehicleLine Save()
        {
            if (IsNew && FBRightOfUseVehicleLineID < 0)
                FBRightOfUseVehicleLineID = 0;
            return base.Save();
        }
    }
}
