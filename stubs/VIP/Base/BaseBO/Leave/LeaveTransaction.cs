// Stand-in for the ERP framework (VIP.Base.BaseBO.Leave): a leave transaction (a booking of leave units of an
// employee rule), written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Leave
{
    public class LeaveTransaction : VIPBusinessBase<LeaveTransaction>
    {
        public int LeaveTransactionID { get => Get<int>(); set => Set(value); }
        public int EmployeeRuleID { get => Get<int>(); set => Set(value); }
        public string ReferenceNumber { get => Get<string>(); set => Set(value); }
        /// <summary>Units booked.</summary>
        public decimal Units { get => Get<decimal>(); set => Set(value); }
        /// <summary>Units that count against the balance, set by CalculateLeave.</summary>
        public decimal CalculatedUnits { get => Get<decimal>(); set => Set(value); }
        public bool? Cancelled { get => Get<bool?>(); set => Set(value); }
        public int? CancelTransactionID { get => Get<int?>(); set => Set(value); }

        /// <summary>Marks the booking cancelled; false when it was already cancelled.</summary>
        public bool CancelTransaction()
        {
            if (Cancelled == true || (CancelTransactionID ?? 0) > 0) return false;
            Cancelled = true;
            return true;
        }

        /// <summary>A cancelled booking no longer counts: its calculated units become 0; otherwise they are the booked units.</summary>
        public void CalculateLeave()
        {
            CalculatedUnits = Cancelled == true ? 0 : Units;
        }
    }
}
