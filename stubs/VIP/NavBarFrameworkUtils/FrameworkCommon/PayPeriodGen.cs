// Stand-in for the ERP framework (VIP.NavBarFrameworkUtils.FrameworkCommon): a pay period of a company rule, as the
// company rule's child, with the capture-status names, written from its callers.
using System.Collections.Generic;
using VIP.Base.BaseCsla;

namespace VIP.NavBarFrameworkUtils.FrameworkCommon
{
    public class PayPeriodGen : VIPBusinessBase<PayPeriodGen>
    {
        /// <summary>Capture status code to its name.</summary>
        public static readonly Dictionary<string, string> CaptureStatusList = new Dictionary<string, string>
        {
            { "O", "Open" },
            { "A", "Stop All" },
            { "L", "Stop Leave" },
        };

        public int PayPeriodGenID { get => Get<int>(); set => Set(value); }
        public int CompanyRuleID { get => Get<int>(); set => Set(value); }
        /// <summary>L marks the live period.</summary>
        public string PeriodStatus { get => Get<string>(); set => Set(value); }
        public string CaptureStatus { get => Get<string>(); set => Set(value); }
        public string DisplayMember => Get<string>("PeriodName") ?? PayPeriodGenID.ToString();
    }
}
