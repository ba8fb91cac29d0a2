// Stand-in for the ERP framework (VIP.Base.BaseBO.Payroll): the right-of-use vehicles of an employee fringe benefit definition, written from their callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Payroll
{
    public class FBRightOfUseVehicleList : VIPBusinessListBase<FBRightOfUseVehicleList, FBRightOfUseVehicle>
    {
        /// <summary>Adds a new, unsaved vehicle to the list.</summary>
        public FBRightOfUseVehicle AddNewRec() => AddNew();
    }
}
