using Newtonsoft.Json;

namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Sage Africa People API wrapper model.
    /// </summary>
    public class PositionMantainanceSkillsInformation
    {
        /// <summary>
        /// OccupationalCategoryID.
        /// </summary>
        public int? OccupationalCategoryID { get; set; }

        /// <summary>
        /// Display value for the Lookup : OccupationalCategory
        /// </summary>
        public string OccupationalCategory { get; set; }

        /// <summary>
        /// Display member of OccupationalCategory.
        /// </summary>
        public string OccupationalCategoryDisplayMember { get; set; }

        /// <summary>
        /// OccupationalLevelID.
        /// </summary>
        public int? OccupationalLevelID { get; set; }

        /// <summary>
        /// Display value for the Lookup : OccupationalLevel
        /// </summary>
        public string OccupationalLevel { get; set; }
        /// <summary>
        /// Display member of OccupationalLevel.
        /// </summary>
        public string OccupationalLevelDisplayMember { get; set; }
        /// <summary>
        /// WorkplaceID.
        /// </summary>
        public int? WorkplaceID { get; set; }

        /// <summary>
        /// Display value for the Lookup : Workplace
        /// </summary>
        public string Workplace { get; set; }

        /// <summary>
        /// ProvinceID.
        /// </summary>
        public int? ProvinceID { get; set; }

        /// <summary>
        /// Display value for the Lookup : Province
        /// </summary>
        public string Province { get; set; }
        /// <summary>
        /// Display member for the Province.
        /// </summary>
        public string ProvinceDisplayMember { get; set; }

        /// <summary>
        /// OFOCategoryID.
        /// </summary>
        public int? OFOCategoryID { get; set; }

        /// <summary>
        /// Display value for the Lookup : OFOCategory
        /// </summary>
        public string OFOCategory { get; set; }

        /// <summary>
        /// Display member of OFOCategory.
        /// </summary>
        public string OFOCategoryDisplayMember { get; set; }

        /// <summary>
        /// ScarceSkillsTypeID.
        /// </summary>
        public int? ScarceSkillsTypeID { get; set; }

        /// <summary>
        /// Display value for the Lookup : ScarceSkillsType
        /// </summary>
        public string ScarceSkillsType { get; set; }

        /// <summary>
        /// Display member of ScarceSkillsType.
        /// </summary>
        public string ScarceSkillsTypeDisplayMember { get; set; }

        /// <summary>
        /// OFOCodeID.
        /// </summary>
        public int? OFOCodeID { get; set; }

        /// <summary>
        /// Display value for the Lookup : OFOCode
        /// </summary>
        public string OFOCode { get; set; }

        /// <summary>
        /// TypeOfEmploymentID.
        /// </summary>
        public int? TypeOfEmploymentID { get; set; }

        /// <summary>
        /// Display value for the Lookup : TypeOfEmployment
        /// </summary>
        public string TypeOfEmployment { get; set; }

        /// <summary>
        /// Display member for the TypeOfEmployment.
        /// </summary>
        public string TypeOfEmploymentDisplayMember { get; set; }
    }
}
