// Stand-in for the ERP framework (VIP.Base.BaseBO.Job): the HREntitySkillRel business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job
{
    /// <summary>
    /// Pairs a SkillID with an optional HREntityID, each value kept through the base Get and Set.
    /// </summary>
    public class HREntitySkillRel : VIPBusinessBase<HREntitySkillRel>
    {
        public int HREntitySkillRelID { get => Get<int>(); set => Set(value); }
        public int? HREntityID { get => Get<int?>(); set => Set(value); }
        public static readonly VIPPropertyInfo<int> HREntitySkillRelIDProperty = new VIPPropertyInfo<int>("HREntitySkillRelID");
        public int SkillID { get => Get<int>(); set => Set(value); }
        public bool OccupationCriticalSkillFlag { get => Get<bool>(); set => Set(value); }
        public int? SkillTypeID { get => Get<int?>(); set => Set(value); }
    }
}
