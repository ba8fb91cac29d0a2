// Stand-in for the ERP framework (VIP.Base.BaseBO.Job.ReadOnly): the list of Skill, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job.ReadOnly
{
    public class SkillList : VIPBusinessListBase<SkillList, Skill>
    {
    }
}
