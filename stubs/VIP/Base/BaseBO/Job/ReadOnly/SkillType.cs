// Stand-in for the ERP framework (VIP.Base.BaseBO.Job.ReadOnly): the SkillType business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job.ReadOnly
{
    public class SkillType : VIPBusinessBase<SkillType>
    {
        public int SkillTypeID { get => Get<int>(); set => Set(value); }
        public string Code { get => Get<string>(); set => Set(value); }
    }
}
