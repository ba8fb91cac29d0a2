using System;

namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Sage Africa People API request wrapper data model.
    /// Used for Searching data used when the GetUnitLineBatchHeader's method is called.
    /// </summary>
    public class UnitLineBatchHeaderSearchModel
    {
        /// <summary>
        /// UnitLineBatchHeaderID.
        /// </summary>
        public int? UnitLineBatchHeaderID { get; set; }
        /// <summary>
        /// UnitLineBatchHeader Code.
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// UnitLineBatchHeader DateCaptured.
        /// </summary>
        public DateTime? DateCaptured { get; set; }
        /// <summary>
        /// UnitLineBatchHeader;ProcessingStatus.
        /// </summary>
        public string ProcessingStatus { get; set; }
    }
}
