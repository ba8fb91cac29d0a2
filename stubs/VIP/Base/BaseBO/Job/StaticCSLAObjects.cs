// Stand-in for the ERP framework (VIP.Base.BaseBO.Job): the cached lookup lists (each call returns a fresh list of the stored rows), written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job
{
    public static class StaticCSLAObjects
    {
        public static VIP.Base.BaseBO.Job.CompetencyAreaList CompetencyAreaParameters => VIP.Base.BaseBO.Job.CompetencyAreaList.FetchAll();
        public static VIP.Base.BaseBO.Job.CompetencyList CompetencyParameters => VIP.Base.BaseBO.Job.CompetencyList.FetchAll();
        public static VIP.Base.BaseBO.Job.CompetencySetupTypeList CompetencySetupTypeParameters => VIP.Base.BaseBO.Job.CompetencySetupTypeList.FetchAll();
        public static VIP.Base.BaseBO.Job.ComponentList ComponentParameters => VIP.Base.BaseBO.Job.ComponentList.FetchAll();
        public static VIP.Base.BaseBO.Job.ComponentTypeList ComponentTypeParameters => VIP.Base.BaseBO.Job.ComponentTypeList.FetchAll();
        public static VIP.Base.BaseBO.Job.CriticalPositionList CriticalPositionParameters => VIP.Base.BaseBO.Job.CriticalPositionList.FetchAll();
        public static VIP.Base.BaseBO.Job.FunctionList FunctionParameters => VIP.Base.BaseBO.Job.FunctionList.FetchAll();
        public static VIP.Base.BaseBO.Job.JobGeneralList JobGeneralParameters => VIP.Base.BaseBO.Job.JobGeneralList.FetchAll();
        public static VIP.Base.BaseBO.Job.KeyPerformanceAreaList KeyPerformanceAreaParameters => VIP.Base.BaseBO.Job.KeyPerformanceAreaList.FetchAll();
        public static VIP.Base.BaseBO.Job.KeyPerformanceIndicatorList KeyPerformanceIndicatorParameters => VIP.Base.BaseBO.Job.KeyPerformanceIndicatorList.FetchAll();
        public static VIP.Base.BaseBO.Job.KeyPerformanceSetupTypeList KeyPerformanceSetupTypeParameters => VIP.Base.BaseBO.Job.KeyPerformanceSetupTypeList.FetchAll();
        public static VIP.Base.BaseBO.Job.LevelOfComplexityList LevelOfComplexityParameters => VIP.Base.BaseBO.Job.LevelOfComplexityList.FetchAll();
        public static VIP.Base.BaseBO.Job.RatingTypeList RatingTypeParameters => VIP.Base.BaseBO.Job.RatingTypeList.FetchAll();
        public static VIP.Base.BaseBO.Job.RatingTypeRatingList RatingTypeRatingParameters => VIP.Base.BaseBO.Job.RatingTypeRatingList.FetchAll();
        public static VIP.Base.BaseBO.Job.SubCompetencyList SubCompetencyParameters => VIP.Base.BaseBO.Job.SubCompetencyList.FetchAll();
        public static VIP.Base.BaseBO.Job.SubKeyPerformanceIndicatorList SubKeyPerformanceIndicatorParameters => VIP.Base.BaseBO.Job.SubKeyPerformanceIndicatorList.FetchAll();
        public static VIP.Base.BaseBO.Job.ReadOnly.SkillList SkillParameters => VIP.Base.BaseBO.Job.ReadOnly.SkillList.FetchAll();
        public static VIP.Base.BaseBO.Job.ReadOnly.SkillTypeList SkillTypeParameters => VIP.Base.BaseBO.Job.ReadOnly.SkillTypeList.FetchAll();
        public static VIP.Base.BaseBO.Job.ReadOnly.TaskList TaskParameters => VIP.Base.BaseBO.Job.ReadOnly.TaskList.FetchAll();
        public static VIP.Base.BaseBO.Job.HREntityList HREntitiesParameters => VIP.Base.BaseBO.Job.HREntityList.FetchAll();
    }
}
