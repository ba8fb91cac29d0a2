// Stand-in for the ERP framework (VIP.NavBarFrameworkUtils.FrameworkCommon): the pay-run status names, written from their callers.
using System.Collections.Generic;

namespace VIP.NavBarFrameworkUtils.FrameworkCommon
{
    public static class PayRun
    {
        /// <summary>Pay run status to its name.</summary>
        public static readonly Dictionary<int, string> StatusConst = new Dictionary<int, string>
        {
            { 0, "Open" },
            { 1, "Calculated" },
            { 2, "Closed" },
        };
    }
}
