// Stand-in for the ERP framework (VIP.Base.BaseBO.Job.ReadOnly): the list of SkillType, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job.ReadOnly
{
    public class SkillTypeList : VIPBusinessListBase<SkillTypeList, SkillType>
    {
    }
}
