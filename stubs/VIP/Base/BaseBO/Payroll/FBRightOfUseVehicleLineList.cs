// Stand-in for the ERP framework (VIP.Base.BaseBO.Payroll): the right-of-use vehicles on a payslip fringe benefit line, written from their callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Payroll
{
    public class FBRightOfUseVehicleLineList : VIPBusinessListBase<FBRightOfUseVehicleLineList, FBRightOfUseVehicleLine>
    {
        private static int _lastTemporaryID;

        /// <summary>Adds a new, unsaved line for a vehicle, with a temporary negative ID and no payslip line yet.</summary>
        internal FBRightOfUseVehicleLine AddNewLine(int vehicleID)
        {
            var line = AddNew();
            line.FBRightOfUseVehicleLineID = System.Threading.Interlocked.Decrement(ref _lastTemporaryID);
            line.FBRightOfUseVehicleID = vehicleID;
            return line;
        }
    }
}
