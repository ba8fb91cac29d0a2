// Stand-in for the ERP framework (VIP.Base.BaseBO.Payroll): a fringe benefit line on an employee's payslip, with its vehicle lines, written from its callers.
using System.Linq;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Payroll
{
    public class PayslipFringeBenefitLine : VIPBusinessBase<PayslipFringeBenefitLine>
    {
        public int PayslipFringeBenefitLineID { get => Get<int>(); set => Set(value); }
        public int EmpFringeBenefitDefID { get => Get<int>(); set => Set(value); }
        /// <summary>The employee fringe benefit definition the line is for.</summary>
        public int EmpDefID => EmpFringeBenefitDefID;
        public int PayslipLineID => PayslipFringeBenefitLineID;

        /// <summary>
        /// The line's vehicle lines. The framework keeps one per stored vehicle of the line's employee definition:
        /// a vehicle that has none yet gets a new, unsaved line (temporary negative ID, no payslip line ID).
        /// </summary>
        public FBRightOfUseVehicleLineList FBRightOfUseVehicleLineItems
        {
            get
            {
                var lines = Children<FBRightOfUseVehicleLineList>("PayslipFringeBenefitLineID");
                foreach (var vehicle in FBRightOfUseVehicle.FetchWhere(r => VIPStore.AreEqual(r.Value("EmpFringeBenefitDefID"), EmpFringeBenefitDefID)))
                    if (!lines.Any(l => l.FBRightOfUseVehicleID == vehicle.FBRightOfUseVehicleID))
                        lines.AddNewLine(vehicle.FBRightOfUseVehicleID);
                return lines;
            }
        }
    }
}
