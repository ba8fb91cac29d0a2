namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// Sage Africa People API wrapper model.
    /// </summary>
    public class PositionMantainanceSkills
    {
        /// <summary>
        /// HREntitySkillsRelationshipID.
        /// </summary>
        public int HREntitySkillsRelationshipID { get; set; }

        /// <summary>
        /// Display value for the Lookup : SkillsType
        /// </summary>
        public string SkillsType { get; set; }

        /// <summary>
        /// SkillID.
        /// </summary>
        public int SkillID { get; set; }

        /// <summary>
        /// Display value for the Lookup : Skill
        /// </summary>
        public string Skill { get; set; }

        /// <summary>
        /// OccupationCriticalSkillFlag.
        /// </summary>
        public bool OccupationCriticalSkillFlag { get; set; }
    }
}
