using Newtonsoft.Json;

namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Sage Africa People API wrapper model.
    /// </summary>
    public class PositionMantainanceEquityInformation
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
        /// OccupationallevelID.
        /// </summary>
        public int? OccupationallevelID { get; set; }

        /// <summary>
        /// Display value for the Lookup : Occupationallevel
        /// </summary>
        public string Occupationallevel { get; set; }

        /// <summary>
        /// Display member of Occupationallevel.
        /// </summary>
        public string OccupationallevelDisplayMember { get; set; }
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
        /// EquityJobFunctionID.
        /// </summary>
        public int? EquityJobFunctionID { get; set; }

        /// <summary>
        /// Display value for the Lookup : EquityJobFunction
        /// </summary>
        public string EquityJobFunction { get; set; }
        /// <summary>
        /// Display member for the EquityJobFunction.
        /// </summary>
        public string EquityJobFunctionDisplayMember { get; set; }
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

        /// <summary>
        /// Gender.
        /// </summary>
        public string Gender { get; set; }
        /// <summary>
        /// RacialGroup.
        /// </summary>
        public string RacialGroup { get; set; }

        /// <summary>
        /// Flag to indicate if the particular position is for Designated Employee.
        /// </summary>
        public bool DesignatedEmployee { get; set; }
        /// <summary>
        /// Disabled.
        /// </summary>
        public bool Disabled { get; set; }
        /// <summary>
        /// DisabilityID.
        /// </summary>
        public int? DisabilityID { get; set; }
        /// <summary>
        /// Display value for the Lookup : Disability
        /// </summary>
        public string Disability { get; set; }

    }
}
