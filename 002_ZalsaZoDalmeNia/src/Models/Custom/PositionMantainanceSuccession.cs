using Newtonsoft.Json;
using System;

namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Sage Africa People API wrapper model.
    /// </summary>
    public class PositionMantainanceSuccession
    {
        /// <summary>
        /// SuccessionCareerPlanID.
        /// </summary>
        public int SuccessionCareerPlanID { get; set; }

        /// <summary>
        /// Rank.
        /// </summary>
        public int? Rank { get; set; }

        /// <summary>
        /// Employee SurNameInitials.
        /// </summary>
        public string Employee { get; set; }

        /// <summary>
        /// Employee Status.
        /// </summary>
        public string EmployeeStatus { get; set; }
        /// <summary>
        /// Employee Company.
        /// </summary>
        public string EmployeeCompany { get; set; }
        /// <summary>
        /// Employee Company Rule.
        /// </summary>
        public string EmployeeCompanyRule { get; set; }

        /// <summary>
        /// Employee CurrentPosition. HREntity - Code.
        /// </summary>
        public string CurrentPosition { get; set; }
        /// <summary>
        /// Employee CurrentJobTitle Code.
        /// </summary>
        public string CurrentJobTitle { get; set; }
        /// <summary>
        /// TargetDate.
        /// </summary>
        public DateTime TargetDate { get; set; }
        /// <summary>
        /// SuccessionStatusID.
        /// </summary>
        public int? SuccessionStatusID { get; set; }

        /// <summary>
        /// Display value for the Lookup : SuccessionStatus
        /// </summary>
        public string SuccessionStatus { get; set; }

        /// <summary>
        /// SuccessionPotentialID.
        /// </summary>
        public int? SuccessionPotentialID { get; set; }

        /// <summary>
        /// Display value for the Lookup : SuccessionPotential
        /// </summary>
        public string SuccessionPotential { get; set; }

        /// <summary>
        /// SuccessionFlightRiskID.
        /// </summary>
        public int? SuccessionFlightRiskID { get; set; }

        /// <summary>
        /// Display value for the Lookup : SuccessionFlightRisk
        /// </summary>
        public string SuccessionFlightRisk { get; set; }

        /// <summary>
        /// ReadinessYears.
        /// </summary>
        public int? ReadinessYears { get; set; }

        /// <summary>
        /// ReadinessMonths.
        /// </summary>
        public int? ReadinessMonths { get; set; }
    }
}
