// Stand-in for the ERP framework (VIP.Base.BaseBO.Job.ReadOnly): the Skill business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job.ReadOnly
{
    public class Skill : VIPBusinessBase<Skill>
    {
        public int SkillID { get => Get<int>(); set => Set(value); }
        public int? SkillTypeID { get => Get<int?>(); set => Set(value); }
        public string Code { get => Get<string>(); set => Set(value); }
    }
}
