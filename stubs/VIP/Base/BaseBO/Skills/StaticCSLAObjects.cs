// Stand-in for the ERP framework (VIP.Base.BaseBO.Skills): the cached lookup lists (each call returns a fresh list of the stored rows), written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Skills
{
    public static class StaticCSLAObjects
    {
        public static VIP.Base.BaseBO.Skills.OFOCategoryTypeList OFOCategoryTypeParameters => VIP.Base.BaseBO.Skills.OFOCategoryTypeList.FetchAll();
        public static VIP.Base.BaseBO.Skills.OFOCodeList OFOCodeParameters => VIP.Base.BaseBO.Skills.OFOCodeList.FetchAll();
        public static VIP.Base.BaseBO.Skills.ScarceSkillTypeList ScarceSkillTypeParameters => VIP.Base.BaseBO.Skills.ScarceSkillTypeList.FetchAll();
        public static VIP.Base.BaseBO.Skills.SkillsTypeOFEmploymentTypeList SkillsTypeOFEmploymentTypeParameters => VIP.Base.BaseBO.Skills.SkillsTypeOFEmploymentTypeList.FetchAll();
    }
}
