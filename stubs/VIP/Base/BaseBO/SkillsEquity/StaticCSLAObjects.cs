// Stand-in for the ERP framework (VIP.Base.BaseBO.SkillsEquity): the cached lookup lists (each call returns a fresh list of the stored rows), written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.SkillsEquity
{
    public static class StaticCSLAObjects
    {
        public static VIP.Base.BaseBO.SkillsEquity.OccupationalCategoryTypeList OccupationalCategoryTypeParameters => VIP.Base.BaseBO.SkillsEquity.OccupationalCategoryTypeList.FetchAll();
        public static VIP.Base.BaseBO.SkillsEquity.OccupationalLevelTypeList OccupationalLevelTypeParameters => VIP.Base.BaseBO.SkillsEquity.OccupationalLevelTypeList.FetchAll();
        public static VIP.Base.BaseBO.SkillsEquity.ProvinceTypeList ProvinceTypeParameters => VIP.Base.BaseBO.SkillsEquity.ProvinceTypeList.FetchAll();
        public static VIP.Base.BaseBO.SkillsEquity.WorkplaceList WorkplaceParameters => VIP.Base.BaseBO.SkillsEquity.WorkplaceList.FetchAll();
    }
}
