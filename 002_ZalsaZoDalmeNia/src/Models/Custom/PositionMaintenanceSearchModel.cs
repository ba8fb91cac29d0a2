namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Sage Africa People API wrapper model.
    /// PositionMaintenance Search
    /// </summary>
    public class PositionMaintenanceSearchModel
    {
        /// <summary>
        /// NatureOfPositionID.
        /// </summary>
        public int? NatureOfPositionID { get; set; }

        /// <summary>
        /// CompanyID.
        /// </summary>
        public int? CompanyID { get; set; }

        /// <summary>
        /// CompanyRuleID.
        /// </summary>
        public int? CompanyRuleID { get; set; }

        /// <summary>
        /// Position Code.
        /// </summary>
        public string PositionCode { get; set; }

        /// <summary>
        /// HREntityID 
        /// </summary>
        public int? HREntityID { get; set; }
    }
}
